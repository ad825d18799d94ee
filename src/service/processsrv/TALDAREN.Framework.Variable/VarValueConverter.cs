/*
 * Validates, parses and formats variable values by their VariableDataType, moving them between
 * text, an internal form and CLR types. CheckConvert and Check test text against a type, and Check
 * also applies a zoom-scaled range and returns the parsed value and the bounds in a
 * VarValueCheckResult. ToValue turns text into the internal form (decimal for integer types, plus
 * float, double, bool, DateTime and string). ToValueCLR turns a stored value into the exact CLR
 * type, FitValueToDataType coerces an object into the internal form, and ToSiotValue formats a
 * value back into compact text. All members are static and keep no state between calls.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace TALDAREN.Framework.Variable
{
    /// <summary>
    /// Immutable outcome of Check: whether the text parsed and fit the range, the parsed value, and
    /// the bounds used. For numeric types Max and Min are the bounds after scaling by zoom. For
    /// Bool they are the strings "true" and "false", and for date and text types they are null.
    /// </summary>
    public readonly struct VarValueCheckResult
    {
        public readonly bool Succeed;
        public readonly object? Max;
        public readonly object? Min;
        public readonly object? Value;
        public VarValueCheckResult(bool succeed, object? value, object? max, object? min)
        {
            Succeed = succeed;
            Value = value;
            Max = max;
            Min = min;
        }
        public override string ToString()
        {
            // An SByte check with no zoom renders as {Succeed:True, Value:5, Range:-128 - 127};
            // null bounds print as empty text.
            return $"{{Succeed:{Succeed}, Value:{Value}, Range:{Min} - {Max}}}";
        }
    }
    /// <summary>
    /// 值处理器
    /// </summary>
    public static class VarValueConverter
    {

        /// <summary>
        /// Shared by Date, Time and DateTime, so any text DateTime.TryParse accepts under the
        /// current culture passes, and a full date-time passes a Date check too. On failure Value
        /// is default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private static VarValueCheckResult DateTimeCheck(string value)
        {
            if (DateTime.TryParse(value, out var dateTime))
                return new VarValueCheckResult(true, dateTime, null, null);
            return new VarValueCheckResult(false, default(DateTime), null, null);
        }

        /// <summary>
        /// Scales both bounds by zoom, then reorders them so that a negative zoom still gives min
        /// &lt;= max, and tests value inclusively. The bounds come back through ref so the caller
        /// can report the scaled range. With sbyte limits and zoom 0.1 the range becomes
        /// -12.8..12.7, so 13 fails. With zoom -1, min becomes 128 and max -127; after the swap the
        /// range is -127..128. With zoom 0 only 0 passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool CheckRange(double value, double zoom, ref double max, ref double min)
        {
            min *= zoom;
            max *= zoom;
            (max, min) = (Math.Max(min, max), Math.Min(min, max));
            // Both comparisons are false for NaN, so a NaN value never passes.
            return value <= max && value >= min;
        }

        /// <summary>
        /// Decimal counterpart used for the integer types, so 64-bit limits such as ulong.MaxValue
        /// stay exact. Decimal multiplication throws OverflowException if a scaled bound leaves
        /// decimal's range, for example ulong.MaxValue times a zoom of 1e10.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool CheckRange(decimal value, decimal zoom, ref decimal max, ref decimal min)
        {
            min *= zoom;
            max *= zoom;
            (max, min) = (Math.Max(min, max), Math.Min(min, max));
            return value <= max && value >= min;
        }

        /// <summary>
        /// 检查变量值转换是否成功
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CheckConvert(string value, VariableDataType type)
        {
            // Only checks that the text parses as the native type, with no zoom. Integer text must
            // therefore fit the native range and contain no decimal point, so "300" fails for Byte
            // and "1.0" fails for Int32, although Check accepts "1.0".
            switch (type)
            {
                case VariableDataType.Bool:
                    // Accepts exactly "0" or "1", or true/false in any letter case. The
                    // comparisons are exact, so surrounding whitespace is not allowed here.
                    return value is "0" or "1" ||
                    string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(value, "false", StringComparison.OrdinalIgnoreCase);
                case VariableDataType.SByte:
                    return sbyte.TryParse(value, out _);
                case VariableDataType.Byte:
                    return byte.TryParse(value, out _);
                case VariableDataType.Int16:
                    return short.TryParse(value, out _);
                case VariableDataType.UInt16:
                    return ushort.TryParse(value, out _);
                case VariableDataType.Int32:
                    return int.TryParse(value, out _);
                case VariableDataType.UInt32:
                    return uint.TryParse(value, out _);
                case VariableDataType.Int64:
                // Timer is validated as a signed 64-bit integer here, while Check applies the
                // UInt32 range to it.
                case VariableDataType.Timer:
                    return long.TryParse(value, out _);
                case VariableDataType.UInt64:
                    return ulong.TryParse(value, out _);
                case VariableDataType.Float:
                    return float.TryParse(value, out _);
                case VariableDataType.Double:
                    return double.TryParse(value, out _);
                // All three date kinds use the same general parser, so the text format is not tied
                // to the kind.
                case VariableDataType.Date:
                    return DateTimeCheck(value).Succeed;
                case VariableDataType.Time:
                    return DateTimeCheck(value).Succeed;
                case VariableDataType.DateTime:
                    return DateTimeCheck(value).Succeed;
                case VariableDataType.String:
                case VariableDataType.WString:
                case VariableDataType.Text8:
                case VariableDataType.Text16:
                case VariableDataType.Ascii:
                // Text types and any other value, including types not listed, always pass.
                default:
                    return true;
            }
        }

        /// <summary>
        /// 检查变量值类型和值范围
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public static VarValueCheckResult Check(string value, VariableDataType type, double? zoom)
        {
            // A null zoom means no scaling.
            double zoomValue = zoom ?? 1.0d;
            switch (type)
            {
                case VariableDataType.Bool:
                    // "0" and "1" are matched first. Any other text goes to bool.TryParse, which
                    // accepts true/false in any case, ignores surrounding whitespace, and leaves
                    // result false on failure.
                    var isBool = value == "0" || value == "1";
                    bool result;
                    switch (value)
                    {
                        case "0":
                            result = false;
                            break;
                        case "1":
                            result = true;
                            break;
                        default:
                            isBool = bool.TryParse(value, out result);
                            break;
                    }
                    // For Bool, Max and Min are only the labels "true" and "false".
                    return new VarValueCheckResult(isBool, result, "true", "false");
                case VariableDataType.SByte:
                    {
                        // Integer types parse as decimal rather than the native type, so
                        // fractional text such as "12.5" passes if it lies in the scaled range. On
                        // a parse failure, number is 0 and Succeed is false. With Int16 and zoom 2
                        // the range is -65536..65534, so "40000" passes.
                        decimal max = sbyte.MaxValue;
                        decimal min = sbyte.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Byte:
                    {
                        decimal max = byte.MaxValue;
                        decimal min = byte.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Int16:
                    {
                        decimal max = short.MaxValue;
                        decimal min = short.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.UInt16:
                    {
                        decimal max = ushort.MaxValue;
                        decimal min = ushort.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Int32:
                    {
                        decimal max = int.MaxValue;
                        decimal min = int.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.UInt32:
                // Timer shares the UInt32 range 0..4294967295 here.
                case VariableDataType.Timer:
                    {
                        decimal max = uint.MaxValue;
                        decimal min = uint.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Int64:
                    {
                        decimal max = long.MaxValue;
                        decimal min = long.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.UInt64:
                    {
                        // ulong.MaxValue is held exactly in decimal, so the upper bound is not
                        // rounded.
                        decimal max = ulong.MaxValue;
                        decimal min = ulong.MinValue;
                        return new VarValueCheckResult(
                            decimal.TryParse(value, out var number) && CheckRange(number, (decimal)zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Float:
                    {
                        // Float text is parsed and checked as a double against the float limits,
                        // so the Value reported is a double, not a float.
                        double max = float.MaxValue;
                        double min = float.MinValue;
                        return new VarValueCheckResult(
                            double.TryParse(value, out var number) && CheckRange(number, zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                case VariableDataType.Double:
                    {
                        // A zoom above 1 pushes these bounds to infinity, so every finite value
                        // passes.
                        double max = double.MaxValue;
                        double min = double.MinValue;
                        return new VarValueCheckResult(
                            double.TryParse(value, out var number) && CheckRange(number, zoomValue, ref max, ref min),
                            number,
                            max,
                            min);
                    }
                // Date kinds return the DateTimeCheck result directly, with null bounds.
                case VariableDataType.Date:
                    return DateTimeCheck(value);
                case VariableDataType.Time:
                    return DateTimeCheck(value);
                case VariableDataType.DateTime:
                    return DateTimeCheck(value);
                case VariableDataType.String:
                    return new VarValueCheckResult(true, value, null, null);
                case VariableDataType.WString:
                    return new VarValueCheckResult(true, value, null, null);
                case VariableDataType.Text8:
                    return new VarValueCheckResult(true, value, null, null);
                case VariableDataType.Text16:
                    return new VarValueCheckResult(true, value, null, null);
            }
            // Ascii and any other type succeed with the raw text as Value.
            return new VarValueCheckResult(true, value, null, null);
        }


        /// <summary>
        /// 将值转换为数据类型支持的格式
        /// Bool ;SByte, Byte, Int16, UInt16，出Int32, UInt32, Int64, UInt64;Float, Double;[DateTime];String
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static object? FitValueToDataType(object value, VariableDataType dataType)
        {
            // A null value gives null for every type, before the type is looked at.
            if (value == null) return null;
            // Each test is GroupConstant.HasFlag(dataType), which is true when all of dataType's
            // bits are set in the constant. A group such as IntegerTypes therefore matches any
            // type whose bits it covers. Bool is tested first, and the chain stops at the first
            // group that matches.
            if (VariableDataType.Bool.HasFlag(dataType))
            {
                return ConvertTo<bool>(value);
            }
            if (VariableDataType.IntegerTypes.HasFlag(dataType))
            {
                // Integer types are normalized to decimal, the same form ToValue produces.
                return ConvertTo<decimal>(value);
            }
            else if (VariableDataType.Float.HasFlag(dataType))
            {
                return ConvertTo<float>(value);
            }
            else if (VariableDataType.Double.HasFlag(dataType))
            {
                return ConvertTo<double>(value);
            }
            else if (VariableDataType.DateTimeTypes.HasFlag(dataType))
            {
                return ConvertTo<DateTime>(value);
            }
            else if (VariableDataType.StringTypes.HasFlag(dataType))
            {
                return ConvertTo<string>(value);
            }
            // Reached when dataType falls in none of the groups; the exception message is the
            // parameter name.
            throw new NotSupportedException(nameof(dataType));
        }

        /// <summary>
        /// Returns the value unchanged when it already is T; otherwise Convert.ChangeType with the
        /// current culture. Any conversion failure gives default(T) instead of an exception, so
        /// "abc" toward decimal gives 0m and toward DateTime gives DateTime.MinValue.
        /// </summary>
        private static object? ConvertTo<T>(object value) where T : IConvertible
        {
            try
            {
                // 类型转换
                if (value is T)
                {
                    return value;
                }
                else if (value is IConvertible)
                {
                    return Convert.ChangeType(value, typeof(T));
                }
                // A value that is not IConvertible gives default(T), which is null when T is
                // string.
                return default(T);
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// 将内部存储变量转换为CLR对象，内部对象统一使用decimal,float,double,Bool,DateTime,String
        /// </summary>
        /// <param name="value">变量值</param>
        /// <param name="type">变量类型</param>
        /// <returns></returns>
        public static object? ToValueCLR(object? value, VariableDataType type, bool numberTypeAutoConvertNumber = false, bool enableNotZeroIsTrue = true)
        {
            // A null value stays null for every type.
            if (value == null) return value;
            // All parsing below works on this text form, so a boxed value of another numeric type
            // is reformatted and parsed again. A stored decimal 5 for Int16 becomes "5" and then
            // the short 5.
            string valueString = value.ToString();
            // With numberTypeAutoConvertNumber set, integer-type text whose digits after the first
            // '.' are all zeros is cut at the point, so the native Parse accepts it. "12.000" and
            // "12." become "12", while "12.5" stays unchanged and later fails to parse. Only '.'
            // is recognized as the decimal point.
            if (valueString != null && numberTypeAutoConvertNumber && VariableDataType.IntegerTypes.HasFlag(type))
            {
                if (valueString.Contains('.'))
                {
                    int point = valueString.IndexOf('.');
                    bool isTrueNumber = true;
                    for (int i = point + 1; i < valueString.Length; i++)
                    {
                        var ch = valueString[i];
                        if (ch != '0')
                        {
                            isTrueNumber = false;
                            break;
                        }
                    }
                    if (isTrueNumber)
                    {
                        valueString = valueString.Substring(0, point);
                    }
                }
            }

            switch (type)
            {
                case VariableDataType.Bool:
                    // A boxed bool is returned as is, whatever the two flags are.
                    if (value is bool)
                    {
                        return value;
                    }
                    else
                    {
                        // Zero in any decimal form, such as "0", "0.0" or "-0", or "false" in any
                        // letter case, gives false.
                        if ((decimal.TryParse(valueString, out var result)
                            && result == decimal.Zero)
                            || string.Equals(valueString, "false", StringComparison.OrdinalIgnoreCase))
                        {
                            return false;
                        }
                        // In this mode every other text gives true, numeric or not, because it is
                        // already known not to equal "0". Both "2" and "abc" give true.
                        if (enableNotZeroIsTrue)
                        {
                            if (valueString != "0"
                                || string.Equals(valueString, "true", StringComparison.OrdinalIgnoreCase))
                                return true;
                        }
                        else
                        {
                            // In strict mode only "1" or "true" in any case gives true; anything
                            // else reaches the FormatException.
                            if (valueString == "1" ||
                            string.Equals(valueString, "true", StringComparison.OrdinalIgnoreCase))
                                return true;
                        }



                        throw new FormatException();
                    }
                // For each integer case, a value already of the native type is returned as is.
                // Otherwise the native Parse with the current culture throws FormatException for
                // text that is not an integer, and OverflowException outside the range, for
                // example "300" for Byte.
                case VariableDataType.SByte:
                    if (value is sbyte)
                    {
                        return value;
                    }
                    return sbyte.Parse(valueString);
                case VariableDataType.Byte:
                    if (value is byte)
                    {
                        return value;
                    }
                    return byte.Parse(valueString);
                case VariableDataType.Int16:
                    if (value is short)
                    {
                        return value;
                    }
                    return short.Parse(valueString);
                case VariableDataType.UInt16:
                    if (value is ushort)
                    {
                        return value;
                    }
                    return ushort.Parse(valueString);
                case VariableDataType.Int32:
                    if (value is int)
                    {
                        return value;
                    }
                    return int.Parse(valueString);
                case VariableDataType.Int64:
                // Timer is handled as a signed 64-bit integer here.
                case VariableDataType.Timer:
                    if (value is long)
                    {
                        return value;
                    }
                    return long.Parse(valueString);
                case VariableDataType.UInt32:
                    if (value is uint)
                    {
                        return value;
                    }
                    return uint.Parse(valueString);
                case VariableDataType.UInt64:
                    if (value is ulong)
                    {
                        return value;
                    }
                    return ulong.Parse(valueString);
                case VariableDataType.Float:
                    if (value is float)
                    {
                        return value;
                    }
                    var floatValue = float.Parse(valueString);
                    // A parsed NaN or infinity is rejected with FormatException, so only finite
                    // floats are returned.
                    if (float.IsNaN(floatValue) || float.IsInfinity(floatValue)
                        || float.IsNegativeInfinity(floatValue) || float.IsPositiveInfinity(floatValue))
                        throw new FormatException("Nan or inf is not invalid");
                    return floatValue;
                case VariableDataType.Double:
                    if (value is double)
                    {
                        return value;
                    }
                    var doubleValue = double.Parse(valueString);
                    if (double.IsNaN(doubleValue) || double.IsInfinity(doubleValue)
                        || double.IsNegativeInfinity(doubleValue) || double.IsPositiveInfinity(doubleValue))
                        throw new FormatException("Nan or inf is not invalid");

                    return doubleValue;
                case VariableDataType.Date:
                    // A DateTime is cut to midnight of its day, with Kind Unspecified. Text,
                    // however, is parsed in full, so a time part given in text survives.
                    if (value is DateTime date)
                    {
                        return new DateTime(date.Year, date.Month, date.Day);
                    }
                    return DateTime.Parse(valueString);
                case VariableDataType.Time:
                    // Time keeps the whole DateTime, including its date part.
                    if (value is DateTime)
                    {
                        return value;
                    }
                    return DateTime.Parse(valueString);
                case VariableDataType.DateTime:
                    if (value is DateTime)
                    {
                        return value;
                    }
                    return DateTime.Parse(valueString);
                case VariableDataType.String:
                    // Text types return the ToString form of the value.
                    return valueString;
                case VariableDataType.WString:
                    return valueString;
                case VariableDataType.Text8:
                    return valueString;
                case VariableDataType.Text16:
                    return valueString;
                default:
                    // Ascii and any other type return the original object, not its text.
                    return value;
            }
        }
        /// <summary>
        /// 解析变量值为对象，统一使用decimal,float,double,Bool,DateTime,String
        /// </summary>
        /// <param name="value">字符串值</param>
        ///<param name="type">变量类型</param>
        ///
        /// <returns></returns>
        public static object? ToValue(string value, VariableDataType type)
        {
            // For null or empty text, the text types return it unchanged (null stays null and ""
            // stays ""), and every other type gives null instead of throwing.
            if (string.IsNullOrEmpty(value))
                switch (type)
                {
                    case VariableDataType.String:
                    case VariableDataType.WString:
                    case VariableDataType.Text8:
                    case VariableDataType.Text16:
                        return value;
                    default:
                        return null;
                }


            switch (type)
            {
                case VariableDataType.Bool:
                    if (value == "1") return true;
                    if (value == "0") return false;
                    // Text other than "1" and "0" must be true/false in any case; anything else
                    // makes bool.Parse throw FormatException.
                    return bool.Parse(value);
                case VariableDataType.SByte:
                case VariableDataType.Byte:
                case VariableDataType.Int16:
                case VariableDataType.UInt16:
                case VariableDataType.Int32:
                case VariableDataType.UInt32:
                case VariableDataType.Int64:
                case VariableDataType.UInt64:
                case VariableDataType.Timer:
                    // All integer types, Timer included, parse to decimal with NumberStyles.Float,
                    // which allows a sign, a decimal point and an exponent but no thousands
                    // separators. "1e3" gives 1000m and "1.5" gives 1.5m. No range is applied, so
                    // "-5" for Byte gives -5m.
                    return decimal.Parse(value, NumberStyles.Float);
                case VariableDataType.Float:
                    var floatValue = float.Parse(value, NumberStyles.Float);
                    // An infinite result is clamped, negative to float.MinValue and positive to
                    // float.MaxValue; NaN passes through unchanged.
                    if (float.IsNegativeInfinity(floatValue))
                    {
                        return float.MinValue;
                    }
                    if (float.IsInfinity(floatValue)) return float.MaxValue;
                    return floatValue;
                case VariableDataType.Double:
                    var doubleValue = double.Parse(value, NumberStyles.Float);
                    if (double.IsNegativeInfinity(doubleValue))
                    {
                        return double.MinValue;
                    }
                    // Positive infinity is clamped to double.MaxValue, in the same way as the
                    // Float case.
                    if (double.IsInfinity(doubleValue)) return double.MaxValue;
                    return doubleValue;
                case VariableDataType.Date:
                    try
                    {
                        // The compact eight-digit yyyyMMdd form is tried first. On any failure the
                        // general DateTime.Parse is used, and that throws FormatException if it
                        // fails too.
                        return DateTime.ParseExact(value, "yyyyMMdd", null);
                    }
                    catch (Exception)
                    {
                        return DateTime.Parse(value);
                    }
                case VariableDataType.Time:
                    try
                    {
                        // HHmmss carries no date, so ParseExact fills in the current date:
                        // "083015" gives 08:30:15 on today's date.
                        return DateTime.ParseExact(value, "HHmmss", null);
                    }
                    catch (Exception)
                    {
                        return DateTime.Parse(value);
                    }
                case VariableDataType.DateTime:
                    try
                    {
                        // Expects digits with a literal T and Z, the form that ToSiotValue writes
                        // for DateTime. The text is taken as UTC and the result has Kind Utc.
                        return DateTime.ParseExact(value, "yyyyMMddTHHmmssZ", null, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                    }
                    catch (Exception)//LastUpdate 的解析并不符合解析规则
                    {
                        return DateTime.Parse(value);
                    }
                case VariableDataType.String:
                    return value;
                case VariableDataType.WString:
                    return value;
                case VariableDataType.Text8:
                    return value;
                case VariableDataType.Text16:
                    return value;
            }
            // Ascii and any other type return the text unchanged.
            return value;
        }

        /// <summary>
        /// 将值转换为Varserver支持的字符串格式  
        /// </summary>
        /// <param name="value">用户输入的值</param>
        /// <param name="valueObject">验证后的目标类型值,如果dataType数据类型不符合目标类型，会转成字符串再解析出对象</param>
        /// <param name="dataType">变量类型</param>
        /// <returns>字符串通讯值</returns>
        public static string ToSiotValue(string value, object? valueObject, VariableDataType dataType)

        {
            // Returns an empty string when valueObject is null, whatever value holds.
            if (valueObject?.ToString() == null) return string.Empty;
            // Starts from the raw input text. Bool and the date kinds overwrite target, but text
            // types, Ascii and any unlisted type return the input value as given and ignore
            // valueObject.
            string target = value;
            switch (dataType)
            {
                case VariableDataType.Bool:
                    // A string valueObject must be "0", "1" or true/false in any case, or
                    // FormatException is thrown. Any other object must be a boxed bool, or the
                    // cast throws InvalidCastException. The result is "1" or "0".
                    string? str = valueObject as string;
                    if (str != null)
                    {
                        if (str != "0" && str != "1" && !string.Equals(str, "false", StringComparison.OrdinalIgnoreCase)
                            && !string.Equals(str, "true", StringComparison.OrdinalIgnoreCase))
                        {
                            throw new FormatException();
                        }

                        target = (str == "0" || str.Equals("false", StringComparison.OrdinalIgnoreCase)) ? "0" : "1";
                    }
                    else
                        target = ((bool)valueObject) ? "1" : "0";
                    break;
                case VariableDataType.SByte:
                    // Integer types go through decimal text and an explicit cast. The cast drops
                    // any fraction toward zero and throws OverflowException outside the type's
                    // range: 12.7 gives "12" for Int32, and -1 throws for Byte.
                    return ((sbyte)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.Byte:
                    return ((byte)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.Int16:
                    return ((short)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.UInt16:
                    return ((ushort)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.Int32:
                    return ((int)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.UInt64:
                // Timer is formatted through the UInt64 conversion here.
                case VariableDataType.Timer:
                    return ((ulong)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.UInt32:
                    return ((uint)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.Int64:
                    return ((long)decimal.Parse(valueObject.ToString())).ToString();
                case VariableDataType.Float:
                    // Float and Double go through a text round trip with the current culture, so
                    // text that is not numeric throws FormatException.
                    return float.Parse(valueObject.ToString()).ToString();
                case VariableDataType.Double:
                    return double.Parse(valueObject.ToString()).ToString();
                case VariableDataType.Date:
                    {
                        // A string is parsed with DateTime.Parse first; any other object must be a
                        // DateTime, or the cast throws. Only the date part is written, as
                        // yyyyMMdd.
                        string? dateString = valueObject as string;
                        if (dateString != null)
                        {
                            valueObject = DateTime.Parse(dateString);
                        }
                        DateTime time = (DateTime)valueObject;
                        target = time.ToString("yyyyMMdd");
                        break;
                    }
                case VariableDataType.Time:
                    {
                        string? dateString = valueObject as string;
                        if (dateString != null)
                        {
                            valueObject = DateTime.Parse(dateString);
                        }
                        DateTime time = (DateTime)valueObject;
                        // Only the time of day is written, so the date part is lost.
                        target = time.ToString("HHmmss");
                        break;
                    }
                case VariableDataType.DateTime:
                    {
                        string? dateString = valueObject as string;
                        if (dateString != null)
                        {
                            valueObject = DateTime.Parse(dateString);
                        }
                        DateTime time = (DateTime)valueObject;
                        // The value is converted to UTC before formatting, so Local and
                        // Unspecified times shift by the local offset. T and Z are written as
                        // literal characters and match what ToValue parses for DateTime.
                        target = time.ToUniversalTime().ToString("yyyyMMddTHHmmssZ");
                        break;
                    }
            }
            return target;
        }

    }
}
