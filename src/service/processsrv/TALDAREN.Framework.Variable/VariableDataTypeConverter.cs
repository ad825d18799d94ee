/*
 * Maps VariableDataType values to Chinese display labels and back, and to a numeric position from
 * 0 to 19. FromTypeString is the exact inverse of ToTypeString for each of the twenty types
 * listed, so a label changed in one method must change identically in the other, or round trips
 * will give None.
 */
using System;
using System.Text;

namespace TALDAREN.Framework.Variable
{
    public static class VariableDataTypeConverter
    {
        /// <summary>
        /// Any value not listed, including None or a combination of flags, gives null.
        /// </summary>
        public static string? ToTypeString(VariableDataType type)
        {
            switch (type)
            {
                case VariableDataType.Bool:
                    return "二进制变量";
                case VariableDataType.SByte:
                    return "有符号8位整型";
                case VariableDataType.Byte:
                    return "无符号8位整型";
                case VariableDataType.Int16:
                    return "有符号16位整型";
                case VariableDataType.UInt16:
                    return "无符号16位整型";
                case VariableDataType.Int32:
                    return "有符号32位整型";
                case VariableDataType.UInt32:
                    return "无符号32位整型";
                case VariableDataType.Int64:
                    return "有符号64位整型";
                case VariableDataType.UInt64:
                    return "无符号64位整型";
                case VariableDataType.Float:
                    return "F32位浮点数IEEE754";
                case VariableDataType.Double:
                    return "F64位浮点数IEEE754";
                case VariableDataType.Date:
                    return "日期";
                case VariableDataType.Time:
                    return "时间";
                case VariableDataType.DateTime:
                    return "日期时间";
                case VariableDataType.String:
                    return "字符串";
                case VariableDataType.WString:
                    return "宽字符串";
                case VariableDataType.Text8:
                    return "文本变量8位字符集";
                case VariableDataType.Text16:
                    return "文本变量16位字符集";
                case VariableDataType.Timer:
                    return "定时器";
                case VariableDataType.Ascii:
                    return "ASCII字符集";

            }
            return null;
        }
        /// <summary>
        /// Matching is exact and case-sensitive on the whole text; surrounding whitespace prevents
        /// a match.
        /// </summary>
        public static VariableDataType FromTypeString(string typeString)
        {
            switch (typeString)
            {
                case "二进制变量":
                    return VariableDataType.Bool;
                case "有符号8位整型":
                    return VariableDataType.SByte;
                case "无符号8位整型":
                    return VariableDataType.Byte;
                case "有符号16位整型":
                    return VariableDataType.Int16;
                case "无符号16位整型":
                    return VariableDataType.UInt16;
                case "有符号32位整型":
                    return VariableDataType.Int32;
                case "无符号32位整型":
                    return VariableDataType.UInt32;
                case "有符号64位整型":
                    return VariableDataType.Int64;
                case "无符号64位整型":
                    return VariableDataType.UInt64;
                case "F32位浮点数IEEE754":
                    return VariableDataType.Float;
                case "F64位浮点数IEEE754":
                    return VariableDataType.Double;
                case "日期":
                    return VariableDataType.Date;
                case "时间":
                    return VariableDataType.Time;
                case "日期时间":
                    return VariableDataType.DateTime;
                case "字符串":
                    return VariableDataType.String;
                case "宽字符串":
                    return VariableDataType.WString;
                case "文本变量8位字符集":
                    return VariableDataType.Text8;
                case "文本变量16位字符集":
                    return VariableDataType.Text16;
                case "定时器":
                    return VariableDataType.Timer;
                case "ASCII字符集":
                    return VariableDataType.Ascii;
                default:
                    // Unknown or empty labels give None rather than an exception.
                    return VariableDataType.None;

            }
        }
        /// <summary>
        /// Gives the position of the type in the same order as the labels, from Bool at 0 to Ascii
        /// at 19, with Timer placed at 18 after Text16. A stored index therefore depends on this
        /// order, and inserting a type in the middle shifts every later index.
        /// </summary>
        public static int? ToTypeIndex(VariableDataType type)
        {
            switch (type)
            {
                case VariableDataType.None:
                    // None has no index and gives null, the same result as any value not listed.
                    return null;
                case VariableDataType.Bool:
                    return 0;
                case VariableDataType.SByte:
                    return 1;
                case VariableDataType.Byte:
                    return 2;
                case VariableDataType.Int16:
                    return 3;
                case VariableDataType.UInt16:
                    return 4;
                case VariableDataType.Int32:
                    return 5;
                case VariableDataType.UInt32:
                    return 6;
                case VariableDataType.Int64:
                    return 7;
                case VariableDataType.UInt64:
                    return 8;
                case VariableDataType.Float:
                    return 9;
                case VariableDataType.Double:
                    return 10;
                case VariableDataType.Date:
                    return 11;
                case VariableDataType.Time:
                    return 12;
                case VariableDataType.DateTime:
                    return 13;
                case VariableDataType.String:
                    return 14;
                case VariableDataType.WString:
                    return 15;
                case VariableDataType.Text8:
                    return 16;
                case VariableDataType.Text16:
                    return 17;
                case VariableDataType.Timer:
                    return 18;
                case VariableDataType.Ascii:
                    return 19;
            }
            return null;
        }
    }
}
