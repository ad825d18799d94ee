/*
 * Tests ProtocalAddressConfig, loaded from protocol.json or from the built-in default. Generate
 * splits an address string into elements, GetDisplayAddress joins them back, and Validate reports
 * the first bad field. Generate with old elements and filters rebuilds the fields after a changed
 * choice. GenerateAddresses steps a start address through a carry chain.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using TALDAREN.Framework.Variable.Protocol;
using Xunit;

namespace TALDAREN.Framework.Variable.Tests
{
    public class ProtocalAddressConfigTests
    {
        /// <summary>
        /// These data type names must match the dataType entries of the designer items being
        /// tested.
        /// </summary>
        private const string Bool = "二进制变量";
        private const string Int16 = "有符号16位整型";
        private const string Int32 = "有符号32位整型";

        private static ProtocalAddressConfig Load() =>
            JsonConvert.DeserializeObject<ProtocalAddressConfig>(File.ReadAllText("protocol.json"))!;

        // 32位整型：区域只允许 D、M，且区域在批量进位链的中间
        private static ProtocalAddressConfig LoadWithInt32Item()
        {
            var config = Load();
            // Inserted at index 0 so this item sits ahead of the file's items. Area_Advanced
            // narrows the Area options to D and M. BatchAddConfig nests Bit inside Area inside
            // Address, so Bit carries into Area.
            config.designer.Insert(0, JObject.Parse("""
                { "model": [], "dataType": [ "有符号32位整型" ], "Area": [], "Address": [], "Bit": [],
                  "Area_Advanced": { "selectValues": [ "D", "M" ] }, "displayAddress": "{Area}{Address}.{Bit}",
                  "BatchAddConfig": { "Address": { "Area": { "Bit": {} } } } }
                """));
            return config;
        }

        [Fact]
        public void GenerateSplitsAnAddressIntoFields()
        {
            // Arguments are an empty first value, the data type, the address to split, and a
            // string length, which is null here because Bool has no length field.
            var elements = Load().Generate("", Bool, "D100.3", null);
            Assert.Equal(new[] { "Area", "Address", "Bit" }, elements.Select(e => e.key));
            Assert.Equal("D", elements[0].selectValue!.Key);
            Assert.Equal(new[] { "100", "3" }, elements.Skip(1).Select(e => e.valueRule.defaultValue));
            Assert.Equal("D100.3", elements.GetDisplayAddress(Bool));
            Assert.True(elements.Validate(out var error));
            Assert.Null(error);
            // Area_Advanced 的选项覆盖而不是追加到元素的选项
            Assert.NotEqual("X1.0", LoadWithInt32Item().Generate("", Int32, "X1.0", null).GetDisplayAddress(Int32));
        }

        [Fact]
        public void ValidateNamesTheEmptyOrOutOfRangeField()
        {
            var elements = Load().Generate("", Bool, "D100.3", null);
            // Clearing Bit makes Validate fail, and the message names the field by its display
            // name.
            elements[2].valueRule.defaultValue = "";
            Assert.False(elements.Validate(out var error));
            Assert.Equal("抱歉，位不可为空，请输入！", error);

            // M 区地址用 Address_Advanced 的标题与范围
            var advanced = Load().Generate("", Int16, "M2000", null);
            // An M-area address takes its title and its 0–1023 range from Address_Advanced, so
            // 2000 fails the range check.
            Assert.Equal("M地址", advanced[1].name);
            Assert.False(advanced.Validate(out error));
            Assert.Equal("抱歉，M地址格式不正确，只能输入0至1023之间的整数！", error);
        }

        [Fact]
        public void DefaultConfigAddsTheLengthFieldForStrings()
        {
            var config = ProtocalAddressConfig.GetDefaultConfig();
            var plain = config.Generate("", Int16, "DB1.DBW0", null);
            Assert.Equal("DB1.DBW0", plain.GetDisplayAddress(Int16));
            // A non-string type gets no length element, so GetStrLength returns null.
            Assert.Null(plain.GetStrLength());

            // For the string type, the length argument "10" becomes the last element and is read
            // back by GetStrLength.
            var withLength = config.Generate("", "字符串", "DB1.DBB0", "10");
            Assert.Equal("长度", withLength.Last().name);
            Assert.Equal("10", withLength.GetStrLength());
            Assert.True(withLength.Validate(out _));

            var noLength = config.Generate("", "字符串", "DB1.DBB0", null);
            // Without a length, the added length element is empty and Validate fails on it.
            Assert.False(noLength.Validate(out var error));
            Assert.Equal("抱歉，长度不可为空，请输入！", error);
        }

        [Fact]
        public void RefreshKeepsFieldsBeforeTheChangedChoiceAndRebuildsTheRest()
        {
            var config = Load();
            var old = config.Generate("", Int16, "D100", null);
            Assert.Equal("D地址", old[1].name);

            // Area changes to X and is flagged as the current change. Fields before it are kept,
            // and fields after it are rebuilt from the filter values.
            var filters = new[]
            {
                new UIElementFilter { Key = "Area", Value = "X", IsCurrentChanged = true },
                new UIElementFilter { Key = "Address", Value = "2000" },
            };
            var refreshed = config.Generate("", Int16, "", null, old, filters);
            // Same instance, not a copy: the element before the change is reused and only its
            // selection is updated.
            Assert.Same(old[0], refreshed[0]);
            Assert.Equal("X", refreshed[0].selectValue!.Key);
            // 重建的地址不再带 D/M 区的标题与 0-1023 的范围
            Assert.Equal("地址", refreshed[1].name);
            Assert.Equal("X2000", refreshed.GetDisplayAddress(Int16));
        }

        [Fact]
        public void GenerateAddressesCarriesFromBitIntoAddress()
        {
            var config = Load();
            // The start address is not in the output. Bit goes 14→15, then wraps to 0 and carries
            // Address 100→101.
            Assert.Equal(new[] { "D100.15", "D101.0", "D101.1" }, config.GenerateAddresses("", Bool, "D100.14", null, 3));
            // The final true runs backwards: Bit 0 borrows from Address, giving 99.15, then 99.14.
            Assert.Equal(new[] { "D99.15", "D99.14" }, config.GenerateAddresses("", Bool, "D100.0", null, 2, true));
            // 选项字段只在进位时前进，且不把进位传给更高位
            Assert.Equal(new[] { "D100.15", "M100.0", "M100.1" }, LoadWithInt32Item().GenerateAddresses("", Int32, "D100.14", null, 3));
        }

        [Fact]
        public void GenerateAddressesHonoursStepBaseAndMissingConfig()
        {
            // This fits step 2 in base 8: 16+2 carries to 20, then 22.
            Assert.Equal(new[] { "X20", "X22" }, Load().GenerateAddresses("", Int16, "X16", null, 2));
            // The default config has no batch setting for this item, so the start address is
            // repeated once per requested address.
            Assert.Equal(new[] { "DB1.DBW0", "DB1.DBW0" }, ProtocalAddressConfig.GetDefaultConfig().GenerateAddresses("", Int16, "DB1.DBW0", null, 2));
        }
    }
}
