/*
 * Keeps an ordered list of key/value filters, which DesignerUIElements.Restore can later apply.
 * UpdateFilter has two behaviours. In add-only mode it appends missing keys and leaves existing
 * ones alone. Otherwise it replaces a key by cutting the list at that key and appending the new
 * pair, so every filter after it is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 协议地址上下文
    /// </summary>
    public class ProtocalAddressConfigContext
    {
        /// <summary>
        /// 过滤器
        /// </summary>
        public List<UIElementFilter> Filters { get; } = new List<UIElementFilter>();
        /// <summary>
        /// 更新配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void UpdateFilter(string key, string value, bool addIfNotexist = false)
        {
            // In add-only mode an existing key keeps its old value, and the new value is ignored.
            if (addIfNotexist)
            {
                if (!Filters.Any(e => e.Key == key))
                {
                    Filters.Add(new UIElementFilter()
                    {
                        Key = key,
                        Value = value
                    });
                    return;
                }
            }
            else
            {
                // Loops over a snapshot of the list so that it can be modified inside the loop.
                foreach (var item in Filters.ToArray())
                {
                    if (item.Key == key)
                    {
                        var index = Filters.IndexOf(item);
                        // Removes the matched filter and everything after it. For example, with
                        // filters [a, b, c], calling UpdateFilter("b", v) leaves [a] and then
                        // appends b=v, giving [a, b=v]. The filter c is lost.
                        Filters.RemoveRange(index, Filters.Count - index);
                        break;
                    }
                }
                // Runs whether or not the key was found, so a new key goes to the end.
                Filters.Add(new UIElementFilter()
                {
                    Key = key,
                    Value = value
                });
            }
        }
    }
}
