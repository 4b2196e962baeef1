/*
 * Supplies JSON serialization metadata for the client's configuration types: Config (short member
 * names), SimplifiedConfig (a free-form "flags" map), and the JsonElement and JsonNode dictionary
 * shapes they need. Each public metadata property builds its JsonTypeInfo on first access, caches
 * it in a field, and returns the cached value on later calls. Before building default metadata,
 * each property checks the context's Options for a caller-supplied converter, and that converter
 * wins when found. Property initializers read other metadata properties, such as String,
 * SegmentArray and JsonElement, so asking for one type can build the types it depends on.
 * GetTypeInfo maps a fixed set of runtime types onto these accessors.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using JalnoLin.Client.Override.LocalFileDataSource;

namespace JalnoLin.Client.Utils
{
    internal partial class SourceGenSerializationContext : JsonSerializerContext
    {
        /// <summary>
        /// Metadata for Config, cached in _Config. The first read decides between a caller-supplied
        /// converter and object metadata, and that choice then holds for this context instance.
        /// </summary>
        public JsonTypeInfo<Config> Config
        {
            get
            {
                // Null means not built yet. Every later call skips the whole block and returns the
                // same instance.
                if (_Config == null)
                {
                    // The Count test avoids scanning the converter list when Options has none. If
                    // any registered converter accepts Config, its value metadata replaces the
                    // object description and ConfigPropInit is never run.
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(Config)) is { } customConverter)
                    {
                        _Config = JsonMetadataServices.CreateValueInfo<Config>(Options, customConverter);
                        return _Config;
                    }
                    // Config is created through its parameterless constructor and then filled
                    // member by member using the list from ConfigPropInit. NumberHandling is
                    // default and no serialize handler is given.
                    JsonObjectInfoValues<Config> objectInfo = new JsonObjectInfoValues<Config>
                    {
                        ObjectCreator = () => new Config(),
                        ObjectWithParameterizedConstructorCreator = null,
                        PropertyMetadataInitializer = ConfigPropInit,
                        ConstructorParameterMetadataInitializer = null,
                        NumberHandling = default,
                        SerializeHandler = null,
                    };
                    _Config = JsonMetadataServices.CreateObjectInfo<Config>(Options, objectInfo);
                }

                return _Config;
            }
        }

        /// <summary>
        /// Builds the ten member entries for Config. Only entries 0, 2 and 4 have a getter and
        /// setter, so only Preferences, Segments and Settings can carry values to or from JSON.
        /// Entries 1, 3 and 5 describe explicit IConfig implementations, and entries 6 to 9
        /// describe private fields. All seven are non-public with null accessors. Reading
        /// typedContext.Preferences, SegmentArray, DictionaryStringSetting and the interface-typed
        /// accessors builds and caches those types as a side effect.
        /// </summary>
        private static JsonPropertyInfo[] ConfigPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            // The length must equal the number of slots filled below. Adding a member means
            // growing this array and appending an index, or a slot stays null.
            JsonPropertyInfo[] properties = new JsonPropertyInfo[10];

            // JsonPropertyName shortens the key. For example, a Config whose Preferences is set
            // writes {"p":{...}}, and reading "p" calls the setter with the parsed Preferences.
            var info0 = new JsonPropertyInfoValues<Preferences>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.Preferences,
                Converter = null,
                Getter = static obj => ((Config)obj).Preferences,
                Setter = static (obj, value) => ((Config)obj).Preferences = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Preferences",
                JsonPropertyName = "p"
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<Preferences>(options, info0);
            // This entry represents the explicit IConfig.Salt implementation. It is marked
            // non-public and has no getter or setter, so no Salt value is read from or written to
            // JSON through it.
            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.String,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.IConfig.Salt",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);
            // Segments uses key "s". The element type comes from SegmentArray, so an input like
            // "s":[...] becomes a new Segment[] assigned through the setter.
            var info2 = new JsonPropertyInfoValues<Segment[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.SegmentArray,
                Converter = null,
                Getter = static obj => ((Config)obj).Segments,
                Setter = static (obj, value) => ((Config)obj).Segments = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Segments",
                JsonPropertyName = "s"
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<Segment[]>(options, info2);
            // This is the interface view of the segments, typed IReadOnlyList<ISegment>. It has no
            // accessors, so the concrete Segment[] entry above is the only one that transfers
            // segment data.
            var info3 = new JsonPropertyInfoValues<IReadOnlyList<ISegment>>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.IReadOnlyListISegment,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.IConfig.Segments",
                JsonPropertyName = null
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyList<ISegment>>(options, info3);
            // Settings uses key "f" and is read into a Dictionary<string, Setting> through
            // DictionaryStringSetting. For example, "f":{"a":{...}} yields one entry keyed "a".
            var info4 = new JsonPropertyInfoValues<Dictionary<string, Setting>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.DictionaryStringSetting,
                Converter = null,
                Getter = static obj => ((Config)obj).Settings,
                Setter = static (obj, value) => ((Config)obj).Settings = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Settings",
                JsonPropertyName = "f"
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, Setting>>(options, info4);
            // This is the interface view of Settings, typed IReadOnlyDictionary<string, ISetting>,
            // with no accessors, like the other IConfig entries.
            var info5 = new JsonPropertyInfoValues<IReadOnlyDictionary<string, ISetting>>
            {
                IsProperty = true,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.IReadOnlyDictionaryStringISetting,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "JalnoLin.Client.IConfig.Settings",
                JsonPropertyName = null
            };

            properties[5] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyDictionary<string, ISetting>>(options, info5);
            // Entries 6 to 9 set IsProperty to false, so they describe fields named segments,
            // segmentsReadOnly, settings and settingsReadOnly. s_defaultOptions has IncludeFields
            // false, and these entries have no accessors, so they take no part in the JSON.
            var info6 = new JsonPropertyInfoValues<Segment[]>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.SegmentArray,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "segments",
                JsonPropertyName = null
            };

            properties[6] = JsonMetadataServices.CreatePropertyInfo<Segment[]>(options, info6);
            var info7 = new JsonPropertyInfoValues<IReadOnlyList<ISegment>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.IReadOnlyListISegment,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "segmentsReadOnly",
                JsonPropertyName = null
            };

            properties[7] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyList<ISegment>>(options, info7);
            var info8 = new JsonPropertyInfoValues<Dictionary<string, Setting>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.DictionaryStringSetting,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "settings",
                JsonPropertyName = null
            };

            properties[8] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, Setting>>(options, info8);
            var info9 = new JsonPropertyInfoValues<IReadOnlyDictionary<string, ISetting>>
            {
                IsProperty = false,
                IsPublic = false,
                IsVirtual = false,
                DeclaringType = typeof(Config),
                PropertyTypeInfo = typedContext.IReadOnlyDictionaryStringISetting,
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "settingsReadOnly",
                JsonPropertyName = null
            };

            properties[9] = JsonMetadataServices.CreatePropertyInfo<IReadOnlyDictionary<string, ISetting>>(options, info9);
            // The array order sets the order in which the members are listed for Config. Of the
            // three entries with accessors, "p" comes first, then "s", then "f".
            return properties;
        }

        /// <summary>
        /// Metadata for a bare JsonElement, cached in _JsonElement. A matching converter in Options
        /// takes precedence; otherwise the library's own JsonElement converter is used, which keeps
        /// arbitrary JSON values as elements.
        /// </summary>
        public JsonTypeInfo<JsonElement> JsonElement
        {
            get
            {
                if (_JsonElement == null)
                {
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(JsonElement)) is { } customConverter)
                    {
                        _JsonElement = JsonMetadataServices.CreateValueInfo<JsonElement>(Options, customConverter);
                        return _JsonElement;
                    }
                    
                    _JsonElement = JsonMetadataServices.CreateValueInfo<JsonElement>(Options, JsonMetadataServices.JsonElementConverter);
                }

                return _JsonElement;
            }
        }

        /// <summary>
        /// Metadata for a string-keyed map of JsonElement values, used by SimplifiedConfig.Entries.
        /// It follows the same pattern: look in the cache, then a caller-supplied converter, then
        /// default dictionary metadata.
        /// </summary>
        public JsonTypeInfo<Dictionary<string, JsonElement>> DictionaryStringJsonElement
        {
            get
            {
                if (_DictionaryStringJsonElement == null)
                {
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(Dictionary<string, JsonElement>)) is { } customConverter)
                    {
                        _DictionaryStringJsonElement = JsonMetadataServices.CreateValueInfo<Dictionary<string, JsonElement>>(Options, customConverter);
                        return _DictionaryStringJsonElement;
                    }
                    // Keys use the String metadata and values use JsonElement. Reading these two
                    // properties builds and caches them if needed. For example, {"x":1,"y":[true]}
                    // gives two entries whose values stay as raw JSON elements.
                    JsonCollectionInfoValues<Dictionary<string, JsonElement>> collectionInfo = new JsonCollectionInfoValues<Dictionary<string, JsonElement>>
                    {
                        ObjectCreator = static () => new Dictionary<string, JsonElement>(),
                        KeyInfo = this.String,
                        ElementInfo = this.JsonElement,
                        NumberHandling = default,
                        SerializeHandler = null
                    };

                    _DictionaryStringJsonElement = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, JsonElement>, string, JsonElement>(Options, collectionInfo);
                }

                return _DictionaryStringJsonElement;
            }
        }

        /// <summary>
        /// Metadata for SimplifiedConfig, built like Config's. The type is created through its
        /// parameterless constructor, and its single member comes from SimplifiedConfigPropInit
        /// unless a caller-supplied converter claims the type.
        /// </summary>
        public JsonTypeInfo<SimplifiedConfig> SimplifiedConfig
        {
            get
            {
                if (_SimplifiedConfig == null)
                {
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(SimplifiedConfig)) is { } customConverter)
                    {
                        _SimplifiedConfig = JsonMetadataServices.CreateValueInfo<SimplifiedConfig>(Options, customConverter);
                        return _SimplifiedConfig;
                    }
                    JsonObjectInfoValues<SimplifiedConfig> objectInfo = new JsonObjectInfoValues<SimplifiedConfig>
                    {
                        ObjectCreator = () => new SimplifiedConfig(),
                        ObjectWithParameterizedConstructorCreator = null,
                        PropertyMetadataInitializer = SimplifiedConfigPropInit,
                        ConstructorParameterMetadataInitializer = null,
                        NumberHandling = default,
                        SerializeHandler = null,
                    };
                    _SimplifiedConfig = JsonMetadataServices.CreateObjectInfo<SimplifiedConfig>(Options, objectInfo);
                }

                return _SimplifiedConfig;
            }
        }

        /// <summary>
        /// Returns exactly one entry, so the array length of 1 must change along with the member
        /// list.
        /// </summary>
        private static JsonPropertyInfo[] SimplifiedConfigPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;

            JsonPropertyInfo[] properties = new JsonPropertyInfo[1];

            // The Entries property is exposed under the key "flags". For example,
            // {"flags":{"dark":true,"size":3}} reads into Entries with the keys "dark" and "size",
            // each holding its value as a JsonElement.
            var info0 = new JsonPropertyInfoValues<Dictionary<string, JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SimplifiedConfig),
                PropertyTypeInfo = typedContext.DictionaryStringJsonElement,
                Converter = null,
                Getter = static obj => ((SimplifiedConfig)obj).Entries,
                Setter = static (obj, value) => ((SimplifiedConfig)obj).Entries = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Entries",
                JsonPropertyName = "flags"
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, JsonElement>>(options, info0);
            return properties;
        }

        /// <summary>
        /// Metadata for JsonNode, cached in _JsonNode. Without a matching converter in Options, the
        /// library's own JsonNode converter is used.
        /// </summary>
        public JsonTypeInfo<System.Text.Json.Nodes.JsonNode> JsonNode
        {
            get
            {
                if (_JsonNode == null)
                {
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(System.Text.Json.Nodes.JsonNode)) is { } customConverter)
                    {
                        _JsonNode = JsonMetadataServices.CreateValueInfo<System.Text.Json.Nodes.JsonNode>(Options, customConverter);
                        return _JsonNode;
                    }
                    
                    _JsonNode = JsonMetadataServices.CreateValueInfo<System.Text.Json.Nodes.JsonNode>(Options, JsonMetadataServices.JsonNodeConverter);
                }

                return _JsonNode;
            }
        }

        /// <summary>
        /// Same scheme for a string-keyed map of JsonNode values. Its value metadata comes from the
        /// JsonNode property above, and it is one of the types GetTypeInfo hands out directly.
        /// </summary>
        public JsonTypeInfo<Dictionary<string, System.Text.Json.Nodes.JsonNode>> DictionaryStringJsonNode
        {
            get
            {
                if (_DictionaryStringJsonNode == null)
                {
                    if (this.Options.Converters.Count > 0 && GetRuntimeProvidedCustomConverter(typeof(Dictionary<string, System.Text.Json.Nodes.JsonNode>)) is { } customConverter)
                    {
                        _DictionaryStringJsonNode = JsonMetadataServices.CreateValueInfo<Dictionary<string, System.Text.Json.Nodes.JsonNode>>(Options, customConverter);
                        return _DictionaryStringJsonNode;
                    }
                    // Keys use String and values use JsonNode. An empty map is created first and
                    // then filled entry by entry while reading.
                    JsonCollectionInfoValues<Dictionary<string, System.Text.Json.Nodes.JsonNode>> collectionInfo = new JsonCollectionInfoValues<Dictionary<string, System.Text.Json.Nodes.JsonNode>>
                    {
                        ObjectCreator = static () => new Dictionary<string, System.Text.Json.Nodes.JsonNode>(),
                        KeyInfo = this.String,
                        ElementInfo = this.JsonNode,
                        NumberHandling = default,
                        SerializeHandler = null
                    };

                    _DictionaryStringJsonNode = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, System.Text.Json.Nodes.JsonNode>, string, System.Text.Json.Nodes.JsonNode>(Options, collectionInfo);
                }

                return _DictionaryStringJsonNode;
            }
        }

        /// <summary>
        /// The shared instance is created on first access. It gets its own copy of
        /// s_defaultOptions, made with the JsonSerializerOptions copy constructor, so converters
        /// added to Default.Options do not change the static template.
        /// </summary>
        public static SourceGenSerializationContext Default => s_defaultContext ??= new SourceGenSerializationContext(new JsonSerializerOptions(s_defaultOptions));

        /// <summary>
        /// This reports the static default settings as the options the metadata was described for.
        /// </summary>
        protected override JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Passing null hands the choice of options to the JsonSerializerContext base constructor.
        /// </summary>
        public SourceGenSerializationContext() : base(null)
        {
        }

        /// <summary>
        /// This context uses the given options, so any converters already registered in them are
        /// picked up by the metadata accessors above.
        /// </summary>
        public SourceGenSerializationContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Scans Options.Converters in list order and returns the first converter that accepts the
        /// type, or null if none does. A factory is expanded into a concrete converter for the
        /// type. For example, with the list [A, F], where A rejects the type and F is a factory
        /// that accepts it, the result is F.CreateConverter(type, Options).
        /// </summary>
        private JsonConverter GetRuntimeProvidedCustomConverter(Type type)
        {
            IList<JsonConverter> converters = Options.Converters;
            for (int i = 0; i < converters.Count; i++)
            {
                JsonConverter converter = converters[i];
                if (converter.CanConvert(type))
                {
                    if (converter is JsonConverterFactory factory)
                    {
                        converter = factory.CreateConverter(type, Options);
                        // The accessors pass this result straight to CreateValueInfo, which needs
                        // a concrete converter. A factory returning null or another factory is
                        // therefore rejected at once with InvalidOperationException.
                        if (converter is null || converter is JsonConverterFactory)
                        {
                            throw new InvalidOperationException($"The converter '{factory.GetType()}' cannot return null or a JsonConverterFactory instance.");
                        }
                    }

                    return converter;
                }
            }

            return null;
        }

        /// <summary>
        /// Non-generic lookup used by the serializer. It covers only eight types: Config,
        /// SimplifiedConfig, string[], Dictionary&lt;string, JsonNode&gt;, string, double, bool and
        /// int. Each one goes to its cached accessor, so the lazy build and the converter check
        /// happen on first request.
        /// </summary>
        public override JsonTypeInfo GetTypeInfo(Type type)
        {
            if (type == typeof(Config))
            {
                return Config;
            }

            if (type == typeof(SimplifiedConfig))
            {
                return SimplifiedConfig;
            }

            if (type == typeof(string[]))
            {
                return StringArray;
            }

            if (type == typeof(Dictionary<string, System.Text.Json.Nodes.JsonNode>))
            {
                return DictionaryStringJsonNode;
            }

            if (type == typeof(string))
            {
                return String;
            }

            if (type == typeof(double))
            {
                return Double;
            }

            if (type == typeof(bool))
            {
                return Boolean;
            }

            if (type == typeof(int))
            {
                return Int32;
            }

            // Any other type, including JsonElement, JsonNode and Dictionary<string, JsonElement>,
            // gets null here. Those types are only reached through the typed accessors, for
            // example as the value metadata of a dictionary.
            return null;
        }

        /// <summary>
        /// A single static template, created once with the type. It writes compact output, does not
        /// ignore read-only members, and leaves fields out, which is why the field entries in
        /// ConfigPropInit carry no data.
        /// </summary>
        private static JsonSerializerOptions s_defaultOptions { get; } = new()
        {
            DefaultIgnoreCondition = default,
            IgnoreReadOnlyFields = false,
            IgnoreReadOnlyProperties = false,
            IncludeFields = false,
            WriteIndented = false,
        };
    }
}
