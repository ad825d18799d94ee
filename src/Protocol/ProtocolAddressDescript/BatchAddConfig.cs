/*
 * Holds a batch-add setting for one key and steps an element's value up or down by it, reporting
 * wrap-around so the caller can carry into the next element.
 */
using System;

namespace TALDAREN.Framework.Variable.Protocol
{
    /// <summary>
    /// 批量添加配置
    /// </summary>
    public class BatchAddConfig
    {
        public string Key { get; set; } = string.Empty;
        /// <summary>
        /// 步长，StrLength 表示按字符串长度
        /// </summary>
        public string? step { get; set; }
        /// <summary>
        /// 进制：2、8、10、16
        /// </summary>
        public string? format { get; set; }

        /// <summary>
        /// 按步长增减元素的值，超出范围时回绕并返回true（向下一个元素进位）
        /// </summary>
        public bool Increase(string strLength, BatchAddConfig config, DesignerUIElement item, bool reverse)
        {
            var fromBase = int.Parse(config.format!);
            var step = int.Parse(config.step == Constants.StrLength ? strLength : config.step!);
            // Parses the current value in base format, e.g. "FF" in base 16 plus step 1 gives 256.
            var value = Convert.ToInt64(item.valueRule.defaultValue, fromBase) + (reverse ? -step : step);
            var minValue = item.valueRule.minValue ?? 0;
            var carry = false;
            // With maxValue 255, 256 wraps to minValue (0 when null) and carries; a null maxValue
            // never overflows.
            if (!reverse && value > item.valueRule.maxValue)
            {
                value = minValue;
                carry = true;
            }
            else if (reverse && value < minValue)
            {
                value = item.valueRule.maxValue ?? minValue;
                carry = true;
            }
            // Stored back in the same base and uppercased, e.g. 255 in base 16 becomes "FF".
            item.valueRule.defaultValue = Convert.ToString(value, fromBase).ToUpper();
            return carry;
        }
    }
}
