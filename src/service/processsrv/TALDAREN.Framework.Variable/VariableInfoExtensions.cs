/*
 * Reads a variable's JSON Config into a given type with the shared serializer options; an absent
 * or JSON-null Config gives default.
 */
using System.Text.Json;

namespace TALDAREN.Framework.Variable
{
    public static class VariableInfoExtensions
    {
        public static TConfig? GetConfig<TConfig>(this VariableInfo info)
        {
            if (info.Config.HasValue)
            {
                var result = JsonSerializer.Deserialize<TConfig>(info.Config.Value, VariableConsts.VariableConfigSerializerOptions);
                if (result != null) return result;
            }
            return default(TConfig);
        }
    }
}
