/*
 * Tests the variable helpers. VariableDataTypeConverter maps single-bit data type flags to indexes
 * and display names. The other enum converters map display names both ways and return null for
 * unknown names. VarValueConverter checks ranges scaled by zoom and converts between communication
 * strings and CLR objects. VariableConsts supplies the fixed system tags, and GetConfig reads each
 * config kind from camelCase JSON.
 */
using System;
using System.Linq;
using System.Text.Json;
using TALDAREN.Framework.Variable;
using TALDAREN.Framework.Variable.VariableConfig;
using Xunit;

namespace TALDAREN.Framework.Variable.Tests
{
    public class VariableTests
    {
        [Fact]
        public void DataTypeNamesAndIndexesFollowTheEnumOrder()
        {
            // Each of the first 20 single-bit values must map to its bit position as index and
            // must survive a name round trip.
            for (var i = 0; i < 20; i++)
            {
                var type = (VariableDataType)(1 << i);
                Assert.Equal(i, VariableDataTypeConverter.ToTypeIndex(type));
                Assert.Equal(type, VariableDataTypeConverter.FromTypeString(VariableDataTypeConverter.ToTypeString(type)!));
            }
            Assert.Equal("有符号16位整型", VariableDataTypeConverter.ToTypeString(VariableDataType.Int16));
            // An unknown type name gives None, while the converters below give null.
            Assert.Equal(VariableDataType.None, VariableDataTypeConverter.FromTypeString("未知类型"));
        }

        [Fact]
        public void EnumDisplayNamesRoundTripAndUnknownIsNull()
        {
            Assert.Equal("I/O映射", VariableTypeConverter.ToString(VariableType.Mapping));
            Assert.Equal(VariableType.Expression, VariableTypeConverter.FromString("逻辑变量"));
            Assert.Equal("客户端", VariableScopeTypeConvertor.ToString(VariableScopeType.Client));
            Assert.Equal(VariableScopeType.Server, VariableScopeTypeConvertor.FromString("服务端"));
            Assert.Equal("退出值", InitValueTypeConvertor.ToString(InitValueType.Exit));
            Assert.Equal(InitValueType.Set, InitValueTypeConvertor.FromString("设定值"));
            Assert.Equal("只写", ReadWriteModeConvertor.ToString(ReadWriteMode.Write));
            Assert.Equal(ReadWriteMode.Read, ReadWriteModeConvertor.FromString("只读"));
            Assert.Equal("进位取数", ReadWriteRuleConvertor.ToString(ReadWriteRule.RoundUp));
            Assert.Equal(ReadWriteRule.TrimAll, ReadWriteRuleConvertor.FromString("去除全部空白字符"));
            Assert.Null(VariableTypeConverter.FromString("未知"));
            Assert.Null(VariableScopeTypeConvertor.FromString("未知"));
            Assert.Null(InitValueTypeConvertor.FromString("未知"));
            Assert.Null(ReadWriteModeConvertor.FromString("未知"));
            Assert.Null(ReadWriteRuleConvertor.FromString("未知"));
        }

        [Fact]
        public void DefaultValueHasTheTypeOfTheDataType()
        {
            // Assert.Equal on boxed values compares the type too, so the default must be a short
            // zero, not an int. String has no default and gives null.
            Assert.Equal((short)0, VariableDataTypeHelpers.GetDefaultValue(VariableDataType.Int16));
            Assert.Equal((ulong)0, VariableDataTypeHelpers.GetDefaultValue(VariableDataType.Timer));
            Assert.Null(VariableDataTypeHelpers.GetDefaultValue(VariableDataType.String));
            Assert.Equal(false, VariableDataTypeHelpers.GetDefaultValue(VariableDataType.Bool));
        }

        [Fact]
        public void CheckReportsTypeAndRangeScaledByZoom()
        {
            // SByte spans -128 to 127, so 128 is rejected. A non-date string fails for Date.
            Assert.True(VarValueConverter.CheckConvert("-128", VariableDataType.SByte));
            Assert.False(VarValueConverter.CheckConvert("128", VariableDataType.SByte));
            Assert.False(VarValueConverter.CheckConvert("abc", VariableDataType.Date));

            // Zoom 2 scales the Byte range to 0–510 (255×2), so 300 passes. Without zoom, 300
            // exceeds 255 and fails.
            var scaled = VarValueConverter.Check("300", VariableDataType.Byte, 2);
            Assert.True(scaled.Succeed);
            Assert.Equal(510m, scaled.Max);
            Assert.False(VarValueConverter.Check("300", VariableDataType.Byte, null).Succeed);
        }

        [Fact]
        public void CheckWithNegativeZoomKeepsTheSmallerEndAsMin()
        {
            // Zoom -1 turns -128..127 into 128..-127. The bounds are swapped so Min stays the
            // smaller end: Min -127, Max 128.
            var result = VarValueConverter.Check("0", VariableDataType.SByte, -1);
            Assert.True(result.Succeed);
            Assert.Equal(-127m, result.Min);
            Assert.Equal(128m, result.Max);
            // A negative zoom on a floating type must not make the check fail either.
            var floatResult = VarValueConverter.Check("0", VariableDataType.Double, -1);
            Assert.True(floatResult.Succeed);
        }

