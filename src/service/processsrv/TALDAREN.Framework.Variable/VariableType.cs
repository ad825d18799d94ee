/*
 * Enum of five variable kinds; IO is zero and thus the default.
 */
namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 变量类型
    /// </summary>
    public enum VariableType
    {
        IO,
        System,
        Inner,
        Mapping,
        Expression
    }
}
