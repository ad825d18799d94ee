/*
 * Query-side record of a variable, whose data type is a nullable int in Type rather than the enum.
 */
using System;
using System.Text.Json;

namespace TALDAREN.Framework.Variable
{
    public class VariableQueryInfo
    {
        public int Id
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public int? Type
        {
            get; set;
        }

        /// <summary>
        /// 类型名称
        /// </summary>
       
        public string? TypeName
        {
            get; set;
        }
        public VariableType TunnelType
        {
            get; set;
        }
        /// <summary>
        /// 变量配置可空，org.json.JSONObject
        /// </summary> 
        public JsonElement? Config
        {
            get; set;
        }


        /// <summary>
        /// 已过时，使用Type
        /// </summary>
        [Obsolete]
        public int? DataType
        {
            // Read-only alias that returns Type, so it cannot be set on its own.
            get { return Type; }
        }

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
