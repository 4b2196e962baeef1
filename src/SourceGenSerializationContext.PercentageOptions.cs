/*
 * Builds and caches System.Text.Json type metadata for percentage options, setting-value
 * containers, targeting rules and the lists and arrays that hold them. Each public property builds
 * its JsonTypeInfo on first read, stores it in a backing field and returns that same instance
 * afterwards. A converter from Options.Converters, when one applies to the type, replaces the
 * object or collection description. Collection metadata reads the element's property, and the
 * property initializers read Byte, String, Object and SettingValue, so one lookup can build
 * several others in turn. The initializers map CLR members to the short JSON keys "p", "v" and "i"
 * or to their own names.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace JalnoLin.Client.Utils
{
    internal partial class SourceGenSerializationContext : JsonSerializerContext
    {
        /// <summary>
        /// Metadata for a read-only list of conditions. It is built once per context, and any
        /// converter registered for the exact list type takes priority over the element-by-element
        /// handling below.
        /// </summary>
        public JsonTypeInfo<IReadOnlyList<ICondition>> IReadOnlyListICondition
        {
            get
            {
                // The backing field is null until the first read and is never cleared here.
                // Concurrent first reads may each build an instance, and whichever is stored last
                // is kept.
                if (this._IReadOnlyListICondition == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    // The && short-circuits, so when Options holds no converters the runtime
                    // lookup is skipped and the collection path below is always taken.
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.ICondition>))) != null)
                    {
                        this._IReadOnlyListICondition = JsonMetadataServices.CreateValueInfo<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.ICondition>>(Options, customConverter);
                    }
                    else
                    {
                        // With no ObjectCreator given, the collection info says nothing about how
                        // to create a concrete list when reading. Each element is handled through
                        // the ICondition metadata, which is read here and therefore built first if
                        // needed.
                        var collectionInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.ICondition>>
                        {
                            ObjectCreator = null,
                            KeyInfo = null,
                            ElementInfo = this.ICondition,
                            NumberHandling = default,
                            SerializeHandler = null,
                        };

                        // The second type argument is the element type that CreateIEnumerableInfo
                        // iterates. It has to match ElementInfo's type.
                        this._IReadOnlyListICondition = JsonMetadataServices.CreateIEnumerableInfo<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.ICondition>, global::JalnoLin.Client.ICondition>(Options, collectionInfo);
                    }
                }
                return this._IReadOnlyListICondition;
            }
        }

        /// <summary>
        /// Metadata for byte, which the Percentage properties below use. It is always a value info
        /// and never an object description, because a byte is written as a JSON number.
        /// </summary>
        public JsonTypeInfo<byte> Byte
        {
            get
            {
                if (this._Byte == null)
                {
                    // The pattern declares customConverter on both paths. If there are no
                    // converters, or the lookup returns nothing that is a JsonConverter, the
                    // library's built-in byte converter is assigned instead. A registered byte
                    // converter therefore changes how every Percentage is written.
                    if (Options.Converters.Count == 0 || GetRuntimeProvidedCustomConverter(typeof(byte)) is not global::System.Text.Json.Serialization.JsonConverter customConverter)
                    {
                        customConverter = JsonMetadataServices.ByteConverter;
                    }
                    // Both branches end in CreateValueInfo, so a custom converter and the default
                    // differ only in which converter is passed.
                    this._Byte = JsonMetadataServices.CreateValueInfo<byte>(Options, customConverter);
                }
                return this._Byte;
            }
        }

        /// <summary>
        /// Object metadata for PercentageOption, unless a registered converter for that type takes
        /// over. Its members come from PercentageOptionPropInit, which is handed this context when
        /// the metadata is built.
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.PercentageOption> PercentageOption
        {
            get
            {
                if (this._PercentageOption == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.PercentageOption))) != null)
                    {
                        this._PercentageOption = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.PercentageOption>(Options, customConverter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<global::JalnoLin.Client.PercentageOption>
                        {
                            // Reading JSON creates the object with its parameterless constructor
                            // and then assigns each matched property through the setters in
                            // PercentageOptionPropInit. No constructor-parameter binding is set
                            // up.
                            ObjectCreator = static () => new global::JalnoLin.Client.PercentageOption(),
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = PercentageOptionPropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        this._PercentageOption = JsonMetadataServices.CreateObjectInfo<global::JalnoLin.Client.PercentageOption>(Options, objectInfo);
                    }
                }
                return this._PercentageOption;
            }
        }

        /// <summary>
        /// Returns the four members of PercentageOption in the order the serializer writes them. A
        /// value with Percentage 30 and VariationId "x" is written as {"p":30,"v":…,"i":"x"}, with
        /// "v" holding the SettingValue's own JSON.
        /// </summary>
        private static JsonPropertyInfo[] PercentageOptionPropInit(JsonSerializerContext context)
        {
            // The initializer is only given the base JsonSerializerContext. The cast exposes the
            // typed properties Byte, SettingValue, Object and String, and it throws if another
            // context type is passed.
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            // The array length must equal the number of info blocks filled below. A member added
            // later needs a larger size here.
            JsonPropertyInfo[] propertyInfos = new JsonPropertyInfo[4];
            var info0 = new JsonPropertyInfoValues<byte>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.PercentageOption),
                PropertyTypeInfo = typedContext.Byte,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.PercentageOption)obj).Percentage,
                Setter = static (obj, value) => { ((global::JalnoLin.Client.PercentageOption)obj).Percentage = value!; },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Percentage",
                JsonPropertyName = "p",
            };
            // The fixed name "p" is used instead of the property name, so the options' naming
            // policy does not change it.
            propertyInfos[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            // Value and VariationId are declared on SettingValueContainer, and their getters and
            // setters cast the object to that type. PercentageOption must therefore be usable as a
            // SettingValueContainer for these accessors to work.
            var info1 = new JsonPropertyInfoValues<global::JalnoLin.Client.SettingValue>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.SettingValue,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.SettingValueContainer)obj).Value,
                Setter = static (obj, value) => { ((global::JalnoLin.Client.SettingValueContainer)obj).Value = value!; },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Value",
                JsonPropertyName = "v",
            };
            propertyInfos[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            // This entry stands for the explicit ISettingValueContainer.Value implementation. It
            // is non-public, has no getter or setter and carries no JsonInclude, so it is never
            // written or read. It stays in the array only to describe the member.
            var info2 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.Object,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.ISettingValueContainer.Value",
                JsonPropertyName = null
            };
            propertyInfos[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
            // The setter applies the null-forgiving operator, so a JSON null under "i" is stored
            // as a null VariationId without a compile-time warning.
            var info3 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.String,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.SettingValueContainer)obj).VariationId,
                Setter = static (obj, value) => { ((global::JalnoLin.Client.SettingValueContainer)obj).VariationId = value!; },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VariationId",
                JsonPropertyName = "i"
            };
            propertyInfos[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            return propertyInfos;
        }

        /// <summary>
        /// Metadata for PercentageOption[]. Each element is written and read through the
        /// PercentageOption metadata, so array items carry the short keys "p", "v" and "i".
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.PercentageOption[]> PercentageOptionArray
        {
            get
            {
                if (this._PercentageOptionArray == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    // A converter registered for the array type replaces the array handling. A
                    // converter registered only for PercentageOption still applies to each
                    // element, through ElementInfo.
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.PercentageOption[]))) != null)
                    {
                        this._PercentageOptionArray = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.PercentageOption[]>(Options, customConverter);
                    }
                    else
                    {
                        var collectionInfo = new JsonCollectionInfoValues<global::JalnoLin.Client.PercentageOption[]>
                        {
                            ObjectCreator = null,
                            KeyInfo = null,
                            ElementInfo = this.PercentageOption,
                            NumberHandling = default,
                            SerializeHandler = null,
                        };

                        // CreateArrayInfo takes the element type as its type argument, while the
                        // collection info is typed by the array. No ObjectCreator is needed
                        // because the array is built from the elements it reads.
                        this._PercentageOptionArray = JsonMetadataServices.CreateArrayInfo<global::JalnoLin.Client.PercentageOption>(Options, collectionInfo);
                    }
                }
                return this._PercentageOptionArray;
            }
        }

        /// <summary>
        /// Metadata for a read-only list typed by the IPercentageOption interface. Elements are
        /// handled through the interface metadata and not through the PercentageOption array path.
        /// </summary>
        public JsonTypeInfo<IReadOnlyList<global::JalnoLin.Client.IPercentageOption>> IReadOnlyListIPercentageOption
        {
            get
            {
                if (this._IReadOnlyListIPercentageOption == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.IPercentageOption>))) != null)
                    {
                        this._IReadOnlyListIPercentageOption = JsonMetadataServices.CreateValueInfo<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.IPercentageOption>>(Options, customConverter);
                    }
                    else
                    {
                        var collectionInfo = new JsonCollectionInfoValues<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.IPercentageOption>>
                        {
                            ObjectCreator = null,
                            KeyInfo = null,
                            ElementInfo = this.IPercentageOption,
                            NumberHandling = default,
                            SerializeHandler = null,
                        };

                        this._IReadOnlyListIPercentageOption = JsonMetadataServices.CreateIEnumerableInfo<global::System.Collections.Generic.IReadOnlyList<global::JalnoLin.Client.IPercentageOption>, global::JalnoLin.Client.IPercentageOption>(Options, collectionInfo);
                    }
                }
                return this._IReadOnlyListIPercentageOption;
            }
        }

        /// <summary>
        /// Object metadata for the IPercentageOption interface. With ObjectCreator set to null, the
        /// serializer has no way to create an instance when reading into this type.
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.IPercentageOption> IPercentageOption
        {
            get
            {
                if (this._IPercentageOption == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.IPercentageOption))) != null)
                    {
                        this._IPercentageOption = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.IPercentageOption>(Options, customConverter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<global::JalnoLin.Client.IPercentageOption>
                        {
                            ObjectCreator = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = IPercentageOptionPropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        this._IPercentageOption = JsonMetadataServices.CreateObjectInfo<global::JalnoLin.Client.IPercentageOption>(Options, objectInfo);
                    }
                }
                return this._IPercentageOption;
            }
        }

        /// <summary>
        /// Describes the single member the interface exposes. With no setter, the member can be
        /// written but is never assigned from JSON.
        /// </summary>
        private static JsonPropertyInfo[] IPercentageOptionPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            JsonPropertyInfo[] propertyInfos = new JsonPropertyInfo[1];
            // JsonPropertyName is null, so the JSON key is the PropertyName "Percentage" after any
            // PropertyNamingPolicy in the options. With camel case, for example, it becomes
            // "percentage".
            var info0 = new JsonPropertyInfoValues<byte>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::JalnoLin.Client.IPercentageOption),
                PropertyTypeInfo = typedContext.Byte,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.IPercentageOption)obj).Percentage,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Percentage",
                JsonPropertyName = null
            };
            propertyInfos[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            return propertyInfos;
        }

        /// <summary>
        /// Object metadata for SimpleSettingValue, which reuses the same Value and VariationId
        /// layout as PercentageOption but has no Percentage.
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.SimpleSettingValue> SimpleSettingValue
        {
            get
            {
                if (this._SimpleSettingValue == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.SimpleSettingValue))) != null)
                    {
                        this._SimpleSettingValue = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.SimpleSettingValue>(Options, customConverter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<global::JalnoLin.Client.SimpleSettingValue>
                        {
                            // Instances are created with the parameterless constructor, and "v"
                            // and "i" are then assigned through the SettingValueContainer setters
                            // in SimpleSettingValuePropInit.
                            ObjectCreator = static () => new global::JalnoLin.Client.SimpleSettingValue(),
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SimpleSettingValuePropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        this._SimpleSettingValue = JsonMetadataServices.CreateObjectInfo<global::JalnoLin.Client.SimpleSettingValue>(Options, objectInfo);
                    }
                }
                return this._SimpleSettingValue;
            }
        }

        /// <summary>
        /// Returns three entries, and each one is declared on SettingValueContainer. A value with
        /// VariationId "a" is written as {"v":…,"i":"a"}.
        /// </summary>
        private static JsonPropertyInfo[] SimpleSettingValuePropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            JsonPropertyInfo[] propertyInfos = new JsonPropertyInfo[3];
            var info0 = new JsonPropertyInfoValues<global::JalnoLin.Client.SettingValue>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.SettingValue,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.SettingValueContainer)obj).Value,
                Setter = static (obj, value) => { ((global::JalnoLin.Client.SettingValueContainer)obj).Value = value!; },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Value",
                JsonPropertyName = "v"
            };
            propertyInfos[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            // The explicit ISettingValueContainer.Value member again has no accessors and is
            // non-public, so it does not add a second "Value" key alongside "v".
            var info1 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.Object,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.ISettingValueContainer.Value",
                JsonPropertyName = null
            };
            propertyInfos[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            var info2 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::JalnoLin.Client.SettingValueContainer),
                PropertyTypeInfo = typedContext.String,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.SettingValueContainer)obj).VariationId,
                Setter = static (obj, value) => { ((global::JalnoLin.Client.SettingValueContainer)obj).VariationId = value!; },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VariationId",
                JsonPropertyName = "i"
            };
            propertyInfos[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            return propertyInfos;
        }

        /// <summary>
        /// Object metadata for the ISettingValueContainer interface, used wherever a container is
        /// typed by the interface and not by a concrete class.
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.ISettingValueContainer> ISettingValueContainer
        {
            get
            {
                if (this._ISettingValueContainer == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.ISettingValueContainer))) != null)
                    {
                        this._ISettingValueContainer = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.ISettingValueContainer>(Options, customConverter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<global::JalnoLin.Client.ISettingValueContainer>
                        {
                            // No creator is given, so as with IPercentageOption, this metadata can
                            // write a container but cannot construct one when reading.
                            ObjectCreator = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = ISettingValueContainerPropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        this._ISettingValueContainer = JsonMetadataServices.CreateObjectInfo<global::JalnoLin.Client.ISettingValueContainer>(Options, objectInfo);
                    }
                }
                return this._ISettingValueContainer;
            }
        }

        /// <summary>
        /// Both interface members are read-only here, so values flow out only. Their keys are
        /// "Value" and "VariationId" after the naming policy, not the "v" and "i" that the concrete
        /// classes use.
        /// </summary>
        private static JsonPropertyInfo[] ISettingValueContainerPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            JsonPropertyInfo[] propertyInfos = new JsonPropertyInfo[2];
            // Value is typed as object and described by the Object metadata. The serializer
            // therefore writes the runtime value it finds in place of a SettingValue layout.
            var info0 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::JalnoLin.Client.ISettingValueContainer),
                PropertyTypeInfo = typedContext.Object,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.ISettingValueContainer)obj).Value,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Value",
                JsonPropertyName = null
            };
            propertyInfos[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            // The getter casts to the interface and not to SettingValueContainer, so any
            // implementation works, including ones that do not derive from that class.
            var info1 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(global::JalnoLin.Client.ISettingValueContainer),
                PropertyTypeInfo = typedContext.String,
                Converter = null,
                Getter = static obj => ((global::JalnoLin.Client.ISettingValueContainer)obj).VariationId,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VariationId",
                JsonPropertyName = null
            };
            propertyInfos[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            return propertyInfos;
        }

        /// <summary>
        /// Object metadata for TargetingRule. It follows the same lazy, converter-first pattern as
        /// the other properties, and its members come from TargetingRulePropInit.
        /// </summary>
        public JsonTypeInfo<global::JalnoLin.Client.TargetingRule> TargetingRule
        {
            get
            {
                if (this._TargetingRule == null)
                {
                    global::System.Text.Json.Serialization.JsonConverter customConverter;
                    if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(global::JalnoLin.Client.TargetingRule))) != null)
                    {
                        this._TargetingRule = JsonMetadataServices.CreateValueInfo<global::JalnoLin.Client.TargetingRule>(Options, customConverter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<global::JalnoLin.Client.TargetingRule>
                        {
                            // Reading JSON creates a TargetingRule with its parameterless
                            // constructor before the property initializer's setters fill it.
                            ObjectCreator = static () => new global::JalnoLin.Client.TargetingRule(),
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = TargetingRulePropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        this._TargetingRule = JsonMetadataServices.CreateObjectInfo<global::JalnoLin.Client.TargetingRule>(Options, objectInfo);
                    }
                }
                return this._TargetingRule;
            }
        }
    }
}
