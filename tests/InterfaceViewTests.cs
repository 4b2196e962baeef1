/*
 * These tests check the interface-typed views the context offers. Serializing through an interface
 * type info writes only the interface's members, under their plain names. Members typed as object
 * are written by their runtime value. None of these views can be deserialized.
 */
using JalnoLin.Client.Utils;
using System;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Xunit;

namespace JalnoLin.Client.Tests
{
    public class InterfaceViewTests
    {
        [Fact]
        public void WritesTheViewsUnderThePlainMemberNames()
        {
            var context = SourceGenSerializationContext.Default;
            var config = JsonSerializer.Deserialize(ConfigTests.ConfigJson, context.Config);

            // Under the ISetting view, each condition is written as an empty object, so no
            // condition member is written. A simple value appears as the bare value plus its
            // variation id, and a percentage option shows only its percentage.
            Assert.Equal(
                """{"SettingType":0,"PercentageOptionsAttribute":null,"TargetingRules":[{"Conditions":[{},{},{}],"PercentageOptions":null,"SimpleValue":{"Value":true,"VariationId":"v1"}},{"Conditions":null,"PercentageOptions":[{"Percentage":30},{"Percentage":70}],"SimpleValue":null}],"PercentageOptions":null}""",
                JsonSerializer.Serialize(config.Settings["flagA"], context.ISetting));
            // ComparisonValue comes out as whichever of the list or number the condition holds:
            // the email list for the first condition and 18 for the second.
            Assert.Equal(
                """{"Name":"Beta","Conditions":[{"ComparisonAttribute":"Email","Comparator":2,"ComparisonValue":["a@x.io","b@x.io"]},{"ComparisonAttribute":"Age","Comparator":10,"ComparisonValue":18}]}""",
                JsonSerializer.Serialize(config.Segments[0], context.ISegment));
        }

        [Fact]
        public void WritesObjectTypedValuesByTheirRuntimeType()
        {
            var context = SourceGenSerializationContext.Default;

            // Only StringValue is set, so ComparisonValue is that string and Comparator keeps its
            // default of 0.
            Assert.Equal(
                """{"ComparisonAttribute":"Email","Comparator":0,"ComparisonValue":"x@y"}""",
                JsonSerializer.Serialize(new UserCondition { ComparisonAttribute = "Email", StringValue = "x@y" }, context.IUserCondition));
            // A string, an int and a double each keep their own JSON kind when passed through the
            // object-typed Value. The three cases also show that SimpleSettingValue,
            // PercentageOption and Setting all share the ISettingValueContainer view.
            Assert.Equal(
                """{"Value":"off","VariationId":"v1"}""",
                JsonSerializer.Serialize(new SimpleSettingValue { Value = new SettingValue { StringValue = "off" }, VariationId = "v1" }, context.ISettingValueContainer));
            Assert.Equal(
                """{"Value":7,"VariationId":null}""",
                JsonSerializer.Serialize(new PercentageOption { Value = new SettingValue { IntValue = 7 } }, context.ISettingValueContainer));
            Assert.Equal(
                """{"Value":0.25,"VariationId":null}""",
                JsonSerializer.Serialize(new Setting { Value = new SettingValue { DoubleValue = 0.25 } }, context.ISettingValueContainer));
        }

        [Fact]
        public void RefusesToReadIntoAnInterface()
        {
            var context = SourceGenSerializationContext.Default;
            JsonTypeInfo[] views = { context.ISetting, context.ITargetingRule, context.ISegment, context.IUserCondition, context.IPercentageOption, context.ISettingValueContainer };

            foreach (var view in views)
            {
                // Each view supports writing only, so reading even an empty object throws
                // NotSupportedException.
                Assert.Throws<NotSupportedException>(() => JsonSerializer.Deserialize("{}", view));
            }
        }
    }
}
