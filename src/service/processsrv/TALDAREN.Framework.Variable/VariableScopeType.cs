/*
 * Enum of two variable scopes; Server is zero and thus the default.
 */
namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 变量作用域：服务端、客户端
    /// </summary>
    public enum VariableScopeType
    {
        Server,
        Client
    }
}
