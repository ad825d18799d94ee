/*
 * Holds one key/value filter; restoring stops after one flagged IsCurrentChanged.
 */
namespace TALDAREN.Framework.Variable.Protocol
{
    public class UIElementFilter
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsCurrentChanged { get; set; }
    }
}
