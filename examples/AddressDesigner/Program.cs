/*
 * Command-line tool that loads a protocol address config, builds designer elements for a data type
 * and address, and prints their values, validation result, display address and following
 * addresses.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using TALDAREN.Framework.Variable.Protocol;

// 用法：[协议描述JSON文件] 数据类型 地址 数量
if (args.Length < 3)
{
    Console.WriteLine("用法：dotnet run --project examples/AddressDesigner -- [protocol.json] 数据类型 地址 数量");
    return 1;
}
var config = args.Length > 3
    ? JsonConvert.DeserializeObject<ProtocalAddressConfig>(File.ReadAllText(args[0]))!
    : ProtocalAddressConfig.GetDefaultConfig();
// Read from the end, so the config path is optional; a non-numeric count throws.
var (dataType, address, count) = (args[^3], args[^2], int.Parse(args[^1]));

var elements = config.Generate("", dataType, address, null);
foreach (var item in elements)
{
    Console.WriteLine($"{item.name}：{item.selectValue?.Key ?? item.valueRule.defaultValue}");
}
Console.WriteLine(elements.Validate(out var error) ? "验证通过" : error);
Console.WriteLine($"显示地址：{elements.GetDisplayAddress(dataType)}");
Console.WriteLine($"后续地址：{string.Join(" ", config.GenerateAddresses("", dataType, address, null, count))}");
return 0;
