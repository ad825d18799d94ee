/*
 * Wraps an element taken via CopySth and passed to Overwrite with a designer item's JSON, exposing
 * its key, value rule and type flags, while the raw item serves later lookups such as the display
 * address template.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 设计器UI元素
    /// </summary>
    public class DesignerUIElement
    {
        private readonly Element _element;
        private readonly JObject _item;
        public DesignerUIElement(Element element, JObject item)
        {
            _element = element.CopySth();
            _element.Overwrite(item);
            _item = item;
            // name is copied once, so later edits to it leave the element unchanged.
            name = _element.name;
        }
        public string key => _element.key;
        public string name { get; set; }
        /// <summary>
        /// valueRule is read through the element, so edits such as BatchAddConfig.Increase change
        /// the element's state.
        /// </summary>
        public ValueRule valueRule => _element.valueRule;
        public List<Element_SelectValue>? selectValues { get; set; }
        public Element_SelectValue? selectValue { get; set; }
        public bool IsSelect => _element.IsSelect;
        public bool IsValue => _element.IsValue;
        public bool IsStrLength => _element.systemType == Constants.StrLength;
        /// <summary>
        /// 协议点位显示地址模板
        /// </summary>
        public string? DisplayAddress => _item[Constants.DisplayAddress]?.ToString();
        /// <summary>
        /// 设计器项中该键的值，不存在返回null
        /// </summary>
        public JToken? TryGetValue(string key)
        {
            return _item.TryGetValue(key, out var value) ? value : null;
        }
    }
}
