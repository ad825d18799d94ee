using System;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// Keys are compared case-sensitively, so the mixed casing here must match the configuration
    /// text exactly.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// 协议点位Key
        /// </summary>
        public const string DisplayAddress = "displayAddress";
        /// <summary>
        /// 协议Key_品牌型配置键,,不同协议有不同的进一步设置项，比如发那科
        /// </summary>
        public const string Model = "model";
        /// <summary>
        /// 数据类型
        /// </summary>
        public const string DataType = "dataType";
        /// <summary>
        /// 字符串变量的长度
        /// </summary>
        public const string StrLength = "StrLength";
        /// <summary>
        /// 下拉选择
        /// </summary>
        public const string Select = "select";
        /// <summary>
        /// 值
        /// </summary>
        public const string Value = "value";
        /// <summary>
        /// 高级规则
        /// </summary>
        public const string Advanced = "Advanced";
        /// <summary>
        /// 标题
        /// </summary>
        public const string Title = "Title";
        /// <summary>
        /// 批量添加的前缀
        /// </summary>
        public const string BatchAddConfig = "BatchAddConfig";
        /// <summary>
        /// 字符串类型
        /// </summary>
        public const string String = "String";
    }
}
