/*
 * Element describes one field of a protocol address: a select field with option keys or a value
 * field with a value rule. SelectValues_Real turns the option keys into option objects on first
 * read and caches them. CopySth deep-copies an element through a JSON round trip, so edits to the
 * copy leave the shared config unchanged. Overwrite then merges a designer item's per-key advanced
 * settings into that copy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 协议地址元素
    /// </summary>
    public class Element
    {
        /// <summary>
        /// Cache behind SelectValues_Real. A private field is not serialized, so a copy made by
        /// CopySth starts with it null and rebuilds its options from selectValues.
        /// </summary>
        private List<Element_SelectValue>? _selectValuesReal;
        public string key { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
        /// <summary>
        /// select 或 value
        /// </summary>
        public string? type { get; set; }
        /// <summary>
        /// StrLength 表示字符串长度
        /// </summary>
        public string? systemType { get; set; }
        /// <summary>
        /// Initialised here so it is never null after construction. Overwrite merges into this
        /// existing object rather than replacing it.
        /// </summary>
        public ValueRule valueRule { get; set; } = new ValueRule();
        /// <summary>
        /// 默认选项的Key
        /// </summary>
        public string? selectValue { get; set; }
        /// <summary>
        /// 选项的Key
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<string>? selectValues { get; set; }
        /// <summary>
        /// 选项，无选项时为null
        /// </summary>
        [JsonIgnore]
        public List<Element_SelectValue>? SelectValues_Real => _selectValuesReal ??= selectValues?.Select(e => new Element_SelectValue { Key = e }).ToList();
        public bool IsSelect => type == Constants.Select;
        public bool IsValue => type == Constants.Value;
        /// <summary>
        /// 虚拟元素：参与地址匹配，不作为设计器的输入项
        /// </summary>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// 复制一份，修改副本不影响共享的配置
        /// </summary>
        public Element CopySth()
        {
            // Serialize and deserialize give a full copy with no shared lists or ValueRule.
            // JsonIgnore members are not written and are rebuilt on demand.
            return JsonConvert.DeserializeObject<Element>(JsonConvert.SerializeObject(this))!;
        }
        /// <summary>
        /// 用设计器项的 {key}_Advanced 覆盖本元素
        /// </summary>
        public void Overwrite(JObject item)
        {
            // With key "Area" this reads the item's "Area_Advanced" object, as the tests do. A
            // missing entry or a non-object entry leaves the element unchanged.
            if (item[$"{key}_{Constants.Advanced}"] is JObject advanced)
            {
                // Nested objects such as valueRule are merged, so only the members given change.
                // selectValues is marked Replace, so an advanced list replaces the options instead
                // of being appended to them.
                JsonConvert.PopulateObject(advanced.ToString(), this);
            }
        }
    }
}
