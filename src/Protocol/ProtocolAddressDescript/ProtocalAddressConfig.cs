/*
 * Turns an address string into editable designer elements and back, and generates runs of
 * consecutive addresses. Designer items are JSON objects that map element keys to arrays of
 * allowed values, plus a displayAddress template. The filters in the shared context (model, data
 * type and the chosen element values) decide which items fit. Generate parses an address by
 * turning each fitting template into a regular expression and storing the captured values as
 * filters; Refresh then rebuilds the elements one at a time, so each choice narrows the next.
 * GenerateAddresses steps those elements like an odometer, using the matched item's nested
 * batch-add settings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TALDAREN.Framework.Variable.Protocol
{
    public class ProtocalAddressConfig
    {
        public List<Element> elements { get; set; }
        public List<BatchAddConfig> batchAddConfigs { get; set; }
        public List<JObject> designer { get; set; }
        /// <summary>
        /// Shared filter state, read by GetFitItem and Convert and written by UpdateFilter and
        /// Refresh. Each generating path sets the model and data type filters before refreshing,
        /// which Refresh relies on because it reads the last filter.
        /// </summary>
        private ProtocalAddressConfigContext _protocalAddressConfigContext = new ProtocalAddressConfigContext();
        /// <summary>
        /// Yields count addresses. If the matched item has no batch-add settings that apply, the
        /// input address is yielded count times unchanged. Otherwise the increment happens before
        /// each yield, so the first address is already one step past the input; reverse steps
        /// backwards.
        /// </summary>
        public IEnumerable<string> GenerateAddresses(string model, string dataType, string address, string strLength, int count, bool reverse = false)
        {
            int increasePolarity = reverse ? -1 : 1;
            List<BatchAddConfig> batchAddConfigs = new List<BatchAddConfig>();
            List<UIElementFilter> filters;
            DesignerUIElements designerUIElements = Generate(model, dataType, address, null, out JObject matchItem, out filters);
            // Batch settings nest: each level holds a property named after a matched filter key,
            // and that property's value holds both the settings for the key and possibly the next
            // level down.
            if (matchItem != null && matchItem.TryGetValue(Constants.BatchAddConfig, out JToken batchAddConfigToken))
            {
                do
                {
                    // Only keys that were captured from the address as filters can drive stepping,
                    // and the walk stops at the first level that has none.
                    JProperty batchAddConfigProperty = batchAddConfigToken.Children().OfType<JProperty>().FirstOrDefault(e => filters.Any(f => f.Key == e.Name));
                    if (batchAddConfigProperty == null)
                    {
                        break;
                    }
                    BatchAddConfig batchAddConfig = JsonConvert.DeserializeObject<BatchAddConfig>(batchAddConfigProperty.Value.ToString());
                    batchAddConfig.Key = batchAddConfigProperty.Name;
                    // Missing step and format values get these default strings before Increase
                    // sees the config.
                    batchAddConfig.step = batchAddConfig.step ?? "1";
                    batchAddConfig.format = batchAddConfig.format ?? "10";
                    batchAddConfigs.Add(batchAddConfig);
                    // Descends into the same property, so the next match is searched among its
                    // children.
                    batchAddConfigToken = batchAddConfigToken[batchAddConfig.Key];
                }
                while (batchAddConfigToken != null);
            }
            // After reversing, the deepest setting comes first and changes fastest, like the
            // lowest digit of a counter.
            batchAddConfigs.Reverse();
            for (int i = 0; i < count; i++)
            {
                if (batchAddConfigs.Any())
                {
                    var increased = false;
                    // Odometer step: index 0 always moves, and a later element moves only when the
                    // one before it wrapped or reported a carry through increased.
                    for (var j = 0; j < batchAddConfigs.Count; j++)
                    {
                        var config = batchAddConfigs[j];
                        // Elements are looked up by key, and a missing one ends the carry chain
                        // for this address.
                        var item = designerUIElements.FirstOrDefault(e => e.key == config.Key);
                        if (item == null)
                        {
                            break;
                        }
                        if (item.IsSelect && (increased || j == 0))
                        {
                            var selectValues = item.selectValues;
                            // When the matched item lists allowed values for this key, cycling is
                            // limited to those, even though Generate gave the first select element
                            // its full list.
                            if (matchItem.TryGetValue(item.key, out JToken value) && value.Type == JTokenType.Array && value.Any())
                            {
                                selectValues = selectValues.Where(e => value.Children().Contains((JToken)e.Key)).ToList();
                            }
                            // Example: with values [A,B,C] and B selected, going forward gives
                            // index 2 (C). With C selected, index 3 wraps to 0 and sets the carry.
                            // In reverse, A wraps to C.
                            int newIndex = selectValues.IndexOf(item.selectValue) + increasePolarity;
                            // Reset before the wrap checks, so a carry only passes on from an
                            // element that actually wrapped.
                            increased = false;
                            if (!reverse && newIndex > selectValues.Count - 1)
                            {
                                newIndex = 0;
                                increased = true;
                            }
                            else if (reverse && newIndex < 0)
                            {
                                newIndex = selectValues.Count - 1;
                                increased = true;
                            }
                            item.selectValue = selectValues[newIndex];
                            continue;
                        }
                        if (item.IsValue && (increased || j == 0))
                        {
                            // The return value of Increase becomes the carry for the next element.
                            increased = config.Increase(strLength, config, item, reverse);
                        }
                    }
                    // Changes accumulate in designerUIElements, so each pass builds on the
                    // previous address.
                    var display = designerUIElements.GetDisplayAddress(dataType);
                    yield return display;
                    continue;
                }
                yield return address;
            }
        }
        /// <summary>
        /// Parses the address against each fitting designer item. On a match, the captured values
        /// become filters and matchItem is set to that item. Otherwise filters stays empty,
        /// matchItem stays null, and the elements reflect only the model and data type.
        /// </summary>
        private DesignerUIElements Generate(string model, string dataType, string address, string strLength, out JObject matchItem, out List<UIElementFilter> filters)
        {
            UpdateFixedFilter(model, dataType);
            // This first refresh records the unconstrained select lists that are restored at the
            // end. Because it writes filters as it picks elements, the fixed filters are set again
            // afterwards.
            var initialUIElements = Refresh();
            UpdateFixedFilter(model, dataType);
            filters = new List<UIElementFilter>();
            matchItem = null;
            if (!string.IsNullOrWhiteSpace(address) && elements != null && designer != null)
            {
                foreach (var item in GetFitItem(designer))
                {
                    if (item.TryGetValue(Constants.DisplayAddress, out JToken displayAddressToken))
                    {
                        filters.Clear();
                        var displayAddress = displayAddressToken.ToString();
                        // Dots are replaced with a regex escape before the placeholders are
                        // filled. Literal dots in the template therefore match only a dot, while
                        // dots inside inserted rules keep their regex meaning.
                        displayAddress = displayAddress.Replace(".", "\\u002E");
                        // Placeholder order fixes the capture-group numbering used below: the nth
                        // placeholder is read from group n+1.
                        var keys = Regex.Matches(displayAddress, "{[^{}]*}").Cast<Match>().Select(p => p.Value).ToList();
                        foreach (var keyValue in item)
                        {
                            var element = elements.FirstOrDefault(e => e.key == keyValue.Key);
                            if (element != null)
                            {
                                element = element.CopySth();
                                element.Overwrite(item);
                                string replaceValue = null;
                                if (element.IsSelect)
                                {
                                    // An empty array in the item means every real select value is
                                    // allowed.
                                    var values = keyValue.Value.Children().Select(e => e?.ToString()).ToArray();
                                    if (!values.Any())
                                    {
                                        values = element.SelectValues_Real?.Select(e => e.Key).ToArray();
                                    }

                                    if (values != null)
                                    {
                                        replaceValue = string.Join("|", values);
                                    }
                                }
                                else if (element.IsValue)
                                {
                                    // Anchors are removed so the rule can sit inside the combined
                                    // pattern.
                                    replaceValue = element.valueRule?.rule ?? string.Empty;
                                    replaceValue = replaceValue.Replace("^", "");
                                    replaceValue = replaceValue.Replace("$", "");
                                }
                                if (!string.IsNullOrEmpty(replaceValue))
                                {
                                    replaceValue = "(" + replaceValue + ")";
                                    displayAddress = displayAddress.Replace("{" + keyValue.Key + "}", replaceValue ?? "");
                                    // Virtual elements still shape the pattern but are not
                                    // recorded as filters.
                                    if (!element.IsVirtual)
                                    {
                                        filters.Add(new UIElementFilter { Key = keyValue.Key });
                                    }
                                }
                            }
                        }
                        displayAddress = "^" + displayAddress + "$";
                        var match = Regex.Match(address, displayAddress);
                        if (match.Success)
                        {
                            for (int i = 0; i < filters.Count; i++)
                            {
                                // A filter whose placeholder is absent from the template keeps a
                                // null Value.
                                var keyIndex = keys.IndexOf("{" + filters[i].Key + "}");
                                if (keyIndex != -1)
                                {
                                    filters[i].Value = match.Groups[keyIndex + 1].Value;
                                }
                            }
                            foreach (var filter in filters)
                            {
                                UpdateFilter(filter.Key, filter.Value);
                            }
                            // The first matching item wins, and later items are not tried.
                            matchItem = item;
                            break;
                        }
                    }

                }
            }
            var uiElements = Refresh();
            var selectItem = uiElements.FirstOrDefault(e => e.IsSelect);
            if (selectItem != null)
            {
                // Only the first select element gets back its full list from before the address
                // was applied, so other values can be chosen for it.
                selectItem.selectValues = initialUIElements.First(e => e.key == selectItem.key).selectValues;
            }
            if (!string.IsNullOrWhiteSpace(strLength))
            {
                var len = uiElements.FirstOrDefault(e => e.IsStrLength)?.valueRule;
                if (len != null)
                {
                    // An explicit string length replaces the default of the StrLength element.
                    len.defaultValue = strLength;
                }
            }
            return uiElements;
        }
        /// <summary>
        /// Without previous elements, the address is parsed from scratch. With them, the previous
        /// state is restored and refreshed, and address and strLength are not used.
        /// </summary>
        public DesignerUIElements Generate(string model, string dataType, string address, string strLength, DesignerUIElements oldElements = null, IEnumerable<UIElementFilter> filters = null)
        {
            if (oldElements == null)
            {
                return Generate(model, dataType, address, strLength, out _, out _);
            }
            var elements = RestoreContext(model, dataType, oldElements, filters);
            return elements.Refresh(oldElements);
        }
        /// <summary>
        /// Re-applies only select-type filters, in order, and stops right after the one marked
        /// IsCurrentChanged, leaving the choices after it for Refresh to recompute.
        /// </summary>
        private ProtocalAddressConfig RestoreContext(string model, string dataType, DesignerUIElements oldElements = null, IEnumerable<UIElementFilter> filters = null)
        {
            UpdateFixedFilter(model, dataType);
            oldElements?.Restore(filters);
            if (filters != null && filters.Count() > 0)
            {
                foreach (var filter in filters)
                {
                    var ele = elements.FirstOrDefault(e => e.key == filter.Key);
                    if (ele?.type == Constants.Select)
                    {
                        UpdateFilter(filter.Key, filter.Value);
                    }
                    if (filter.IsCurrentChanged)
                    {
                        break;
                    }
                }
            }
            return this;
        }


        /// <summary>
        /// Keeps items whose array for every filter key, when present and non-empty, contains the
        /// filter value; a missing key or an empty array acts as a wildcard.
        /// </summary>
        private IEnumerable<JObject> GetFitItem(IEnumerable<JObject> designer)
        {
            var matchDesigner = new List<JObject>();
            foreach (var item in designer)
            {
                bool excluded = false;
                foreach (var filter in _protocalAddressConfigContext.Filters)
                {
                    if (item.TryGetValue(filter.Key, out JToken filterItemValue))
                    {
                        var filterItemValueList = filterItemValue.ToObject<List<string>>();
                        if (filterItemValue.Type == JTokenType.Array && filterItemValue.Any() && !filterItemValueList.Contains(filter.Value))
                        {
                            excluded = true;
                            break;
                        }
                    }
                }
                if (!excluded)
                {
                    matchDesigner.Add(item);
                }
            }
            // Items that name a filter key with values are then preferred over wildcard ones.
            // Example: with a data type from the second default item's list, both default items
            // pass the first loop, and this narrowing keeps only the second, so Length appears.
            foreach (var item in _protocalAddressConfigContext.Filters)
            {
                if (matchDesigner.Any(e => e.TryGetValue(item.Key, out JToken value) && value.Any()))
                {
                    matchDesigner = matchDesigner.Where(e => e.TryGetValue(item.Key, out JToken value) && value.Any()).ToList();
                }
            }
            return matchDesigner;
        }
        /// <summary>
        /// Builds one element per non-virtual key across all fitting items and merges their select
        /// values without duplicate keys. The selection is the filter value when one is set, else
        /// the element default; if that key is not among the choices, the first choice is used.
        /// </summary>
        private DesignerUIElements Convert(UIElementFilter foreFilter)
        {
            var result = new DesignerUIElements();
            if (elements != null && designer != null)
            {
                foreach (var item in GetFitItem(designer))
                {
                    foreach (var keyValue in item)
                    {
                        var element = elements.FirstOrDefault(e => e.key == keyValue.Key && !e.IsVirtual);
                        if (element != null)
                        {
                            DesignerUIElement ele = result.FirstOrDefault(e => e.key == element.key) ?? new DesignerUIElement(element, item);
                            foreFilter = _protocalAddressConfigContext.Filters.FirstOrDefault(e => e.Key == element.key);
                            if (element.IsSelect)
                            {
                                ele.selectValues = ele.selectValues ?? new List<Element_SelectValue>();
                                foreach (var value in element.SelectValues_Real.Where(e => !keyValue.Value.Any() || keyValue.Value.Any(f => f.ToString() == e.Key)))
                                {
                                    if (!ele.selectValues.Any(e => e.Key == value.Key))
                                    {
                                        ele.selectValues.Add(value);
                                    }
                                }

                                var selectValue = foreFilter?.Value ?? element.selectValue;
                                ele.selectValue = ele.selectValues.FirstOrDefault(e => e.Key == selectValue) ?? ele.selectValues.FirstOrDefault();
                            }
                            else if (element.IsValue && foreFilter?.Value != null)
                            {
                                // Value elements take a stored filter value as their default.
                                ele.valueRule.defaultValue = foreFilter.Value;
                            }
                            if (!result.Contains(ele))
                            {
                                result.Add(ele);
                            }
                        }
                    }
                }
            }
            result.ProcessAdvanced();
            return result;
        }
        /// <summary>
        /// Adds elements one at a time. After each addition, its selected value is written to the
        /// filters and the fitting items are recomputed, so each choice narrows the items for the
        /// elements after it. The loop ends when Convert offers no new key.
        /// </summary>
        private DesignerUIElements Refresh(DesignerUIElements oldElements = null)
        {
            var result = new DesignerUIElements();
            DesignerUIElement nextItem = null;
            // Read before the loop adds filters, so it is the last filter present on entry; it
            // marks where old elements end and new ones begin.
            UIElementFilter foreFilter = _protocalAddressConfigContext.Filters.Last();
            do
            {
                if (nextItem != null)
                {
                    _protocalAddressConfigContext.UpdateFilter(nextItem.key, nextItem.selectValue?.Key, true);
                }
                var designerUIElements = Convert(foreFilter);
                nextItem = AddNextItem(designerUIElements, result);
            }
            while (nextItem != null);

            // Keeps the old elements up to and including the one keyed by that filter, then
            // appends the freshly built elements that follow that key. If the key is absent from
            // oldElements, all old elements are kept; if it is absent from result, nothing is
            // appended.
            if (oldElements != null)
            {
                var elementsTemp = new DesignerUIElements();
                foreach (var item in oldElements)
                {
                    elementsTemp.Add(item);
                    if (item.key == foreFilter.Key)
                    {
                        break;
                    }
                }
                var isSameForeElement = false;
                foreach (var item in result)
                {
                    if (isSameForeElement)
                    {
                        elementsTemp.Add(item);
                    }
                    if (item.key == foreFilter.Key)
                    {
                        isSameForeElement = true;
                    }
                }
                result = elementsTemp;
            }

            foreach (DesignerUIElement item in result.Where(e => e.IsValue))
            {
                var oldItem = oldElements?.FirstOrDefault(e => e.key == item.key);
                if (oldItem != null)
                {
                    // An old value is kept only if the whole set still validates with it;
                    // otherwise the new default is put back.
                    var oldDefault = item.valueRule.defaultValue;
                    item.valueRule.defaultValue = oldItem.valueRule.defaultValue;
                    if (!result.Validate(out string _))
                    {
                        item.valueRule.defaultValue = oldDefault;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Appends and returns the first element whose key is not yet in result, or null once every
        /// key is present.
        /// </summary>
        private DesignerUIElement AddNextItem(DesignerUIElements designerUIElements, DesignerUIElements result)
        {

            foreach (var item in designerUIElements)
            {
                if (!result.Any(e => e.key == item.key))
                {
                    result.Add(item);
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Sets a filter without marking it as the current change, and returns this for chaining.
        /// </summary>
        public ProtocalAddressConfig UpdateFilter(string key, string value)
        {
            _protocalAddressConfigContext.UpdateFilter(key, value, false);
            return this;
        }
        public ProtocalAddressConfig UpdateFixedFilter(string model, string dataType)
        {
            UpdateFilter(Constants.Model, model);
            UpdateFilter(Constants.DataType, dataType);
            return this;
        }

        /// <summary>
        /// Ready-made config: every item has an Address element that accepts any non-empty text,
        /// and the second item also shows a Length element for the data types it lists, though its
        /// template still shows only the address.
        /// </summary>
        public static ProtocalAddressConfig GetDefaultConfig()
        {
            return new ProtocalAddressConfig
            {

                elements = new List<Element>
                {
                    new Element{
                        key = "Address",
                        name = "变量地址",
                        type = "value",
                        valueRule = new ValueRule {
                            rule = "^.+$"
                        }
                    },
                    new Element{
                        key = "Length",
                        name = "长度",
                        type = "value",
                        systemType = "StrLength"
                    },
                },
                designer = JsonConvert.DeserializeObject<List<JObject>>(@"
                    [
                        {
							""model"": [],
							""dataType"": [],
							""Address"": [],
							""displayAddress"": ""{Address}""
						},
						{
							""model"": [],
							""dataType"": [
								""字符串"",
								""宽字符串"",
								""文本变量8位字符集"",
								""文本变量16位字符集"",
                                ""ASCII字符集""
							],
							""Address"": [],
							""Length"": [],
							""displayAddress"": ""{Address}""
						}
                    ]
                ")
            };
        }

    }
}
