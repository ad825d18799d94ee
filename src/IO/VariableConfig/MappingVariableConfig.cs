/*
 * Pairs an access mode with a MappingVariable string, which is empty by default.
 */
using System.Text.Json;

namespace TALDAREN.Framework.Variable.VariableConfig
{
    public class MappingVariableConfig
    {
        public ReadWriteMode ReadWriteMode { get; set; }

        public string MappingVariable { get; set; } = string.Empty;

    }
}
