using System.Text.Json;

namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// 变量信息
    /// </summary>
    public class VariableInfo
    {
        /// <summary>
        /// 变量ID
        /// </summary> 
        public int Id
        {
            get; set;
        }
        /// <summary>
        /// 变量名称
        /// </summary> 
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// 变量类型
        /// </summary>
        public VariableType Type
        {
            get; set;
        }
        /// <summary>
        /// 变量配置可空，org.json.JSONObject
        /// </summary>
        public JsonElement? Config
        {
            // Null means the variable has no configuration; GetConfig then returns the default of
            // the requested type instead of reading JSON.
            get; set;
        }
        public VariableDataType DataType
        {
            get; set;
        }

        /// <summary>
        /// GetSystemTag writes the same scope here and inside Config, so the two copies should be
        /// kept equal.
        /// </summary>
        public VariableScopeType ScopeType
        {
            get; set;
        }
        /// <summary>
        /// 描述信息
        /// </summary>
        public string? Description { get; set; }
    }
}
