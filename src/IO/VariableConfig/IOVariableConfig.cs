/*
 * Describes how one IO variable is read or written: its access mode, address, report interval,
 * optional string length, scaling, digit count and value rule. ReadWriteRuleConvertor maps that
 * rule to and from the Chinese labels shown to users. Unknown input in either direction gives
 * null, so callers must handle a missing value.
 */
using System;
using System.Text.Json;

namespace TALDAREN.Framework.Variable.VariableConfig
{
    public class IOVariableConfig
    {
        /// <summary>
        /// If this is never set, it takes the enum's zero member by default.
        /// </summary>
        public ReadWriteMode ReadWriteMode { get; set; }


        /// <summary>
        /// PLC上的变量地址（仅非CNC时有效，CNC设置为空）
        /// </summary>
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// 上报间隔
        /// </summary>
        public int Interval { get; set; } = 100;

        /// <summary>
        /// 如果是byte[]转换为字符串，则此项为字符串长度
        /// </summary>
        public int? StringLength { get; set; }

        /// <summary>
        /// 缩放值
        /// </summary>
        public double? Zoom { get; set; }

        /// <summary>
        /// 精度位数
        /// </summary>
        public int? Digit { get; set; }

        /// <summary>
        /// 传值规则
        /// </summary>
        public ReadWriteRule ReadWriteRule { get; set; }
    }
    public static class ReadWriteRuleConvertor
    {

        /// <summary>
        /// Returns the label for each of the five listed rules, and null for any other value, such
        /// as an undefined integer cast to the enum. Because this is a static overload, callers
        /// write ReadWriteRuleConvertor.ToString(rule).
        /// </summary>
        public static string? ToString(ReadWriteRule valueType)
        {
            return valueType switch
            {
                ReadWriteRule.RoundDown => "舍位取数",
                ReadWriteRule.Round => "四舍五入",
                ReadWriteRule.RoundUp => "进位取数",
                ReadWriteRule.Trim => "去除前后空白字符",
                ReadWriteRule.TrimAll => "去除全部空白字符",
                _ => null,
            };
        }

        /// <summary>
        /// Reverses ToString by exact text match, with no trimming and no case folding. An unknown
        /// or null label returns null, never a default rule.
        /// </summary>
        public static ReadWriteRule? FromString(string valueString)
        {
            return valueString switch
            {
                "舍位取数" => ReadWriteRule.RoundDown,
                "四舍五入" => ReadWriteRule.Round,
                "进位取数" => ReadWriteRule.RoundUp,
                "去除前后空白字符" => ReadWriteRule.Trim,
                "去除全部空白字符" => ReadWriteRule.TrimAll,
                _ => null,
            };
        }
    }
}
