/*
 * Wraps a list of designer UI elements that together describe a protocol address, and acts on all
 * of them at once. Restore copies saved filter values into each element's defaultValue or
 * selectValue. GetDisplayAddress, Validate and ProcessAdvanced read those fields, so they reflect
 * saved state only after Restore has run. GetDisplayAddress fills in a template, Validate checks
 * typed inputs, and ProcessAdvanced swaps element names for titles.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 设计器UI元素集合
    /// </summary>
    public class DesignerUIElements : List<DesignerUIElement>
    {
        /// <summary>
        /// 还原元素的选择状态等
        /// </summary>
        /// <param name="filters"></param>
        /// <returns></returns>
        public DesignerUIElements Restore(IEnumerable<UIElementFilter>? filters = null)
        {
            // A null filter list leaves every element unchanged. The method returns the same
            // instance so calls can be chained.
            if (filters != null)
            {
                foreach (var item in this)
                {
                    // Only the first filter with a matching key is used. Elements with no matching
                    // filter keep their current state.
                    var exist = filters.FirstOrDefault(e => e.Key == item.key);
                    if (exist != null)
                    {
                        // When the element is a select, the option whose Key equals the filter
                        // value is chosen. If no option matches, selectValue becomes null, which
                        // clears any earlier choice.
                        if (item.IsValue)
                            item.valueRule.defaultValue = exist.Value;
                        else if (item.IsSelect)
                            item.selectValue = item.selectValues.FirstOrDefault(e => e.Key == exist.Value);
                    }
                }
            }
            return this;
        }
        /// <summary>
        /// 获取协议点位显示地址
        /// </summary>
        /// <returns></returns>
        public string? GetDisplayAddress(string dataType)
        {
            // An empty list returns null.
            if (this.Any())
            {
                // The template comes only from the last element's DisplayAddress.
                var displayAddress = this.Last()?.DisplayAddress;
                displayAddress = displayAddress.Replace("{dataType}", dataType);
                foreach (var item in this)
                {
                    // Each {key} becomes that element's selected option key, or else its formatted
                    // default value, or else an empty string. For example, "{area}{offset}" with
                    // area set to D and offset set to 100 gives "D100".
                    displayAddress = displayAddress.Replace("{" + item.key + "}", item.selectValue?.Key ?? item.valueRule?.FormatDefaultValue ?? "");
                }
                return displayAddress;
            }
            return null;
        }
        /// <summary>
        /// 获取字符串长度，可能为空
        /// </summary>
        /// <returns></returns>
        public string? GetStrLength()
        {
            // Returns null when no element has IsStrLength set, or when that element has no
            // valueRule.
            return this.FirstOrDefault(e => e.IsStrLength)?.valueRule?.defaultValue;
        }
        /// <summary>
        /// 验证，检查输入是否有效，，如果有效返回true，否则返回false且提供出错信息。
        /// </summary>
        /// <param name="error"></param>
        public bool Validate(out string? error)
        {
            // Only IsValue elements are checked, and the first failure stops the loop with its
            // message. An empty list passes.
            error = null;
            foreach (var item in this)
            {
                if (item.IsValue)
                {
                    if (string.IsNullOrEmpty(item.valueRule.defaultValue))
                    {
                        error = $"抱歉，{item.name}不可为空，请输入！";
                        return false;
                    }
                    // If parsing fails, intValue is 0 but isInteger is false, so the range checks
                    // below treat the input as invalid.
                    var isInteger = int.TryParse(item.valueRule.defaultValue, out var intValue);
                    // When both bounds are set, this single check covers them. For example, with
                    // min 1 and max 10, both "12" and "abc" fail here. The two one-bound checks
                    // below only fire when one bound is null.
                    if (item.valueRule.minValue != null && item.valueRule.maxValue != null && (!isInteger || intValue > item.valueRule.maxValue || intValue < item.valueRule.minValue))
                    {
                        error = $"抱歉，{item.name}格式不正确，只能输入{item.valueRule.minValue}至{item.valueRule.maxValue}之间的整数！";
                        return false;
                    }
                    if (item.valueRule.minValue != null && (!isInteger || intValue < item.valueRule.minValue))
                    {
                        error = $"抱歉，{item.name}格式不正确，只能输入大于等于{item.valueRule.minValue}的整数！";
                        return false;
                    }
                    if (item.valueRule.maxValue != null && (!isInteger || intValue > item.valueRule.maxValue))
                    {
                        error = $"抱歉，{item.name}格式不正确，只能输入小于等于{item.valueRule.maxValue}的整数！";
                        return false;
                    }
                    if (!string.IsNullOrEmpty(item.valueRule.rule))
                    {
                        // Regex.IsMatch succeeds on a match anywhere in the text unless the rule
                        // itself is anchored.
                        if (!Regex.IsMatch(item.valueRule.defaultValue, item.valueRule.rule))
                        {
                            error = $"抱歉，{item.name}格式不正确，请输入！";
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 判定高级规则，更新name
        /// </summary>
        public void ProcessAdvanced()
        {
            foreach (var item in this)
            {
                //高级规则  规格 xx_Advanced 键：需要替换显示内容   值：替换为（标题）
                var adv = item.TryGetValue($"{item.key}_{Constants.Advanced}");
                if (adv != null)
                {
                    // If the advanced entry has a Title, it replaces the element's name.
                    var title = adv[Constants.Title]?.ToString();
                    if (title != null)
                    {
                        item.name = title;
                        // Each {k} in the title becomes the selected option key of the element
                        // with key k, or an empty string when nothing is selected. For example,
                        // "Range of {area}" with area set to D gives "Range of D". This is why
                        // selections should be made first.
                        foreach (var i in this)
                        {
                            item.name = item.name.Replace($"{{{i.key}}}", i.selectValue?.Key ?? "");
                        }
                    }
                }
            }
        }
    }
}
