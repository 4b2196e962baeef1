using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace JalnoLin.Client.Utils
{
    internal partial class SourceGenSerializationContext : JsonSerializerContext
    {
        /// <summary>
        /// Builds metadata for every UserCondition member in a fixed order. Entries with a null
        /// Getter and Setter can't be read or written. Only the five public properties carry values
        /// through the short keys "a", "c", "s", "d" and "l".
        /// </summary>
        private static JsonPropertyInfo[] UserConditionPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // The array size must equal the number of entries filled below. If a member is added
            // without raising it, the next index is out of range; if a member is removed without
            // lowering it, a null slot is left.
            var properties = new JsonPropertyInfo[10];
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = static obj => ((UserCondition)obj).ComparisonAttribute,
                Setter = static (obj, value) => ((UserCondition)obj).ComparisonAttribute = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ComparisonAttribute",
                JsonPropertyName = "a",
                PropertyTypeInfo = typedContext.String
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // This is the explicit IUserCondition.ComparisonAttribute implementation. It has no
            // accessors and is not public, so it adds nothing to the JSON, and the public
            // ComparisonAttribute under "a" carries the value instead.
            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.IUserCondition.ComparisonAttribute",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.String
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // The key "c" is read through the UserComparator type info. How the enum appears in
            // JSON depends on that info and on any converter in Options, not on this entry.
            var info2 = new JsonPropertyInfoValues<UserComparator>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = static obj => ((UserCondition)obj).Comparator,
                Setter = static (obj, value) => ((UserCondition)obj).Comparator = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Comparator",
                JsonPropertyName = "c",
                PropertyTypeInfo = typedContext.UserComparator
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = static obj => ((UserCondition)obj).StringValue,
                Setter = static (obj, value) => ((UserCondition)obj).StringValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "StringValue",
                JsonPropertyName = "s",
                PropertyTypeInfo = typedContext.String
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            // DoubleValue is nullable, so a missing "d" key leaves it null rather than 0. A
            // condition that compares against text or a list can leave this field empty.
            var info4 = new JsonPropertyInfoValues<double?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = static obj => ((UserCondition)obj).DoubleValue,
                Setter = static (obj, value) => ((UserCondition)obj).DoubleValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DoubleValue",
                JsonPropertyName = "d",
                PropertyTypeInfo = typedContext.NullableDouble
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);

            // A JSON null under "l" sets StringListValue to null, and an empty JSON array gives an
            // empty array. Code that reads the list has to handle both.
            var info5 = new JsonPropertyInfoValues<string[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = static obj => ((UserCondition)obj).StringListValue,
                Setter = static (obj, value) => ((UserCondition)obj).StringListValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "StringListValue",
                JsonPropertyName = "l",
                PropertyTypeInfo = typedContext.StringArray
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);

            // ComparisonValue only exists through the interface. It has no getter or setter here,
            // so it is not written and can't be set from JSON on a UserCondition.
            var info6 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.IUserCondition.ComparisonValue",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.Object
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);

            // Entries 7 to 9 describe fields (IsProperty is false) with no accessors. Their names
            // differ from the public members, so they don't clash with them, and no JSON key
            // reaches them.
            var info7 = new JsonPropertyInfoValues<UserComparator>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "comparator",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.UserComparator
            };
            properties[7] = JsonMetadataServices.CreatePropertyInfo(options, info7);

            var info8 = new JsonPropertyInfoValues<object>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "comparisonValue",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.Object
            };
            properties[8] = JsonMetadataServices.CreatePropertyInfo(options, info8);

            var info9 = new JsonPropertyInfoValues<object>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(UserCondition),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "comparisonValueReadOnly",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.Object
            };
            properties[9] = JsonMetadataServices.CreatePropertyInfo(options, info9);

            return properties;
        }

        /// <summary>
        /// The metadata is built once, on first access, and cached in _UserConditionArray. The lazy
        /// check has no lock, so two threads that race can both build it, and the last one to write
        /// wins.
        /// </summary>
        public JsonTypeInfo<UserCondition[]> UserConditionArray
        {
            get
            {
                if (_UserConditionArray == null)
                {
                    // A custom converter registered in Options for UserCondition[] replaces the
                    // generated array handling. GetRuntimeProvidedCustomConverter is only asked
                    // when at least one converter is registered.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(UserCondition[])) : null;
                    if (converter != null)
                    {
                        _UserConditionArray = JsonMetadataServices.CreateValueInfo<UserCondition[]>(Options, converter);
                    }
                    else
                    {
                        // The elements reuse the UserCondition type info, so each array item is
                        // read with the same short keys as a single condition.
                        var elementInfo = new JsonCollectionInfoValues<UserCondition[]> { ObjectCreator = null, KeyInfo = null, ElementInfo = UserCondition, NumberHandling = default, SerializeHandler = null };
                        _UserConditionArray = JsonMetadataServices.CreateArrayInfo(Options, elementInfo);
                    }
                }
                return _UserConditionArray;
            }
        }

        /// <summary>
        /// No ObjectCreator is given, because an interface can't be instantiated. This info can
        /// write an IUserCondition, but without a custom converter it can't create one from JSON.
        /// </summary>
        public JsonTypeInfo<IUserCondition> IUserCondition
        {
            get
            {
                if (_IUserCondition == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(IUserCondition)) : null;
                    if (converter != null)
                    {
                        _IUserCondition = JsonMetadataServices.CreateValueInfo<IUserCondition>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<IUserCondition>
                        {
                            ObjectCreator = null,
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = IUserConditionPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _IUserCondition = JsonMetadataServices.CreateObjectInfo<IUserCondition>(Options, objectInfo);
                    }
                }
                return _IUserCondition;
            }
        }

        /// <summary>
        /// All three interface members are read-only (Setter is null) and have no JsonPropertyName.
        /// Through this view they are written under their plain member names, not the short keys.
        /// </summary>
        private static JsonPropertyInfo[] IUserConditionPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            var properties = new JsonPropertyInfo[3];
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(IUserCondition),
                Converter = null,
                Getter = static obj => ((IUserCondition)obj).ComparisonAttribute,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ComparisonAttribute",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.String
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<UserComparator>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(IUserCondition),
                Converter = null,
                Getter = static obj => ((IUserCondition)obj).Comparator,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Comparator",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.UserComparator
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // ComparisonValue is typed as object, so its JSON shape follows the runtime value, for
            // example a string, a double or a string array.
            var info2 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(IUserCondition),
                Converter = null,
                Getter = static obj => ((IUserCondition)obj).ComparisonValue,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ComparisonValue",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.Object
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            return properties;
        }

        /// <summary>
        /// The IReadOnlyList is handled as an IEnumerable, so writing it enumerates the elements
        /// through the IUserCondition info. Without a custom converter, reading it depends on the
        /// library choosing a concrete list type for the interface.
        /// </summary>
        public JsonTypeInfo<IReadOnlyList<IUserCondition>> IReadOnlyListIUserCondition
        {
            get
            {
                if (_IReadOnlyListIUserCondition == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(IReadOnlyList<IUserCondition>)) : null;
                    if (converter != null)
                    {
                        _IReadOnlyListIUserCondition = JsonMetadataServices.CreateValueInfo<IReadOnlyList<IUserCondition>>(Options, converter);
                    }
                    else
                    {
                        var elementInfo = new JsonCollectionInfoValues<IReadOnlyList<IUserCondition>> { ObjectCreator = null, KeyInfo = null, ElementInfo = IUserCondition, NumberHandling = default, SerializeHandler = null };
                        _IReadOnlyListIUserCondition = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyList<IUserCondition>, IUserCondition>(Options, elementInfo);
                    }
                }
                return _IReadOnlyListIUserCondition;
            }
        }

        /// <summary>
        /// Segment has a public parameterless constructor, used as the ObjectCreator.
        /// Deserialization creates an empty Segment and then fills in the properties from the keys
        /// that are present.
        /// </summary>
        public JsonTypeInfo<Segment> Segment
        {
            get
            {
                if (_Segment == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(Segment)) : null;
                    if (converter != null)
                    {
                        _Segment = JsonMetadataServices.CreateValueInfo<Segment>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<Segment>
                        {
                            ObjectCreator = static () => new Segment(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SegmentPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _Segment = JsonMetadataServices.CreateObjectInfo<Segment>(Options, objectInfo);
                    }
                }
                return _Segment;
            }
        }

        /// <summary>
        /// Of the six entries, only Name under "n" and Conditions under "r" have accessors. The
        /// rest are interface implementations or fields that don't appear in the JSON.
        /// </summary>
        private static JsonPropertyInfo[] SegmentPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // As with UserConditionPropInit, this count must match the number of entries filled
            // below.
            var properties = new JsonPropertyInfo[6];
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = static obj => ((Segment)obj).Name,
                Setter = static (obj, value) => ((Segment)obj).Name = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = "n",
                PropertyTypeInfo = typedContext.String
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.ISegment.Name",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.String
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // Conditions under "r" is read as a UserCondition[]. This is the concrete type, so a
            // downloaded segment can be rebuilt, unlike with the interface list in entry 3.
            var info2 = new JsonPropertyInfoValues<UserCondition[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = static obj => ((Segment)obj).Conditions,
                Setter = static (obj, value) => ((Segment)obj).Conditions = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Conditions",
                JsonPropertyName = "r",
                PropertyTypeInfo = typedContext.UserConditionArray
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // ISegment.Conditions shares its element data with Conditions but is not public and
            // has no accessors. Writing a Segment therefore emits the condition list only once.
            var info3 = new JsonPropertyInfoValues<IReadOnlyList<IUserCondition>>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.ISegment.Conditions",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.IReadOnlyListIUserCondition
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            var info4 = new JsonPropertyInfoValues<UserCondition[]>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "conditions",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.UserConditionArray
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);

            var info5 = new JsonPropertyInfoValues<IReadOnlyList<IUserCondition>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Segment),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "conditionsReadOnly",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.IReadOnlyListIUserCondition
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);

            return properties;
        }
    }
}
