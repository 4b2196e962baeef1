/*
 * Supplies System.Text.Json source-generation metadata for the condition, segment and
 * setting-value types, so they are read and written without reflection. Each public property
 * builds its JsonTypeInfo once. It takes a converter for that type from Options when there is one,
 * and otherwise assembles object, array, enum or primitive info. Object infos name a static
 * PropInit method that lists the members with their getters, setters and short JSON keys. The
 * infos reach one another through the context, so building ConditionContainer pulls in
 * UserCondition, SegmentCondition, PrerequisiteFlagCondition and SettingValue.
 */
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
            // The cast assumes the context passed in is this SourceGenSerializationContext.
            // Through it the entries reach cached infos such as String and UserComparator, which
            // they use as PropertyTypeInfo.
            var typedContext = (SourceGenSerializationContext)context;
            // Every entry is created against these Options, the ones the owning type info was
            // built with, so naming and number settings agree across all members.
            var options = context.Options;

            // The array size must equal the number of entries filled below. If a member is added
            // without raising it, the next index is out of range; if a member is removed without
            // lowering it, a null slot is left.
            var properties = new JsonPropertyInfo[10];
            // ComparisonAttribute round-trips under "a". When the key is absent the setter is
            // never called, so the property keeps its default of null.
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
            // CreatePropertyInfo turns the plain values into a JsonPropertyInfo. The order of the
            // array is the order in which keys are written, so "a" comes first in a written
            // UserCondition.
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
            // The inert entry still takes a slot, which keeps the later indexes in step with the
            // order of the info variables.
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
            // If "c" is absent, Comparator stays at default(UserComparator), the enum value 0. A
            // missing comparator therefore reads the same as one written as 0.
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // StringValue under "s" is the first value that ComparisonValue looks at. A condition
            // read from {"s":"a","d":2} therefore reports "a" through the interface, even though
            // DoubleValue is 2.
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
            // A JSON null under "s" calls the setter with null, which leaves StringValue just as
            // if the key had been left out.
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
            // NumberHandling is null, so this entry follows the Options setting. With strict
            // number handling, "d":"1.5" fails with a JsonException and only "d":1.5 is read.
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
            // ComparisonValue reaches StringListValue only after StringValue and DoubleValue are
            // both null. For example {"l":["x"],"d":0} reports 0, not the list, because
            // DoubleValue 0 is not null.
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
            // With neither accessor, no value passes through the Object info for this slot in
            // either direction.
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
            // The comparator field has the UserComparator type but has no accessors, so it never
            // takes a value from "c". Only the public Comparator does.
            properties[7] = JsonMetadataServices.CreatePropertyInfo(options, info7);

            // The comparisonValue field is described with the Object info, like the explicit
            // ComparisonValue entry, and is just as inert.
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

            // The comparisonValueReadOnly field is the last member. It too has no accessors and no
            // JSON name.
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
            // After this line every slot from 0 to 9 is filled, so the array handed back has no
            // null entries.
            properties[9] = JsonMetadataServices.CreatePropertyInfo(options, info9);

            // The library keeps this array as UserCondition's member list. It writes an entry only
            // when a getter exists and fills one only when a setter exists.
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
                // The null check is the only thing that triggers a build. Once the field is set,
                // every later call returns the same info and does not look at Options again.
                if (_UserConditionArray == null)
                {
                    // A custom converter registered in Options for UserCondition[] replaces the
                    // generated array handling. GetRuntimeProvidedCustomConverter is only asked
                    // when at least one converter is registered.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(UserCondition[])) : null;
                    // A matching converter turns the whole array into a single value. Its format
                    // is then up to that converter, and the short keys of the element info play no
                    // part.
                    if (converter != null)
                    {
                        // CreateValueInfo hands reading and writing entirely to the converter, so
                        // UserConditionPropInit is not reached through this array info.
                        _UserConditionArray = JsonMetadataServices.CreateValueInfo<UserCondition[]>(Options, converter);
                    }
                    else
                    {
                        // The elements reuse the UserCondition type info, so each array item is
                        // read with the same short keys as a single condition.
                        var elementInfo = new JsonCollectionInfoValues<UserCondition[]> { ObjectCreator = null, KeyInfo = null, ElementInfo = UserCondition, NumberHandling = default, SerializeHandler = null };
                        // CreateArrayInfo reads the JSON array into a UserCondition[]. An empty
                        // JSON array gives a zero-length array, and a JSON null gives null.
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
                    // The lookup matches IUserCondition itself. A converter written for
                    // UserCondition does not apply to the interface type, so it is not found here.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(IUserCondition)) : null;
                    if (converter != null)
                    {
                        // With such a converter, IUserConditionPropInit is never run for this
                        // info, and the converter alone decides the JSON shape and whether reading
                        // can produce an object.
                        _IUserCondition = JsonMetadataServices.CreateValueInfo<IUserCondition>(Options, converter);
                    }
                    else
                    {
                        // PropertyMetadataInitializer points at IUserConditionPropInit, so the
                        // members come from the interface and not from UserConditionPropInit and
                        // its short keys.
                        var objectInfo = new JsonObjectInfoValues<IUserCondition>
                        {
                            ObjectCreator = null,
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = IUserConditionPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        // As a result, a UserCondition written through this info carries
                        // ComparisonAttribute, Comparator and ComparisonValue instead of "a", "c",
                        // "s", "d" and "l".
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

            // There is one slot for each of the three IUserCondition members. Unlike
            // UserConditionPropInit, this list has no inert entries.
            var properties = new JsonPropertyInfo[3];
            // IsVirtual is true and the getter casts to the interface, so each call lands on
            // whatever implementation the object has, including explicit ones such as
            // UserCondition's ComparisonValue.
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

            // The comparator is written through the same UserComparator info as the "c" key, so
            // both views render the enum the same way.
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
            // The getter calls IUserCondition.ComparisonValue, which on a UserCondition picks
            // StringValue, then DoubleValue, then StringListValue. With only StringListValue set
            // to ["x"], that list is the value passed on for writing.
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // With every Setter null, this member list can only write. Reading JSON into an
            // IUserCondition finds no member to fill.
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
                    // The lookup is for IReadOnlyList<IUserCondition> exactly, so a converter
                    // registered for UserCondition[] is not picked up here.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(IReadOnlyList<IUserCondition>)) : null;
                    if (converter != null)
                    {
                        _IReadOnlyListIUserCondition = JsonMetadataServices.CreateValueInfo<IReadOnlyList<IUserCondition>>(Options, converter);
                    }
                    else
                    {
                        // ObjectCreator is null because the list type is an interface. The element
                        // info is the read-only IUserCondition view, not UserCondition.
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
                        // With a Segment converter, SegmentPropInit never runs, and the "n" and
                        // "r" keys mean whatever that converter makes of them.
                        _Segment = JsonMetadataServices.CreateValueInfo<Segment>(Options, converter);
                    }
                    else
                    {
                        // The ObjectCreator runs before any key is read. A segment object with
                        // neither "n" nor "r" therefore still yields a Segment, with Name and
                        // Conditions both null.
                        var objectInfo = new JsonObjectInfoValues<Segment>
                        {
                            ObjectCreator = static () => new Segment(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SegmentPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        // SegmentPropInit supplies the members, and through them this info depends
                        // on the UserConditionArray and IReadOnlyListIUserCondition infos.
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
            // Name under "n" is the only string member with accessors. A JSON null under "n" sets
            // Name to null.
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

            // This entry has no accessors and no JSON name, so the public Name under "n" is the
            // only member that reads or writes the segment's name.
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
            // For example {"n":"Beta","r":[{"a":"Email","s":"x"}]} gives a Segment named Beta with
            // one UserCondition. That condition has ComparisonAttribute Email and StringValue x,
            // and its Comparator is left at 0.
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

            // Entries 4 and 5 describe the fields conditions and conditionsReadOnly (IsProperty is
            // false). They have no accessors, so their type infos are resolved but never carry
            // data.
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

        /// <summary>
        /// Each element is read through the Segment info, with its "n" and "r" keys.
        /// </summary>
        public JsonTypeInfo<Segment[]> SegmentArray
        {
            get
            {
                if (_SegmentArray == null)
                {
                    // A converter registered for Segment[] replaces this array info. A converter
                    // for Segment alone still applies to each element through the Segment info.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(Segment[])) : null;
                    if (converter != null)
                    {
                        // Under a Segment[] converter, the array and its elements are read and
                        // written by that converter, and the Segment info below is not consulted
                        // for them.
                        _SegmentArray = JsonMetadataServices.CreateValueInfo<Segment[]>(Options, converter);
                    }
                    else
                    {
                        var elementInfo = new JsonCollectionInfoValues<Segment[]> { ObjectCreator = null, KeyInfo = null, ElementInfo = Segment, NumberHandling = default, SerializeHandler = null };
                        // An empty JSON array gives a zero-length Segment[]. A JSON null in its
                        // place gives null, not an empty array.
                        _SegmentArray = JsonMetadataServices.CreateArrayInfo(Options, elementInfo);
                    }
                }
                return _SegmentArray;
            }
        }

        /// <summary>
        /// No ObjectCreator is given, because an interface can't be instantiated. This info can
        /// write an ISegment, but without a custom converter it can't create one from JSON.
        /// </summary>
        public JsonTypeInfo<ISegment> ISegment
        {
            get
            {
                if (_ISegment == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(ISegment)) : null;
                    if (converter != null)
                    {
                        // A converter for ISegment is what lets this info build objects from JSON,
                        // because the object path below has no creator.
                        _ISegment = JsonMetadataServices.CreateValueInfo<ISegment>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<ISegment>
                        {
                            ObjectCreator = null,
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = ISegmentPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _ISegment = JsonMetadataServices.CreateObjectInfo<ISegment>(Options, objectInfo);
                    }
                }
                return _ISegment;
            }
        }

        /// <summary>
        /// Both interface members are read-only and have no JsonPropertyName, so through this view
        /// they are written under their plain member names.
        /// </summary>
        private static JsonPropertyInfo[] ISegmentPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // There are two slots, one per ISegment member, in the order Name then Conditions,
            // which is also the order in which they are written.
            var properties = new JsonPropertyInfo[2];
            // The getter reads Name through the interface, so any ISegment implementation is
            // served, not only Segment.
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(ISegment),
                Converter = null,
                Getter = static obj => ((ISegment)obj).Name,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.String
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Conditions is written with the IReadOnlyListIUserCondition info. Each nested
            // condition therefore appears with ComparisonAttribute, Comparator and
            // ComparisonValue, not the short keys.
            var info1 = new JsonPropertyInfoValues<IReadOnlyList<IUserCondition>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = true,
                DeclaringType = typeof(ISegment),
                Converter = null,
                Getter = static obj => ((ISegment)obj).Conditions,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Conditions",
                JsonPropertyName = null,
                PropertyTypeInfo = typedContext.IReadOnlyListIUserCondition
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        /// <summary>
        /// Written as an IEnumerable whose elements go through the ISegment info.
        /// </summary>
        public JsonTypeInfo<IReadOnlyList<ISegment>> IReadOnlyListISegment
        {
            get
            {
                if (_IReadOnlyListISegment == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(IReadOnlyList<ISegment>)) : null;
                    if (converter != null)
                    {
                        // A converter registered for IReadOnlyList<ISegment> handles the whole
                        // list, and ISegment's info is then not used for its items.
                        _IReadOnlyListISegment = JsonMetadataServices.CreateValueInfo<IReadOnlyList<ISegment>>(Options, converter);
                    }
                    else
                    {
                        var elementInfo = new JsonCollectionInfoValues<IReadOnlyList<ISegment>> { ObjectCreator = null, KeyInfo = null, ElementInfo = ISegment, NumberHandling = default, SerializeHandler = null };
                        // Because ISegment has no ObjectCreator, reading items through this list
                        // needs a converter registered for ISegment.
                        _IReadOnlyListISegment = JsonMetadataServices.CreateIEnumerableInfo<IReadOnlyList<ISegment>, ISegment>(Options, elementInfo);
                    }
                }
                return _IReadOnlyListISegment;
            }
        }

        /// <summary>
        /// Without a converter in Options the enum is read and written as its number.
        /// </summary>
        public JsonTypeInfo<SettingType> SettingType
        {
            get
            {
                if (_SettingType == null)
                {
                    // A converter factory registered in Options, such as JsonStringEnumConverter,
                    // is matched here too, and that is how the enum can be read and written as
                    // text instead.
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(SettingType)) : null;
                    if (converter != null)
                    {
                        _SettingType = JsonMetadataServices.CreateValueInfo<SettingType>(Options, converter);
                    }
                    else
                    {
                        _SettingType = JsonMetadataServices.CreateValueInfo<SettingType>(Options, JsonMetadataServices.GetEnumConverter<SettingType>(Options));
                    }
                }
                return _SettingType;
            }
        }

        /// <summary>
        /// Uses the built-in int converter unless Options provide one.
        /// </summary>
        public JsonTypeInfo<int> Int32
        {
            get
            {
                if (_Int32 == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(int)) : null;
                    if (converter != null)
                    {
                        // An int converter in Options also changes how SegmentIndex is read and,
                        // through NullableInt32, how IntValue is read, because both rely on this
                        // info.
                        _Int32 = JsonMetadataServices.CreateValueInfo<int>(Options, converter);
                    }
                    else
                    {
                        // The built-in Int32 converter rejects 1.5 or 3000000000 with a
                        // JsonException, the exception that Program catches to exit with code 1.
                        _Int32 = JsonMetadataServices.CreateValueInfo<int>(Options, JsonMetadataServices.Int32Converter);
                    }
                }
                return _Int32;
            }
        }

        /// <summary>
        /// Without a converter in Options the enum is read and written as its number.
        /// </summary>
        public JsonTypeInfo<SegmentComparator> SegmentComparator
        {
            get
            {
                if (_SegmentComparator == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(SegmentComparator)) : null;
                    if (converter != null)
                    {
                        // A converter for SegmentComparator also governs the "c" key of every
                        // SegmentCondition, since that member uses this info.
                        _SegmentComparator = JsonMetadataServices.CreateValueInfo<SegmentComparator>(Options, converter);
                    }
                    else
                    {
                        // SegmentCondition's "c" key uses this info, so an absent "c" leaves the
                        // comparator at its 0 value.
                        _SegmentComparator = JsonMetadataServices.CreateValueInfo<SegmentComparator>(Options, JsonMetadataServices.GetEnumConverter<SegmentComparator>(Options));
                    }
                }
                return _SegmentComparator;
            }
        }

        /// <summary>
        /// SegmentCondition is created through its parameterless constructor and filled from the
        /// "s" and "c" keys.
        /// </summary>
        public JsonTypeInfo<SegmentCondition> SegmentCondition
        {
            get
            {
                if (_SegmentCondition == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(SegmentCondition)) : null;
                    if (converter != null)
                    {
                        // A SegmentCondition converter also governs the "s" member of
                        // ConditionContainer, which reads through this info.
                        _SegmentCondition = JsonMetadataServices.CreateValueInfo<SegmentCondition>(Options, converter);
                    }
                    else
                    {
                        // Reading {"c":1} alone gives a SegmentCondition whose SegmentIndex stays
                        // 0, since only keys that are present reach a setter.
                        var objectInfo = new JsonObjectInfoValues<SegmentCondition>
                        {
                            ObjectCreator = static () => new SegmentCondition(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SegmentConditionPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _SegmentCondition = JsonMetadataServices.CreateObjectInfo<SegmentCondition>(Options, objectInfo);
                    }
                }
                return _SegmentCondition;
            }
        }

        /// <summary>
        /// SegmentIndex under "s" is the index of the segment in the config's "s" array.
        /// </summary>
        private static JsonPropertyInfo[] SegmentConditionPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // There are two slots, both with accessors, so every member of SegmentCondition
            // round-trips.
            var properties = new JsonPropertyInfo[2];
            // SegmentIndex uses the Int32 info, so any value in int range is read as it stands,
            // including -1. The index is not compared with the length of any segment array while
            // reading.
            var info0 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SegmentCondition),
                Converter = null,
                Getter = static obj => ((SegmentCondition)obj).SegmentIndex,
                Setter = static (obj, value) => ((SegmentCondition)obj).SegmentIndex = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SegmentIndex",
                JsonPropertyName = "s",
                PropertyTypeInfo = typedContext.Int32
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Keys are scoped per object. Inside this object "s" is the index, while in a
            // ConditionContainer "s" holds the whole segment condition.
            var info1 = new JsonPropertyInfoValues<SegmentComparator>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SegmentCondition),
                Converter = null,
                Getter = static obj => ((SegmentCondition)obj).Comparator,
                Setter = static (obj, value) => ((SegmentCondition)obj).Comparator = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Comparator",
                JsonPropertyName = "c",
                PropertyTypeInfo = typedContext.SegmentComparator
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        /// <summary>
        /// Without a converter in Options the enum is read and written as its number.
        /// </summary>
        public JsonTypeInfo<PrerequisiteFlagComparator> PrerequisiteFlagComparator
        {
            get
            {
                if (_PrerequisiteFlagComparator == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(PrerequisiteFlagComparator)) : null;
                    if (converter != null)
                    {
                        // A converter for PrerequisiteFlagComparator also governs the "c" key of
                        // every PrerequisiteFlagCondition.
                        _PrerequisiteFlagComparator = JsonMetadataServices.CreateValueInfo<PrerequisiteFlagComparator>(Options, converter);
                    }
                    else
                    {
                        // PrerequisiteFlagCondition's "c" uses this info. The same letter in
                        // UserCondition and SegmentCondition goes to their own comparator enums.
                        _PrerequisiteFlagComparator = JsonMetadataServices.CreateValueInfo<PrerequisiteFlagComparator>(Options, JsonMetadataServices.GetEnumConverter<PrerequisiteFlagComparator>(Options));
                    }
                }
                return _PrerequisiteFlagComparator;
            }
        }

        /// <summary>
        /// Uses the built-in bool converter unless Options provide one.
        /// </summary>
        public JsonTypeInfo<bool> Boolean
        {
            get
            {
                if (_Boolean == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(bool)) : null;
                    if (converter != null)
                    {
                        // A bool converter found here also reaches BoolValue, because
                        // NullableBoolean wraps this info.
                        _Boolean = JsonMetadataServices.CreateValueInfo<bool>(Options, converter);
                    }
                    else
                    {
                        // The built-in Boolean converter accepts only the JSON literals true and
                        // false. A quoted "true" or the number 1 fails with a JsonException.
                        _Boolean = JsonMetadataServices.CreateValueInfo<bool>(Options, JsonMetadataServices.BooleanConverter);
                    }
                }
                return _Boolean;
            }
        }

        /// <summary>
        /// Wraps the Boolean info, so a JSON null or a missing key leaves the value null.
        /// </summary>
        public JsonTypeInfo<bool?> NullableBoolean
        {
            get
            {
                if (_NullableBoolean == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(bool?)) : null;
                    if (converter != null)
                    {
                        // A converter registered for bool? itself takes priority over the wrapping
                        // below.
                        _NullableBoolean = JsonMetadataServices.CreateValueInfo<bool?>(Options, converter);
                    }
                    else
                    {
                        // Reading the Boolean property here builds that info first if needed. A
                        // bool converter found in Options there is also what reads non-null bool?
                        // values.
                        _NullableBoolean = JsonMetadataServices.CreateValueInfo<bool?>(Options, JsonMetadataServices.GetNullableConverter<bool>(Boolean));
                    }
                }
                return _NullableBoolean;
            }
        }

        /// <summary>
        /// Wraps the Int32 info, so a JSON null or a missing key leaves the value null.
        /// </summary>
        public JsonTypeInfo<int?> NullableInt32
        {
            get
            {
                if (_NullableInt32 == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(int?)) : null;
                    if (converter != null)
                    {
                        // A converter registered for int? itself takes priority over the wrapping
                        // below.
                        _NullableInt32 = JsonMetadataServices.CreateValueInfo<int?>(Options, converter);
                    }
                    else
                    {
                        // This is the same arrangement on top of Int32: a JSON null gives null,
                        // and any number goes through the Int32 converter with its range check.
                        _NullableInt32 = JsonMetadataServices.CreateValueInfo<int?>(Options, JsonMetadataServices.GetNullableConverter<int>(Int32));
                    }
                }
                return _NullableInt32;
            }
        }

        /// <summary>
        /// SettingValue is created through its parameterless constructor; only the key of the kind
        /// that the setting holds is present.
        /// </summary>
        public JsonTypeInfo<SettingValue> SettingValue
        {
            get
            {
                if (_SettingValue == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(SettingValue)) : null;
                    if (converter != null)
                    {
                        // A SettingValue converter also changes how "v" is read in
                        // PrerequisiteFlagCondition, since that member uses this info.
                        _SettingValue = JsonMetadataServices.CreateValueInfo<SettingValue>(Options, converter);
                    }
                    else
                    {
                        // The ObjectCreator runs only when the JSON holds an object. A JSON null
                        // where a SettingValue is expected gives a null reference, not an empty
                        // SettingValue.
                        var objectInfo = new JsonObjectInfoValues<SettingValue>
                        {
                            ObjectCreator = static () => new SettingValue(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = SettingValuePropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _SettingValue = JsonMetadataServices.CreateObjectInfo<SettingValue>(Options, objectInfo);
                    }
                }
                return _SettingValue;
            }
        }

        /// <summary>
        /// Each kind of value has its own key: "b", "s", "i" or "d". The members are nullable, so
        /// the keys that are absent stay null.
        /// </summary>
        private static JsonPropertyInfo[] SettingValuePropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // There are four slots, one per kind of value, in the order b, s, i, d, which is also
            // the write order. Null members are still written as JSON null unless Options ignore
            // nulls.
            var properties = new JsonPropertyInfo[4];
            // Reading {"i":5} calls only the IntValue setter, which gives IntValue 5 and leaves
            // BoolValue, StringValue and DoubleValue null.
            var info0 = new JsonPropertyInfoValues<bool?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SettingValue),
                Converter = null,
                Getter = static obj => ((SettingValue)obj).BoolValue,
                Setter = static (obj, value) => ((SettingValue)obj).BoolValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "BoolValue",
                JsonPropertyName = "b",
                PropertyTypeInfo = typedContext.NullableBoolean
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SettingValue),
                Converter = null,
                Getter = static obj => ((SettingValue)obj).StringValue,
                Setter = static (obj, value) => ((SettingValue)obj).StringValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "StringValue",
                JsonPropertyName = "s",
                PropertyTypeInfo = typedContext.String
            };
            // This StringValue is separate from UserCondition's StringValue. Both use "s", but
            // inside different objects.
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // No member here stops two keys from being present at once: {"b":true,"i":1} sets both
            // BoolValue and IntValue.
            var info2 = new JsonPropertyInfoValues<int?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SettingValue),
                Converter = null,
                Getter = static obj => ((SettingValue)obj).IntValue,
                Setter = static (obj, value) => ((SettingValue)obj).IntValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IntValue",
                JsonPropertyName = "i",
                PropertyTypeInfo = typedContext.NullableInt32
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // DoubleValue shares the NullableDouble info with UserCondition's "d", so both read
            // numbers under the same rules.
            var info3 = new JsonPropertyInfoValues<double?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SettingValue),
                Converter = null,
                Getter = static obj => ((SettingValue)obj).DoubleValue,
                Setter = static (obj, value) => ((SettingValue)obj).DoubleValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DoubleValue",
                JsonPropertyName = "d",
                PropertyTypeInfo = typedContext.NullableDouble
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            return properties;
        }

        /// <summary>
        /// PrerequisiteFlagCondition is created through its parameterless constructor and filled
        /// from the "f", "c" and "v" keys.
        /// </summary>
        public JsonTypeInfo<PrerequisiteFlagCondition> PrerequisiteFlagCondition
        {
            get
            {
                if (_PrerequisiteFlagCondition == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(PrerequisiteFlagCondition)) : null;
                    if (converter != null)
                    {
                        // A PrerequisiteFlagCondition converter also governs the "p" member of
                        // ConditionContainer.
                        _PrerequisiteFlagCondition = JsonMetadataServices.CreateValueInfo<PrerequisiteFlagCondition>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<PrerequisiteFlagCondition>
                        {
                            ObjectCreator = static () => new PrerequisiteFlagCondition(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = PrerequisiteFlagConditionPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _PrerequisiteFlagCondition = JsonMetadataServices.CreateObjectInfo<PrerequisiteFlagCondition>(Options, objectInfo);
                    }
                }
                return _PrerequisiteFlagCondition;
            }
        }

        /// <summary>
        /// The value under "v" is read through the SettingValue info, with the same keys as a
        /// setting's value.
        /// </summary>
        private static JsonPropertyInfo[] PrerequisiteFlagConditionPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            var properties = new JsonPropertyInfo[3];
            // PrerequisiteFlagKey under "f" is kept as the raw string. It is not matched against
            // the config's settings while reading.
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PrerequisiteFlagCondition),
                Converter = null,
                Getter = static obj => ((PrerequisiteFlagCondition)obj).PrerequisiteFlagKey,
                Setter = static (obj, value) => ((PrerequisiteFlagCondition)obj).PrerequisiteFlagKey = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PrerequisiteFlagKey",
                JsonPropertyName = "f",
                PropertyTypeInfo = typedContext.String
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<PrerequisiteFlagComparator>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PrerequisiteFlagCondition),
                Converter = null,
                Getter = static obj => ((PrerequisiteFlagCondition)obj).Comparator,
                Setter = static (obj, value) => ((PrerequisiteFlagCondition)obj).Comparator = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Comparator",
                JsonPropertyName = "c",
                PropertyTypeInfo = typedContext.PrerequisiteFlagComparator
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // A missing "v" leaves ComparisonValue null, since the SettingValue info creates an
            // object only when "v" holds one. For example {"v":{"s":"on"}} gives a SettingValue
            // with only StringValue set.
            var info2 = new JsonPropertyInfoValues<SettingValue>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(PrerequisiteFlagCondition),
                Converter = null,
                Getter = static obj => ((PrerequisiteFlagCondition)obj).ComparisonValue,
                Setter = static (obj, value) => ((PrerequisiteFlagCondition)obj).ComparisonValue = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ComparisonValue",
                JsonPropertyName = "v",
                PropertyTypeInfo = typedContext.SettingValue
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            return properties;
        }

        /// <summary>
        /// ConditionContainer is created through its parameterless constructor; one of its three
        /// keys is present.
        /// </summary>
        public JsonTypeInfo<ConditionContainer> ConditionContainer
        {
            get
            {
                if (_ConditionContainer == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(ConditionContainer)) : null;
                    if (converter != null)
                    {
                        // A ConditionContainer converter replaces the "u", "s" and "p" layout, and
                        // ConditionContainerArray then uses it for every element.
                        _ConditionContainer = JsonMetadataServices.CreateValueInfo<ConditionContainer>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<ConditionContainer>
                        {
                            ObjectCreator = static () => new ConditionContainer(),
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = ConditionContainerPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _ConditionContainer = JsonMetadataServices.CreateObjectInfo<ConditionContainer>(Options, objectInfo);
                    }
                }
                return _ConditionContainer;
            }
        }

        /// <summary>
        /// A condition is a user condition under "u", a segment condition under "s" or a
        /// prerequisite flag condition under "p".
        /// </summary>
        private static JsonPropertyInfo[] ConditionContainerPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            var options = context.Options;

            // There are three slots, one per kind of condition. The container itself holds no
            // other data.
            var properties = new JsonPropertyInfo[3];
            // UserCondition is read through the UserCondition info, so the object under "u" uses
            // the short keys a, c, s, d and l.
            var info0 = new JsonPropertyInfoValues<UserCondition>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(ConditionContainer),
                Converter = null,
                Getter = static obj => ((ConditionContainer)obj).UserCondition,
                Setter = static (obj, value) => ((ConditionContainer)obj).UserCondition = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "UserCondition",
                JsonPropertyName = "u",
                PropertyTypeInfo = typedContext.UserCondition
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // For example {"s":{"s":1,"c":0}} gives a container whose SegmentCondition has
            // SegmentIndex 1 and whose other two members stay null.
            var info1 = new JsonPropertyInfoValues<SegmentCondition>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(ConditionContainer),
                Converter = null,
                Getter = static obj => ((ConditionContainer)obj).SegmentCondition,
                Setter = static (obj, value) => ((ConditionContainer)obj).SegmentCondition = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SegmentCondition",
                JsonPropertyName = "s",
                PropertyTypeInfo = typedContext.SegmentCondition
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            var info2 = new JsonPropertyInfoValues<PrerequisiteFlagCondition>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(ConditionContainer),
                Converter = null,
                Getter = static obj => ((ConditionContainer)obj).PrerequisiteFlagCondition,
                Setter = static (obj, value) => ((ConditionContainer)obj).PrerequisiteFlagCondition = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PrerequisiteFlagCondition",
                JsonPropertyName = "p",
                PropertyTypeInfo = typedContext.PrerequisiteFlagCondition
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            // The one-of rule is not enforced while reading: {"u":{},"p":{}} fills two members,
            // and {} leaves all three null.
            return properties;
        }

        /// <summary>
        /// Each element is read through the ConditionContainer info.
        /// </summary>
        public JsonTypeInfo<ConditionContainer[]> ConditionContainerArray
        {
            get
            {
                if (_ConditionContainerArray == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(ConditionContainer[])) : null;
                    if (converter != null)
                    {
                        // With a converter for ConditionContainer[], the element info below is
                        // bypassed for the whole array.
                        _ConditionContainerArray = JsonMetadataServices.CreateValueInfo<ConditionContainer[]>(Options, converter);
                    }
                    else
                    {
                        // Each element builds a fresh ConditionContainer through its
                        // ObjectCreator, so the items in the array never share instances.
                        var elementInfo = new JsonCollectionInfoValues<ConditionContainer[]> { ObjectCreator = null, KeyInfo = null, ElementInfo = ConditionContainer, NumberHandling = default, SerializeHandler = null };
                        _ConditionContainerArray = JsonMetadataServices.CreateArrayInfo(Options, elementInfo);
                    }
                }
                return _ConditionContainerArray;
            }
        }

        /// <summary>
        /// No ObjectCreator is given, because an interface can't be instantiated. ICondition has
        /// no members, so a condition is written through this info as an empty object.
        /// </summary>
        public JsonTypeInfo<ICondition> ICondition
        {
            get
            {
                if (_ICondition == null)
                {
                    var converter = Options.Converters.Count > 0 ? GetRuntimeProvidedCustomConverter(typeof(ICondition)) : null;
                    if (converter != null)
                    {
                        _ICondition = JsonMetadataServices.CreateValueInfo<ICondition>(Options, converter);
                    }
                    else
                    {
                        var objectInfo = new JsonObjectInfoValues<ICondition>
                        {
                            ObjectCreator = null,
                            ConstructorParameterMetadataInitializer = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = IConditionPropInit,
                            NumberHandling = default,
                            SerializeHandler = null
                        };

                        _ICondition = JsonMetadataServices.CreateObjectInfo<ICondition>(Options, objectInfo);
                    }
                }
                return _ICondition;
            }
        }

        /// <summary>
        /// ICondition declares no members, so there is nothing to describe.
        /// </summary>
        private static JsonPropertyInfo[] IConditionPropInit(JsonSerializerContext context)
        {
            // An empty array, not null, gives the ICondition info a valid but empty member list.
            return new JsonPropertyInfo[0];
        }
    }
}
