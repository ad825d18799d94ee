/*
 * Maps Server and Client scope to Chinese labels and back; other values or labels give null, and
 * matching is exact.
 */
namespace TALDAREN.Framework.Variable
{
    public static class VariableScopeTypeConvertor
    {
        public static string? ToString(VariableScopeType valueType)
        {
            switch (valueType)
            {
                case VariableScopeType.Server:
                    return "服务端";
                case VariableScopeType.Client:
                    return "客户端";
            }
            return null;
        }
        public static VariableScopeType? FromString(string valueString)
        {

            switch (valueString)
            {
                case "服务端":
                    return VariableScopeType.Server;
                case "客户端":
                    return VariableScopeType.Client;
            }
            return null;
        }
    }
}
