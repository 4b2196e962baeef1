#pragma warning disable 618 // obsolete

#nullable disable annotations // Nullable context is not supported for source generation.
#pragma warning disable 8618 // Non-nullable member is uninitialized.
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member.

using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace JalnoLin.Client.Utils;

[JsonSerializable(typeof(Config))]
[JsonSerializable(typeof(Override.LocalFileDataSource.SimplifiedConfig))]
[JsonSerializable(typeof(string[]))]
[JsonSerializable(typeof(Dictionary<string, JsonNode>))]
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Metadata)]
[global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
internal partial class SourceGenSerializationContext : JsonSerializerContext
{
    private JsonTypeInfo<string> _String;
    private JsonTypeInfo<RedirectMode> _RedirectMode;
    private JsonTypeInfo<Preferences> _Preferences;
    private JsonTypeInfo<UserComparator> _UserComparator;
    private JsonTypeInfo<double> _Double;
    private JsonTypeInfo<double?> _NullableDouble;
    private JsonTypeInfo<string[]> _StringArray;
    private JsonTypeInfo<object> _Object;
    private JsonTypeInfo<UserCondition> _UserCondition;
    private JsonTypeInfo<UserCondition[]> _UserConditionArray;
    private JsonTypeInfo<IUserCondition> _IUserCondition;
    private JsonTypeInfo<IReadOnlyList<IUserCondition>> _IReadOnlyListIUserCondition;
    private JsonTypeInfo<Segment> _Segment;
    private JsonTypeInfo<Segment[]> _SegmentArray;
    private JsonTypeInfo<ISegment> _ISegment;
    private JsonTypeInfo<IReadOnlyList<ISegment>> _IReadOnlyListISegment;
    private JsonTypeInfo<SettingType> _SettingType;
    private JsonTypeInfo<int> _Int32;
    private JsonTypeInfo<SegmentComparator> _SegmentComparator;
    private JsonTypeInfo<SegmentCondition> _SegmentCondition;
    private JsonTypeInfo<PrerequisiteFlagComparator> _PrerequisiteFlagComparator;
    private JsonTypeInfo<bool> _Boolean;
    private JsonTypeInfo<bool?> _NullableBoolean;
    private JsonTypeInfo<int?> _NullableInt32;
    private JsonTypeInfo<SettingValue> _SettingValue;
    private JsonTypeInfo<PrerequisiteFlagCondition> _PrerequisiteFlagCondition;
    private JsonTypeInfo<ConditionContainer> _ConditionContainer;
    private JsonTypeInfo<ConditionContainer[]> _ConditionContainerArray;
    private JsonTypeInfo<ICondition> _ICondition;
    private JsonTypeInfo<IReadOnlyList<ICondition>> _IReadOnlyListICondition;
    private JsonTypeInfo<byte> _Byte;
    private JsonTypeInfo<PercentageOption> _PercentageOption;
    private JsonTypeInfo<PercentageOption[]> _PercentageOptionArray;
    private JsonTypeInfo<IPercentageOption> _IPercentageOption;
    private JsonTypeInfo<IReadOnlyList<IPercentageOption>> _IReadOnlyListIPercentageOption;
    private JsonTypeInfo<SimpleSettingValue> _SimpleSettingValue;
    private JsonTypeInfo<ISettingValueContainer> _ISettingValueContainer;
    private JsonTypeInfo<TargetingRule> _TargetingRule;
    private JsonTypeInfo<TargetingRule[]> _TargetingRuleArray;
    private JsonTypeInfo<ITargetingRule> _ITargetingRule;
    private JsonTypeInfo<IReadOnlyList<ITargetingRule>> _IReadOnlyListITargetingRule;
    private JsonTypeInfo<Setting> _Setting;
    private JsonTypeInfo<Dictionary<string, Setting>> _DictionaryStringSetting;
    private JsonTypeInfo<ISetting> _ISetting;
    private JsonTypeInfo<IReadOnlyDictionary<string, ISetting>> _IReadOnlyDictionaryStringISetting;
    private JsonTypeInfo<Config> _Config;
    private JsonTypeInfo<JsonElement> _JsonElement;
    private JsonTypeInfo<Dictionary<string, JsonElement>> _DictionaryStringJsonElement;
    private JsonTypeInfo<Override.LocalFileDataSource.SimplifiedConfig> _SimplifiedConfig;
    private JsonTypeInfo<JsonNode> _JsonNode;
    private JsonTypeInfo<Dictionary<string, JsonNode>> _DictionaryStringJsonNode;

    private static SourceGenSerializationContext s_defaultContext;

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<string> String
    {
        get
        {
            if (_String is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(string))) is not null)
                {
                    _String = JsonMetadataServices.CreateValueInfo<string>(Options, customConverter);
                }
                else
                {
                    _String = JsonMetadataServices.CreateValueInfo<string>(Options, JsonMetadataServices.StringConverter);
                }
            }
            return _String;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<RedirectMode> RedirectMode
    {
        get
        {
            if (_RedirectMode is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(RedirectMode))) is not null)
                {
                    _RedirectMode = JsonMetadataServices.CreateValueInfo<RedirectMode>(Options, customConverter);
                }
                else
                {
                    _RedirectMode = JsonMetadataServices.CreateValueInfo<RedirectMode>(Options, JsonMetadataServices.GetEnumConverter<RedirectMode>(Options));
                }
            }
            return _RedirectMode;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<Preferences> Preferences
    {
        get
        {
            if (_Preferences is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(Preferences))) is not null)
                {
                    _Preferences = JsonMetadataServices.CreateValueInfo<Preferences>(Options, customConverter);
                }
                else
                {
                    _Preferences = JsonMetadataServices.CreateObjectInfo(Options, new JsonObjectInfoValues<Preferences>
                    {
                        ObjectCreator = static () => new Preferences(),
                        ObjectWithParameterizedConstructorCreator = null,
                        PropertyMetadataInitializer = PreferencesPropInit,
                        ConstructorParameterMetadataInitializer = null,
                        NumberHandling = default,
                        SerializeHandler = null
                    });
                }
            }
            return _Preferences;
        }
    }

    private static JsonPropertyInfo[] PreferencesPropInit(JsonSerializerContext context)
    {
        var typedContext = (SourceGenSerializationContext)context;
        JsonSerializerOptions options = context.Options;

        var properties = new JsonPropertyInfo[4];

        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(Preferences),
            PropertyTypeInfo = typedContext.String,
            Converter = null,
            Getter = static (obj) => ((Preferences)obj).BaseUrl,
            Setter = static (obj, value) => ((Preferences)obj).BaseUrl = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "BaseUrl",
            JsonPropertyName = "u"
        };
        properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

        var info1 = new JsonPropertyInfoValues<RedirectMode>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(Preferences),
            PropertyTypeInfo = typedContext.RedirectMode,
            Converter = null,
            Getter = static (obj) => ((Preferences)obj).RedirectMode,
            Setter = static (obj, value) => ((Preferences)obj).RedirectMode = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "RedirectMode",
            JsonPropertyName = "r"
        };
        properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

        var info2 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(Preferences),
            PropertyTypeInfo = typedContext.String,
            Converter = null,
            Getter = static (obj) => ((Preferences)obj).Salt,
            Setter = static (obj, value) => ((Preferences)obj).Salt = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Salt",
            JsonPropertyName = "s"
        };
        properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

        var info3 = new JsonPropertyInfoValues<RedirectMode>
        {
            IsProperty = false,
            IsPublic = false,
            IsVirtual = false,
            DeclaringType = typeof(Preferences),
            PropertyTypeInfo = typedContext.RedirectMode,
            Converter = null,
            Getter = null,
            Setter = null,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "redirectMode",
            JsonPropertyName = null
        };
        properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

        return properties;
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<UserComparator> UserComparator
    {
        get
        {
            if (_UserComparator is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(UserComparator))) is not null)
                {
                    _UserComparator = JsonMetadataServices.CreateValueInfo<UserComparator>(Options, customConverter);
                }
                else
                {
                    _UserComparator = JsonMetadataServices.CreateValueInfo<UserComparator>(Options, JsonMetadataServices.GetEnumConverter<UserComparator>(Options));
                }
            }
            return _UserComparator;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<double> Double
    {
        get
        {
            if (_Double is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(double))) is not null)
                {
                    _Double = JsonMetadataServices.CreateValueInfo<double>(Options, customConverter);
                }
                else
                {
                    _Double = JsonMetadataServices.CreateValueInfo<double>(Options, JsonMetadataServices.DoubleConverter);
                }
            }
            return _Double;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<double?> NullableDouble
    {
        get
        {
            if (_NullableDouble is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(double?))) is not null)
                {
                    _NullableDouble = JsonMetadataServices.CreateValueInfo<double?>(Options, customConverter);
                }
                else
                {
                    _NullableDouble = JsonMetadataServices.CreateValueInfo<double?>(Options, JsonMetadataServices.GetNullableConverter<double>(Double));
                }
            }
            return _NullableDouble;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<string[]> StringArray
    {
        get
        {
            if (_StringArray is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(string[]))) is not null)
                {
                    _StringArray = JsonMetadataServices.CreateValueInfo<string[]>(Options, customConverter);
                }
                else
                {
                    _StringArray = JsonMetadataServices.CreateArrayInfo(Options, new JsonCollectionInfoValues<string[]>
                    {
                        ObjectCreator = null,
                        KeyInfo = null,
                        ElementInfo = String,
                        NumberHandling = default,
                        SerializeHandler = null
                    });
                }
            }
            return _StringArray;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<object> Object
    {
        get
        {
            if (_Object is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(object))) is not null)
                {
                    _Object = JsonMetadataServices.CreateValueInfo<object>(Options, customConverter);
                }
                else
                {
                    _Object = JsonMetadataServices.CreateValueInfo<object>(Options, JsonMetadataServices.ObjectConverter);
                }
            }
            return _Object;
        }
    }

    /// <summary>
    /// Defines the source generated JSON serialization contract metadata for a given type.
    /// </summary>
#if NET5_0_OR_GREATER
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "6.0.10.45918")]
#endif
    public JsonTypeInfo<UserCondition> UserCondition
    {
        get
        {
            if (_UserCondition is null)
            {
                JsonConverter customConverter;
                if (Options.Converters.Count > 0 && (customConverter = GetRuntimeProvidedCustomConverter(typeof(UserCondition))) is not null)
                {
                    _UserCondition = JsonMetadataServices.CreateValueInfo<UserCondition>(Options, customConverter);
                }
                else
                {
                    _UserCondition = JsonMetadataServices.CreateObjectInfo(Options, new JsonObjectInfoValues<UserCondition>
                    {
                        ObjectCreator = static () => new UserCondition(),
                        ObjectWithParameterizedConstructorCreator = null,
                        PropertyMetadataInitializer = UserConditionPropInit,
                        ConstructorParameterMetadataInitializer = null,
                        NumberHandling = default,
                        SerializeHandler = null
                    });
                }
            }
            return _UserCondition;
        }
    }
}
