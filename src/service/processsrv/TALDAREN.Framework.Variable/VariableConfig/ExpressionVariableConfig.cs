/*
 * Configuration holding the expression text of a variable; the text may be null.
 */
namespace TALDAREN.Framework.Variable.VariableConfig
{
    /// <summary>
    /// 表达式变量配置
    /// </summary>
    public class ExpressionVariableConfig
    {
        public string? Expression { get; set; }
    }
}
