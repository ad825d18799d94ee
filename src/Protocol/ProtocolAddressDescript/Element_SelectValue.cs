/*
 * A dropdown option identified only by its Key, which defaults to empty.
 */
namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 下拉选项
    /// </summary>
    public class Element_SelectValue
    {
        public string Key { get; set; } = string.Empty;
    }
}
