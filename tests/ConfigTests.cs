/*
 * These tests check that Config is read from and written back to JSON with single-letter keys
 * through the source-generated context. One shared sample exercises preferences, a segment, and
 * two settings. One setting has conditions of all three kinds, a simple value and percentage
 * options. The read test maps each key to its property. The write test pins the exact output shape
 * and checks that a second round trip is stable. The last test checks that malformed input or a
 * value of the wrong kind throws.
 */
using JalnoLin.Client.Utils;
using System.Text.Json;
using Xunit;

namespace JalnoLin.Client.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Shared with InterfaceViewTests, so changing it changes the results expected there too.
        /// Setting "t" 0 reads as Boolean and 1 as String, as the read test asserts.
        /// </summary>
        internal const string ConfigJson = """
            {"p":{"u":"https://cdn.example","r":1,"s":"salt-1"},
             "s":[{"n":"Beta","r":[{"a":"Email","c":2,"l":["a@x.io","b@x.io"]},{"a":"Age","c":10,"d":18}]}],
             "f":{
              "flagA":{"t":0,"v":{"b":false},"i":"v0","r":[
               {"c":[{"u":{"a":"Country","c":4,"s":"NL"}},{"s":{"s":0,"c":1}},{"p":{"f":"flagB","c":0,"v":{"s":"on"}}}],
                "s":{"v":{"b":true},"i":"v1"}},
               {"p":[{"p":30,"v":{"b":true},"i":"v2"},{"p":70,"v":{"b":false},"i":"v3"}]}]},
              "flagB":{"t":1,"a":"Id","v":{"s":"off"},"i":"v4"}}}
            """;

        [Fact]
        public void ReadsAWholeConfig()
        {
            // The generated Config type info reads the compact keys without any runtime reflection
            // options.
            var config = JsonSerializer.Deserialize(ConfigJson, SourceGenSerializationContext.Default.Config);

            Assert.Equal("https://cdn.example", config.Preferences.BaseUrl);
            Assert.Equal((RedirectMode)1, config.Preferences.RedirectMode);
            Assert.Equal("salt-1", config.Preferences.Salt);

            var segment = Assert.Single(config.Segments);
            Assert.Equal("Beta", segment.Name);
            Assert.Equal(2, segment.Conditions.Length);
            Assert.Equal(new[] { "a@x.io", "b@x.io" }, segment.Conditions[0].StringListValue);
            Assert.Equal((UserComparator)10, segment.Conditions[1].Comparator);
            Assert.Equal(18, segment.Conditions[1].DoubleValue);

            var flagA = config.Settings["flagA"];
            Assert.Equal(SettingType.Boolean, flagA.SettingType);
            Assert.False(flagA.Value.BoolValue);
            Assert.Equal("v0", flagA.VariationId);
            Assert.Equal(2, flagA.TargetingRules.Length);

            // Conditions keep their JSON order: index 0 holds the user condition, 1 the segment
            // condition and 2 the prerequisite-flag condition.
            var conditions = flagA.TargetingRules[0].Conditions;
            Assert.Equal("Country", conditions[0].UserCondition.ComparisonAttribute);
            Assert.Equal("NL", conditions[0].UserCondition.StringValue);
            Assert.Equal(0, conditions[1].SegmentCondition.SegmentIndex);
            Assert.Equal((SegmentComparator)1, conditions[1].SegmentCondition.Comparator);
            Assert.Equal("flagB", conditions[2].PrerequisiteFlagCondition.PrerequisiteFlagKey);
            Assert.Equal("on", conditions[2].PrerequisiteFlagCondition.ComparisonValue.StringValue);
            Assert.True(flagA.TargetingRules[0].SimpleValue.Value.BoolValue);
            Assert.Equal("v1", flagA.TargetingRules[0].SimpleValue.VariationId);

            var options = flagA.TargetingRules[1].PercentageOptions;
            // The expected value is a byte array, so the two percentages are compared as bytes.
            Assert.Equal(new byte[] { 30, 70 }, new[] { options[0].Percentage, options[1].Percentage });
            Assert.Equal("v3", options[1].VariationId);
            Assert.False(options[1].Value.BoolValue);

            var flagB = config.Settings["flagB"];
            Assert.Equal(SettingType.String, flagB.SettingType);
            Assert.Equal("Id", flagB.PercentageOptionsAttribute);
            Assert.Equal("off", flagB.Value.StringValue);
            Assert.Equal("v4", flagB.VariationId);
        }

        [Fact]
        public void WritesAConfigBackUnderTheCompactKeys()
        {
            var config = JsonSerializer.Deserialize(ConfigJson, SourceGenSerializationContext.Default.Config);

            // The writer emits every property, null ones included, so the output is longer than
            // the input and cannot be compared with it directly.
            var json = JsonSerializer.Serialize(config, SourceGenSerializationContext.Default.Config);

            Assert.StartsWith("""{"p":{"u":"https://cdn.example","r":1,"s":"salt-1"},"s":[{"n":"Beta","r":[{"a":"Email","c":2,"s":null,"d":null,"l":["a@x.io","b@x.io"]}""", json);
            // On a setting, "t" and "a" come first, then rules and percentage options, then "v"
            // and "i". Within a value, all four slots "b", "s", "i" and "d" are always written,
            // even when only one is set.
            Assert.Contains("""{"t":0,"a":null,"r":[{"c":[{"u":{"a":"Country","c":4,"s":"NL","d":null,"l":null},"s":null,"p":null},{"u":null,"s":{"s":0,"c":1},"p":null},{"u":null,"s":null,"p":{"f":"flagB","c":0,"v":{"b":null,"s":"on","i":null,"d":null}}}],"p":null,"s":{"v":{"b":true,"s":null,"i":null,"d":null},"i":"v1"}}""", json);
            Assert.Contains("""[{"p":30,"v":{"b":true,"s":null,"i":null,"d":null},"i":"v2"},""", json);
            // flagB has no rules or percentage options, and these are written as explicit nulls,
            // not omitted.
            Assert.EndsWith("""{"t":1,"a":"Id","r":null,"p":null,"v":{"b":null,"s":"off","i":null,"d":null},"i":"v4"}}}""", json);

            // The expanded output must read back to the same data, so the option at rule 1, index
            // 1 still carries its variation id.
            var again = JsonSerializer.Deserialize(json, SourceGenSerializationContext.Default.Config);
            Assert.Equal("v3", again.Settings["flagA"].TargetingRules[1].PercentageOptions[1].VariationId);
            // Writing the reread config gives identical text, so the expanded form is a fixed
            // point.
            Assert.Equal(json, JsonSerializer.Serialize(again, SourceGenSerializationContext.Default.Config));
        }

        [Theory]
        [InlineData("""{"p":{"u":"https://cdn.example",""")]
        [InlineData("""{"f":{"x":{"p":[{"p":"30"}]}}}""")]
        public void RefusesMalformedJsonAndValuesOfTheWrongKind(string json)
        {
            Assert.Throws<JsonException>(() => JsonSerializer.Deserialize(json, SourceGenSerializationContext.Default.Config));
        }
    }
}
