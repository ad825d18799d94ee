/*
 * Gives the initial value for a data type. Numeric types get a boxed zero of their exact CLR type:
 * Int32 gives a boxed int, and Timer shares the UInt64 zero. These differ from the decimal form
 * ToValue uses for integers. Date, time, text and Ascii types, and any type not listed, give null.
 */
using System;
using System.Text;

namespace TALDAREN.Framework.Variable
{
    public static class VariableDataTypeHelpers
    {
        /// <summary>
        /// 获取数据类型的默认值
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static object? GetDefaultValue(VariableDataType dataType)
        {
            switch (dataType)
            {
                case VariableDataType.Bool:
                    return false;
                case VariableDataType.SByte:
                    return (sbyte)0;
                case VariableDataType.Byte:
                    return (byte)0;
                case VariableDataType.Int16:
                    return (Int16)0;
                case VariableDataType.UInt16:
                    return (UInt16)0;
                case VariableDataType.Int32:
                    return 0;
                case VariableDataType.UInt32:
                    return (UInt32)0;
                case VariableDataType.Int64:
                    return (Int64)0;
                case VariableDataType.UInt64:
                case VariableDataType.Timer:
                    return (UInt64)0;
                case VariableDataType.Float:
                    return (float)0;
                case VariableDataType.Double:
                    return (double)0;
                case VariableDataType.Date:
                case VariableDataType.Time:
                case VariableDataType.DateTime:
                case VariableDataType.String:
                case VariableDataType.WString:
                case VariableDataType.Text8:
                case VariableDataType.Text16:
                case VariableDataType.Ascii:
                    return null;
            }
            return null;
        }
    }
}
