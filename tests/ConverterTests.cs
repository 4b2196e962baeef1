/*
 * These tests check that the generated context honours converters supplied through its
 * JsonSerializerOptions, including for members nested deep inside Config. They also check that a
 * converter factory returning null is reported as an error rather than ignored.
 */
using JalnoLin.Client.Utils;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Xunit;

namespace JalnoLin.Client.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void UsesAConverterFromTheOptionsAtAnyDepth()
        {
            // Passing options to the context constructor makes its type infos use the
            // enum-as-string converter.
            var context = new SourceGenSerializationContext(new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } });

            // The SettingType sits three levels down, inside "f", then "x", then "t", and is given
            // by name.
            var config = JsonSerializer.Deserialize("""{"f":{"x":{"t":"String","v":{"s":"a"}}}}""", context.Config);

            Assert.Equal(SettingType.String, config.Settings["x"].SettingType);
            // Writing uses the same converter, so the enum comes out as its name, not a number.
            Assert.Contains("""{"x":{"t":"String",""", JsonSerializer.Serialize(config, context.Config));
        }

        [Fact]
        public void RefusesAConverterFactoryThatReturnsNull()
        {
            var context = new SourceGenSerializationContext(new JsonSerializerOptions { Converters = { new NullConverterFactory() } });

            // The factory claims SettingType but builds no converter, so resolving that member's
            // converter throws during deserialization.
            var error = Assert.Throws<InvalidOperationException>(() => JsonSerializer.Deserialize("""{"f":{"x":{"t":1}}}""", context.Config));

            Assert.Contains("cannot return null", error.Message);
        }

        private sealed class NullConverterFactory : JsonConverterFactory
        {
            public override bool CanConvert(Type typeToConvert) => typeToConvert == typeof(SettingType);

            public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) => null;
        }
    }
}
