// Reads a config file, and optionally a local override file, through the library's context.
using JalnoLin.Client;
using JalnoLin.Client.Utils;
using System;
using System.IO;
using System.Text.Json;

// With no arguments the program prints usage and exits with code 2. This keeps the case apart from
// 1 for malformed JSON and 0 for success.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run --project examples -- CONFIG.json [OVERRIDES.json]");
    return 2;
}

try
{
    var config = JsonSerializer.Deserialize(File.ReadAllText(args[0]), SourceGenSerializationContext.Default.Config);
    // The ?? [] turns a missing or null settings map into an empty loop.
    foreach (var (key, setting) in config.Settings ?? [])
    {
        var value = ((ISettingValueContainer)setting).Value;
        Console.WriteLine($"setting {key}: {setting.SettingType} = {value} (variation {setting.VariationId}), {setting.TargetingRules?.Length ?? 0} targeting rule(s)");
    }

    foreach (var segment in config.Segments ?? [])
    {
        Console.WriteLine($"segment {segment.Name}");
    }

    // Writing back through the same context uses the same short keys the file was read with.
    Console.WriteLine(JsonSerializer.Serialize(config, SourceGenSerializationContext.Default.Config));

    if (args.Length > 1)
    {
        // The optional second file is parsed as a SimplifiedConfig, and its entry values are
        // printed as raw JSON text.
        var overrides = JsonSerializer.Deserialize(File.ReadAllText(args[1]), SourceGenSerializationContext.Default.SimplifiedConfig);
        foreach (var (key, value) in overrides.Entries ?? [])
        {
            Console.WriteLine($"flag {key}: {value.GetRawText()}");
        }
    }

    return 0;
}
catch (JsonException e)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}
