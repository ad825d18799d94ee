/*
 * Maps the five VariableType values listed to Chinese display labels and back. FromString is the
 * exact, case-sensitive inverse of ToString, so a label changed in one method must change in the
 * other. Any other value or label gives null instead of throwing.
 */
namespace TALDAREN.Framework.Variable
{
    public static class VariableTypeConverter
    {
        /// <summary>
        /// 将变量类型转换为其他内容
        /// </summary>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static string? ToString(VariableType valueType)
        {
            switch (valueType)
            {
                case VariableType.IO:
                    return "IO变量";
                case VariableType.System:
                    return "系统变量";
                case VariableType.Inner:
                    return "内部变量";
                case VariableType.Mapping:
                    return "I/O映射";
                case VariableType.Expression:
                    return "逻辑变量";
            }
            return null;
        }
        /// <summary>
        /// 其他内容中获取变量类型
        /// </summary>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public static VariableType? FromString(string valueString)
        {

            switch (valueString)
            {
                case "IO变量":
                    return VariableType.IO;
                case "系统变量":
                    return VariableType.System;
                case "内部变量":
                    return VariableType.Inner;
                case "I/O映射":
                    return VariableType.Mapping;
                case "逻辑变量":
                    return VariableType.Expression;
            }
            return null;
        }
    }
}
