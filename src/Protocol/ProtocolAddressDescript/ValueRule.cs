namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 值规则
    /// </summary>
    public class ValueRule
    {
        /// <summary>
        /// 正则规则
        /// </summary>
        public string? rule { get; set; }
        /// <summary>
        /// 默认值（当前值）
        /// </summary>
        public string? defaultValue { get; set; }
        public int? minValue { get; set; }
        public int? maxValue { get; set; }
        /// <summary>
        /// 写入地址的值
        /// </summary>
        public string? FormatDefaultValue => defaultValue?.Trim();
    }
}
