/*
 * Enum of three initial value kinds; None is zero, the default.
 */
namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 初始值类型：无、设定值、退出值
    /// </summary>
    public enum InitValueType
    {
        None,
        Set,
        Exit
    }
}
