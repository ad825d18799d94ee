/*
 * Flag enum of variable data types with one bit each from Bool to Ascii, plus group masks for
 * integer, date-time and string types; test membership with a bitwise AND against a group.
 */
using System;

namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 变量数据类型，按位标记，顺序同 VariableDataTypeConverter.ToTypeIndex
    /// </summary>
    [Flags]
    public enum VariableDataType
    {
        None = 0,
        Bool = 1,
        SByte = 1 << 1,
        Byte = 1 << 2,
        Int16 = 1 << 3,
        UInt16 = 1 << 4,
        Int32 = 1 << 5,
        UInt32 = 1 << 6,
        Int64 = 1 << 7,
        UInt64 = 1 << 8,
        Float = 1 << 9,
        Double = 1 << 10,
        Date = 1 << 11,
        Time = 1 << 12,
        DateTime = 1 << 13,
        String = 1 << 14,
        WString = 1 << 15,
        Text8 = 1 << 16,
        Text16 = 1 << 17,
        Timer = 1 << 18,
        Ascii = 1 << 19,
        /// <summary>
        /// 整型（定时器按整型处理）
        /// </summary>
        IntegerTypes = SByte | Byte | Int16 | UInt16 | Int32 | UInt32 | Int64 | UInt64 | Timer,
        /// <summary>
        /// 日期时间类型
        /// </summary>
        DateTimeTypes = Date | Time | DateTime,
        /// <summary>
        /// 字符串类型
        /// </summary>
        StringTypes = String | WString | Text8 | Text16 | Ascii
    }
}
