/*
 * Lists the value-transfer rules: RoundDown, Round, RoundUp, Trim and TrimAll.
 */
namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 传值规则
    /// </summary>
    public enum ReadWriteRule
    {
        RoundDown,
        Round,
        RoundUp,
        Trim,
        TrimAll
    }
}
