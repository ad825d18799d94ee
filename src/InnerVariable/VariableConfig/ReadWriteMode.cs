/*
 * Enum of three access modes; ReadWrite is zero, so it is the default.
 */
namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 读写模式
    /// </summary>
    public enum ReadWriteMode
    {
        ReadWrite,
        Read,
        Write
    }
}
