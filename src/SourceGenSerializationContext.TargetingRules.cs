/*
 * Builds System.Text.Json source-generation metadata for targeting rules: the property lists of
 * the concrete TargetingRule class and of the ITargetingRule interface, plus lazily cached type
 * infos for TargetingRule arrays, ITargetingRule, read-only lists of ITargetingRule, and Setting.
 * Each type-info getter first asks the options for a runtime-registered custom converter and, if
 * one exists, wraps it as an opaque value info. Otherwise it builds object or collection metadata
 * whose property initializer is one of the PropInit methods here. Collection infos take their
 * element metadata from sibling properties of this context, so element metadata is built when the
 * collection info is built. Each result is kept in a backing field, and later reads return that
 * cached instance.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System;
using System.Text.Json.Serialization.Metadata;
using System.CodeDom.Compiler;
using System.Text.Json;
using JalnoLin.Client.Override;
using System.Text.Json.Nodes;

#nullable disable annotations // Suppress CS8632 warning for users that have enabled nullable annotations.

namespace JalnoLin.Client.Utils
{
    internal partial class SourceGenSerializationContext : JsonSerializerContext
    {
        /// <summary>
        /// Called with the context and returns ten property descriptors in a fixed order. Entries
        /// 0, 2 and 4 are the public properties with getters and setters, mapped to the short JSON
        /// names "c", "p" and "s". Entries 1, 3 and 5 describe the explicit ITargetingRule
        /// implementations, which are recorded under their interface-qualified names. Entries 6 to
        /// 9 describe private fields. None of these last seven entries has a getter or a setter, so
        /// none can be read or written through this metadata.
        /// </summary>
        private static JsonPropertyInfo[] TargetingRulePropInit(JsonSerializerContext context)
        {
            var options = context.Options;
            // The cast requires the context to be a SourceGenSerializationContext; any other
            // context type throws InvalidCastException. The typed reference is needed to reach
            // sibling type infos such as ConditionContainerArray.
            SourceGenSerializationContext typedContext = (SourceGenSerializationContext)context;
            // The array length must equal the number of entries assigned below. The index order is
            // the order in which the properties are registered.
            var properties = new JsonPropertyInfo[10];

            // Conditions is written and read under the JSON name "c". Its element metadata comes
            // from the context's ConditionContainerArray, so each element is handled by
            // ConditionContainer metadata.
            var info0 = new JsonPropertyInfoValues<ConditionContainer[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.ConditionContainerArray,
                Converter = null,
                Getter = static (obj) => ((TargetingRule)obj).Conditions,
                Setter = static (obj, value) => ((TargetingRule)obj).Conditions = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Conditions",
                JsonPropertyName = "c"
            };
            // Combines the declared values with the context's options into the runtime property
            // descriptor. Every entry below is created the same way.
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Explicit interface member ITargetingRule.Conditions. It is non-public, has no
            // accessors and no JSON name override. It is typed as a read-only list of the
            // ICondition interface rather than the concrete array.
            var info1 = new JsonPropertyInfoValues<IReadOnlyList<ICondition>>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListICondition,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "JalnoLin.Client.ITargetingRule.Conditions",
                JsonPropertyName = null
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // PercentageOptions maps to the JSON name "p", using the context's PercentageOption
            // array metadata for its elements.
            var info2 = new JsonPropertyInfoValues<PercentageOption[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.PercentageOptionArray,
                Converter = null,
                Getter = static (obj) => ((TargetingRule)obj).PercentageOptions,
                Setter = static (obj, value) => ((TargetingRule)obj).PercentageOptions = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PercentageOptions",
                JsonPropertyName = "p"
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // Explicit interface counterpart of PercentageOptions. It exposes the options as
            // IReadOnlyList of IPercentageOption and carries no getter or setter.
            var info3 = new JsonPropertyInfoValues<IReadOnlyList<IPercentageOption>>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "JalnoLin.Client.ITargetingRule.PercentageOptions",
                JsonPropertyName = null
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            // SimpleValue maps to the JSON name "s" and is typed as the concrete
            // SimpleSettingValue. With the other two public entries, this gives the concrete rule
            // its compact JSON form with "c", "p" and "s" keys.
            var info4 = new JsonPropertyInfoValues<SimpleSettingValue>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.SimpleSettingValue,
                Converter = null,
                Getter = static (obj) => ((TargetingRule)obj).SimpleValue,
                Setter = static (obj, value) => ((TargetingRule)obj).SimpleValue = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SimpleValue",
                JsonPropertyName = "s"
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);

            // Explicit interface SimpleValue, typed as ISettingValueContainer instead of
            // SimpleSettingValue, so it uses different type metadata from entry 4.
            var info5 = new JsonPropertyInfoValues<ISettingValueContainer>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.ISettingValueContainer,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "JalnoLin.Client.ITargetingRule.SimpleValue",
                JsonPropertyName = null
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);

            // IsProperty is false, so this entry describes a field. The field has the same type as
            // the Conditions property but no accessors, and it is distinguished only by its
            // lowercase member name.
            var info6 = new JsonPropertyInfoValues<ConditionContainer[]>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.ConditionContainerArray,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "conditions",
                JsonPropertyName = null
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);

            // Private field holding the conditions as a read-only interface list. Like the other
            // field entries, it has neither getter nor setter.
            var info7 = new JsonPropertyInfoValues<IReadOnlyList<ICondition>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListICondition,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "conditionsReadOnly",
                JsonPropertyName = null
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo(options, info7);

            // The "then" field is declared as object, so it is described with the context's
            // general Object metadata rather than a specific type.
            var info8 = new JsonPropertyInfoValues<object>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.Object,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "then",
                JsonPropertyName = null
            };
            properties[8] = JsonMetadataServices.CreatePropertyInfo(options, info8);

            // Private field holding percentage options as a read-only interface list. It is the
            // last of the ten descriptors.
            var info9 = new JsonPropertyInfoValues<IReadOnlyList<IPercentageOption>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(TargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "percentageOptionsReadOnly",
                JsonPropertyName = null
            };
            properties[9] = JsonMetadataServices.CreatePropertyInfo(options, info9);

            return properties;
        }

        /// <summary>
        /// Type info for TargetingRule[], built on first read and then cached in
        /// _TargetingRuleArray.
        /// </summary>
        public JsonTypeInfo<TargetingRule[]> TargetingRuleArray
        {
            get
            {
                // A null backing field means this is the first access. Later reads skip the whole
                // build and return the same instance.
                if (_TargetingRuleArray == null)
                {
                    JsonConverter customConverter;
                    // The Count check short-circuits the converter lookup when no converters are
                    // registered. If a converter for TargetingRule[] is found, it is assigned
                    // inside the condition.
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(TargetingRule[]))) != null)
                    {
                        // A user converter takes over the entire array, so no per-element metadata
                        // is built in this branch.
                        _TargetingRuleArray = JsonMetadataServices.CreateValueInfo<TargetingRule[]>(Options, customConverter);
                    }
                    else
                    {
                        // ElementInfo reads this context's TargetingRule type info, so every array
                        // element uses the ten-entry TargetingRulePropInit metadata. ObjectCreator
                        // is null because the library creates the array itself.
                        var info = new JsonCollectionInfoValues<TargetingRule[]>
                        {
                            ObjectCreator = null,
                            KeyInfo = null,
                            ElementInfo = TargetingRule,
                            NumberHandling = default,
                            SerializeHandler = null
                        };
                        // CreateArrayInfo is given the element type TargetingRule rather than the
                        // array type, and it returns metadata for TargetingRule[].
                        _TargetingRuleArray = JsonMetadataServices.CreateArrayInfo<TargetingRule>(Options, info);
                    }
                }

                return _TargetingRuleArray;
            }
        }

        /// <summary>
        /// Describes the three ITargetingRule members, all public and virtual with getters only.
        /// With Setter null they can be written to JSON but not populated on read. JsonPropertyName
        /// is null, so they are emitted under Conditions, PercentageOptions and SimpleValue as
        /// adjusted by any naming policy, not as "c", "p" and "s".
        /// </summary>
        private static JsonPropertyInfo[] ITargetingRulePropInit(JsonSerializerContext context)
        {
            var options = context.Options;
            SourceGenSerializationContext typedContext = (SourceGenSerializationContext)context;
            // Three slots, one for each interface member assigned below.
            var properties = new JsonPropertyInfo[3];

            var info0 = new JsonPropertyInfoValues<IReadOnlyList<ICondition>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(ITargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListICondition,
                Converter = null,
                Getter = static (obj) => ((ITargetingRule)obj).Conditions,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Conditions",
                JsonPropertyName = null
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<IReadOnlyList<IPercentageOption>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(ITargetingRule),
                PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption,
                Converter = null,
                Getter = static (obj) => ((ITargetingRule)obj).PercentageOptions,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PercentageOptions",
                JsonPropertyName = null
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // Typed as ISettingValueContainer, which matches the interface declaration rather than
            // the concrete SimpleSettingValue.
            var info2 = new JsonPropertyInfoValues<ISettingValueContainer>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(ITargetingRule),
                PropertyTypeInfo = typedContext.ISettingValueContainer,
                Converter = null,
                Getter = static (obj) => ((ITargetingRule)obj).SimpleValue,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SimpleValue",
                JsonPropertyName = null
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            return properties;
        }

        /// <summary>
        /// Type info for values declared as ITargetingRule. It follows the same
        /// converter-then-metadata pattern as the array getter.
        /// </summary>
        public JsonTypeInfo<ITargetingRule> ITargetingRule
        {
            get
            {
                if (_ITargetingRule == null)
                {
                    JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(ITargetingRule))) != null)
                    {
                        _ITargetingRule = JsonMetadataServices.CreateValueInfo<ITargetingRule>(Options, customConverter);
                    }
                    else
                    {
                        // ObjectCreator and the parameterized creator are both null because an
                        // interface has no constructor. Property metadata comes from
                        // ITargetingRulePropInit.
                        var info = new JsonObjectInfoValues<ITargetingRule>
                        {
                            ObjectCreator = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = ITargetingRulePropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };
                        _ITargetingRule = JsonMetadataServices.CreateObjectInfo<ITargetingRule>(Options, info);
                    }
                }

                return _ITargetingRule;
            }
        }

        /// <summary>
        /// Type info for IReadOnlyList of ITargetingRule. Each element is handled through the
        /// interface metadata, so a list element is written with its Conditions, PercentageOptions
        /// and SimpleValue names, not with the concrete short keys.
        /// </summary>
        public JsonTypeInfo<IReadOnlyList<ITargetingRule>> IReadOnlyListITargetingRule
        {
            get
            {
                if (_IReadOnlyListITargetingRule == null)
                {
                    JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(IReadOnlyList<ITargetingRule>))) != null)
                    {
                        _IReadOnlyListITargetingRule = JsonMetadataServices.CreateValueInfo<IReadOnlyList<ITargetingRule>>(Options, customConverter);
                    }
                    else
                    {
                        // ElementInfo reads the ITargetingRule property above, so building this
                        // list info also builds and caches the interface info if it is not cached
                        // yet.
                        var info = new JsonCollectionInfoValues<IReadOnlyList<ITargetingRule>>
                        {
                            ObjectCreator = null,
                            KeyInfo = null,
                            ElementInfo = ITargetingRule,
                            NumberHandling = default,
                            SerializeHandler = null
                        };
                        // CreateIEnumerableInfo takes both the collection type and the element
                        // type. With ObjectCreator null, no constructor for the list type is
                        // supplied.
                        _IReadOnlyListITargetingRule = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyList<ITargetingRule>, ITargetingRule>(Options, info);
                    }
                }

                return _IReadOnlyListITargetingRule;
            }
        }

        /// <summary>
        /// Type info for Setting, cached in _Setting after the first read, with the same converter
        /// check as the getters above.
        /// </summary>
        public JsonTypeInfo<Setting> Setting
        {
            get
            {
                if (_Setting == null)
                {
                    JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(Setting))) != null)
                    {
                        _Setting = JsonMetadataServices.CreateValueInfo<Setting>(Options, customConverter);
                    }
                    else
                    {
                        var info = new JsonObjectInfoValues<Setting>
                        {
                            ObjectCreator = static () => new Setting(),
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SettingPropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };
                        _Setting = JsonMetadataServices.CreateObjectInfo<Setting>(Options, info);
                    }
                }

                return _Setting;
            }
        }
    }
}