        [Fact]
        public void ValuesConvertBetweenCommunicationStringsAndObjects()
        {
            // Dates travel as eight digits, year then month then day, with no separators.
            Assert.Equal(new DateTime(2026, 12, 11), VarValueConverter.ToValue("20261211", VariableDataType.Date));
            // Integer types convert to decimal, not to their own CLR type.
            Assert.Equal(12m, VarValueConverter.ToValue("12", VariableDataType.Int16));
            Assert.Equal("20261211", VarValueConverter.ToSiotValue("", new DateTime(2026, 12, 11), VariableDataType.Date));
            // A Bool value "true" is written to communication as "1".
            Assert.Equal("1", VarValueConverter.ToSiotValue("true", "true", VariableDataType.Bool));
            // UTC 通讯值读回后再写出，不随本地时区偏移
            var utc = (DateTime)VarValueConverter.ToValue("20261211T080000Z", VariableDataType.DateTime)!;
            Assert.Equal(DateTimeKind.Utc, utc.Kind);
            Assert.Equal("20261211T080000Z", VarValueConverter.ToSiotValue("", utc, VariableDataType.DateTime));
            // The true argument lets "12.00" pass as the whole number 12 and returns a short.
            // "12.5" below throws instead.
            Assert.Equal((short)12, VarValueConverter.ToValueCLR("12.00", VariableDataType.Int16, true));
            // FitValueToDataType gives decimal for integer types and a string for Text8. A
            // DateTime passes through unchanged for Time.
            Assert.Equal(5m, VarValueConverter.FitValueToDataType(5, VariableDataType.Int32));
            Assert.Equal("5", VarValueConverter.FitValueToDataType(5, VariableDataType.Text8));
            Assert.Equal(new DateTime(2026, 12, 11), VarValueConverter.FitValueToDataType(new DateTime(2026, 12, 11), VariableDataType.Time));
        }

        [Fact]
        public void ToValueCLRRejectsBadValues()
        {
            Assert.Throws<FormatException>(() => VarValueConverter.ToValueCLR("12.5", VariableDataType.Int16, true));
            // With the fourth argument false, a non-boolean string for Bool throws
            // FormatException.
            Assert.Throws<FormatException>(() => VarValueConverter.ToValueCLR("abc", VariableDataType.Bool, false, false));
            // NaN is not accepted as a Double value and throws FormatException.
            Assert.Throws<FormatException>(() => VarValueConverter.ToValueCLR("NaN", VariableDataType.Double));
        }

        [Fact]
        public void SystemTagsCarryDescriptionKeysAndReadOnlyConfig()
        {
            var tags = VariableConsts.SystemTags;
            // There are exactly nine system tags, and each has VariableType.System.
            Assert.Equal(9, tags.Length);
            Assert.All(tags, tag => Assert.Equal(VariableType.System, tag.Type));
            var ip = tags.Single(e => e.Name == VariableConsts.ClientIPSystemVariableName);
            Assert.Equal(VariableScopeType.Client, ip.ScopeType);
            // Descriptions are resource keys of the form Variable:SysVarDesc:<name>, not display
            // text.
            Assert.Equal("Variable:SysVarDesc:Client_IP", ip.Description);

            // A tunnel state tag is a Bool named State_ followed by the tunnel name.
            var state = VariableConsts.GetTunnelStateSystemTag("T1");
            Assert.Equal("State_T1", state.Name);
            Assert.Equal(VariableDataType.Bool, state.DataType);
            Assert.Equal("Variable:SysVarDesc:State", state.Description);
            // Both name forms are returned, the State_ prefix form first.
            Assert.Equal(new[] { "State_T1", "T1_State" }, VariableConsts.GetTunnelStateSystemTagNames("T1"));

            // The tunnel state tag is read-only, server-scoped and has no initial value.
            var config = state.GetConfig<InnerVariableConfig>()!;
            Assert.Equal(ReadWriteMode.Read, config.ReadWriteMode);
            Assert.Equal(VariableScopeType.Server, config.ScopeType);
            Assert.Equal(InitValueType.None, config.InitType);
        }

        [Fact]
        public void GetConfigReadsEachKindFromCamelCaseJson()
        {
            // Wraps a JSON text as the Config element so that GetConfig can read it.
            static VariableInfo With(string json) => new VariableInfo { Config = JsonSerializer.Deserialize<JsonElement>(json) };

            // Enums are read from their numbers: readWriteMode 1 gives Read and readWriteRule 2
            // gives RoundUp. Interval is absent and falls back to 100.
            var io = With("{\"address\":\"D100\",\"readWriteMode\":1,\"zoom\":0.1,\"readWriteRule\":2}").GetConfig<IOVariableConfig>()!;
            Assert.Equal("D100", io.Address);
            Assert.Equal(ReadWriteMode.Read, io.ReadWriteMode);
            Assert.Equal(0.1, io.Zoom);
            Assert.Equal(ReadWriteRule.RoundUp, io.ReadWriteRule);
            Assert.Equal(100, io.Interval);
            var inner = With("{\"scopeType\":1,\"initType\":1,\"setValue\":\"5\"}").GetConfig<InnerVariableConfig>()!;
            Assert.Equal(VariableScopeType.Client, inner.ScopeType);
            Assert.Equal("5", inner.SetValue);
            Assert.Equal("A", With("{\"mappingVariable\":\"A\"}").GetConfig<MappingVariableConfig>()!.MappingVariable);
            Assert.Equal("a+b", With("{\"expression\":\"a+b\"}").GetConfig<ExpressionVariableConfig>()!.Expression);
            // A VariableInfo with no Config gives null rather than a config with default values.
            Assert.Null(new VariableInfo().GetConfig<IOVariableConfig>());
        }
    }
}
