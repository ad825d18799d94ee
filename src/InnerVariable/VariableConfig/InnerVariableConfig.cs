/*
 * Configures an inner variable: its scope, how its initial value is chosen, optional set and exit
 * value strings, and its access mode. InitValueTypeConvertor and ReadWriteModeConvertor map their
 * enums to and from the Chinese labels used in the UI.
 */
namespace TALDAREN.Framework.Variable.VariableConfig
{
    public class InnerVariableConfig

    {
        public VariableScopeType ScopeType { get; set; }

        public InitValueType InitType { get; set; }

        public string? SetValue { get; set; }
        public string? ExitValue { get; set; }

        public ReadWriteMode ReadWriteMode { get; set; }
    }

    public static class InitValueTypeConvertor
    {

        /// <summary>
        /// Returns the label for None, Set or Exit, and null for any undefined value.
        /// </summary>
        public static string? ToString(InitValueType valueType)
        {
            return valueType switch
            {
                InitValueType.None => "无",
                InitValueType.Set => "设定值",
                InitValueType.Exit => "退出值",
                _ => null,
            };
        }

        /// <summary>
        /// Matches the exact label text only. An unrecognised or null string returns null rather
        /// than None.
        /// </summary>
        public static InitValueType? FromString(string valueString)
        {
            return valueString switch
            {
                "无" => InitValueType.None,
                "设定值" => InitValueType.Set,
                "退出值" => InitValueType.Exit,
                _ => null,
            };
        }
    }

    public static class ReadWriteModeConvertor
    {

        /// <summary>
        /// Each of the three defined modes has its own label, and any other value returns null.
        /// </summary>
        public static string? ToString(ReadWriteMode valueType)
        {
            return valueType switch
            {
                ReadWriteMode.ReadWrite => "读写",
                ReadWriteMode.Read => "只读",
                ReadWriteMode.Write => "只写",
                _ => null,
            };
        }

        /// <summary>
        /// Does the reverse of ToString, so the three labels round-trip. Any other text, or null,
        /// returns null.
        /// </summary>
        public static ReadWriteMode? FromString(string valueString)
        {
            return valueString switch
            {
                "读写" => ReadWriteMode.ReadWrite,
                "只读" => ReadWriteMode.Read,
                "只写" => ReadWriteMode.Write,
                _ => null,
            };
        }
    }
}
