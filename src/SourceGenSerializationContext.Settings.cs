/*
 * Describes to System.Text.Json how to read and write the settings model without reflection, by
 * building property and collection metadata for Setting, ISetting and string-keyed dictionaries of
 * each. Three getters each build their type info once and keep it in a backing field. Each first
 * checks whether a converter registered on Options claims the whole type; otherwise it assembles
 * dictionary or object metadata. Setting entries use the short JSON names "t", "a", "r", "p", "v"
 * and "i". Dictionaries of ISetting go through the interface's four read-only properties instead,
 * so the same object can be written under two different sets of names.
 */
using JalnoLin.Client.Override.LocalFileDataSource;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace JalnoLin.Client.Utils
{
    internal partial class SourceGenSerializationContext : System.Text.Json.Serialization.JsonSerializerContext
    {
        /// <summary>
        /// Builds the property list for Setting and is run by the serializer when it first needs
        /// Setting's members. The array must hold exactly 16 entries, indices 0 through 15, and a
        /// change to Setting's members means resizing it and renumbering every slot. Entries that
        /// have a getter and a setter take part in JSON. Entries whose getter and setter are both
        /// null are listed but give the serializer nothing to read or write.
        /// </summary>
        private static JsonPropertyInfo[] SettingPropInit(JsonSerializerContext context)
        {
            // The cast assumes the context passed in is this same class. Each entry's
            // PropertyTypeInfo is taken from its typed getters, such as SettingType, String and
            // TargetingRuleArray.
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;
            // The slot order is the order in which readable properties are written: SettingType
            // ("t"), PercentageOptionsAttribute ("a"), TargetingRules ("r"), PercentageOptions
            // ("p"), then Value ("v") and VariationId ("i").
            JsonPropertyInfo[] props = new JsonPropertyInfo[16];
            // JsonPropertyName "t" overrides the member name, so SettingType appears in JSON as
            // "t" rather than "SettingType". The static lambdas cast the boxed object straight to
            // Setting, so they work only on Setting instances.
            JsonPropertyInfoValues < SettingType> info0 = new JsonPropertyInfoValues<SettingType>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.SettingType, Converter = null, Getter = static obj => ((Setting)obj).SettingType, Setter = static (obj, value) => ((Setting)obj).SettingType = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "SettingType", JsonPropertyName = "t"} ;
            props[0] = JsonMetadataServices.CreatePropertyInfo<SettingType>(options, info0);
            JsonPropertyInfoValues < String> info1 = new JsonPropertyInfoValues<String>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.String, Converter = null, Getter = static obj => ((Setting)obj).PercentageOptionsAttribute, Setter = static (obj, value) => ((Setting)obj).PercentageOptionsAttribute = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "PercentageOptionsAttribute", JsonPropertyName = "a"} ;
            props[1] = JsonMetadataServices.CreatePropertyInfo<String>(options, info1);
            // This entry stands for the explicit ISetting.PercentageOptionsAttribute
            // implementation. It is non-public and has null accessors, so it adds no JSON member
            // and does not clash with the "a" entry above.
            JsonPropertyInfoValues < String> info2 = new JsonPropertyInfoValues<String>(){IsProperty=true, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.String, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "JalnoLin.Client.ISetting.PercentageOptionsAttribute", JsonPropertyName = null} ;
            props[2] = JsonMetadataServices.CreatePropertyInfo<String>(options, info2);
            // TargetingRules is bound to the concrete TargetingRule[] metadata. Reading "r"
            // therefore builds an array of TargetingRule, while the IReadOnlyList<ITargetingRule>
            // entries stay inert.
            JsonPropertyInfoValues < TargetingRule[]> info3 = new JsonPropertyInfoValues<TargetingRule[]>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.TargetingRuleArray, Converter = null, Getter = static obj => ((Setting)obj).TargetingRules, Setter = static (obj, value) => ((Setting)obj).TargetingRules = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "TargetingRules", JsonPropertyName = "r"} ;
            props[3] = JsonMetadataServices.CreatePropertyInfo<TargetingRule[]>(options, info3);
            // This is the explicit interface view of the same rules and, like the other interface
            // entries here, has no accessors.
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< ITargetingRule>> info4 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(){IsProperty=true, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.IReadOnlyListITargetingRule, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "JalnoLin.Client.ISetting.TargetingRules", JsonPropertyName = null} ;
            props[4] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(options, info4);
            // PercentageOptions maps to "p" and is read and written as a PercentageOption array.
            JsonPropertyInfoValues < PercentageOption[]> info5 = new JsonPropertyInfoValues<PercentageOption[]>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.PercentageOptionArray, Converter = null, Getter = static obj => ((Setting)obj).PercentageOptions, Setter = static (obj, value) => ((Setting)obj).PercentageOptions = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "PercentageOptions", JsonPropertyName = "p"} ;
            props[5] = JsonMetadataServices.CreatePropertyInfo<PercentageOption[]>(options, info5);
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< IPercentageOption>> info6 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(){IsProperty=true, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "JalnoLin.Client.ISetting.PercentageOptions", JsonPropertyName = null} ;
            props[6] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(options, info6);
            // JsonIgnoreCondition.Always keeps ConfigJsonSalt out of both output and input, even
            // though the entry is marked public. A "ConfigJsonSalt" key in the input is not bound
            // to it.
            JsonPropertyInfoValues < String> info7 = new JsonPropertyInfoValues<String>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.String, Converter = null, Getter = null, Setter = null, IgnoreCondition = JsonIgnoreCondition.Always, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "ConfigJsonSalt", JsonPropertyName = null} ;
            props[7] = JsonMetadataServices.CreatePropertyInfo<String>(options, info7);
            // Entries 8 through 12 describe fields (IsProperty=false) that back the properties
            // above. They are non-public, have no accessors and no JsonInclude, so they never
            // reach the JSON themselves.
            JsonPropertyInfoValues < SettingType> info8 = new JsonPropertyInfoValues<SettingType>(){IsProperty=false, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.SettingType, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "settingType", JsonPropertyName = null} ;
            props[8] = JsonMetadataServices.CreatePropertyInfo<SettingType>(options, info8);
            JsonPropertyInfoValues < TargetingRule[]> info9 = new JsonPropertyInfoValues<TargetingRule[]>(){IsProperty=false, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.TargetingRuleArray, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "targetingRules", JsonPropertyName = null} ;
            props[9] = JsonMetadataServices.CreatePropertyInfo<TargetingRule[]>(options, info9);
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< ITargetingRule>> info10 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(){IsProperty=false, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.IReadOnlyListITargetingRule, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "targetingRulesReadOnly", JsonPropertyName = null} ;
            props[10] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(options, info10);
            JsonPropertyInfoValues < PercentageOption[]> info11 = new JsonPropertyInfoValues<PercentageOption[]>(){IsProperty=false, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.PercentageOptionArray, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "percentageOptions", JsonPropertyName = null} ;
            props[11] = JsonMetadataServices.CreatePropertyInfo<PercentageOption[]>(options, info11);
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< IPercentageOption>> info12 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(){IsProperty=false, IsPublic=false, IsVirtual=false, DeclaringType = typeof(Setting), PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "percentageOptionsReadOnly", JsonPropertyName = null} ;
            props[12] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(options, info12);
            // Entries 13 through 15 are declared on SettingValueContainer, but they sit in
            // Setting's list. Their casts to SettingValueContainer therefore assume every Setting
            // is one. Value maps to "v" and is read and written through SettingValue metadata.
            JsonPropertyInfoValues < SettingValue> info13 = new JsonPropertyInfoValues<SettingValue>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(SettingValueContainer), PropertyTypeInfo = typedContext.SettingValue, Converter = null, Getter = static obj => ((SettingValueContainer)obj).Value, Setter = static (obj,value) => ((SettingValueContainer)obj).Value = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "Value", JsonPropertyName = "v"} ;
            props[13] = JsonMetadataServices.CreatePropertyInfo<SettingValue>(options, info13);
            // The explicit ISettingValueContainer.Value, typed as object, has no accessors. Only
            // the SettingValue-typed "v" entry carries data.
            JsonPropertyInfoValues < System.Object> info14 = new JsonPropertyInfoValues<System.Object>(){IsProperty=true, IsPublic=false, IsVirtual=false, DeclaringType = typeof(SettingValueContainer), PropertyTypeInfo = typedContext.Object, Converter = null, Getter = null, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "JalnoLin.Client.ISettingValueContainer.Value", JsonPropertyName = null} ;
            props[14] = JsonMetadataServices.CreatePropertyInfo<System.Object>(options, info14);
            // VariationId maps to "i". It is the last entry, so it is written after "v".
            JsonPropertyInfoValues < String> info15 = new JsonPropertyInfoValues<String>(){IsProperty=true, IsPublic=true, IsVirtual=false, DeclaringType = typeof(SettingValueContainer), PropertyTypeInfo = typedContext.String, Converter = null, Getter = static obj => ((SettingValueContainer)obj).VariationId, Setter = static (obj,value) => ((SettingValueContainer)obj).VariationId = value, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "VariationId", JsonPropertyName = "i"} ;
            props[15] = JsonMetadataServices.CreatePropertyInfo<String>(options, info15);
            // The array is returned as filled. A skipped index would leave a null entry in the
            // list handed to the serializer.
            return props;
        }

        /// <summary>
        /// Type info for Dictionary&lt;string, Setting&gt;, where each key becomes a JSON property
        /// name and each value is written with the short-named Setting metadata. For example, a map
        /// with key "flag" gives {"flag":{"t":…,"a":…,"r":…,"p":…,"v":…,"i":…}}.
        /// </summary>
        public JsonTypeInfo<Dictionary<string, Setting>> DictionaryStringSetting
        {
            get
            {
                // The info is built on first access only and then reused. Later changes to
                // Options.Converters are not seen once it exists.
                if (_DictionaryStringSetting == null)
                {
                    JsonConverter converter;
                    // A custom converter registered for this exact type takes over the whole
                    // dictionary, and Setting's property metadata is then never used for it. The
                    // Count check skips the lookup when no converters are registered.
                    if (Options.Converters.Count > 0 && (converter = GetRuntimeProvidedCustomConverter(typeof(Dictionary<string, Setting>))) != null)
                    {
                        _DictionaryStringSetting = JsonMetadataServices.CreateValueInfo<Dictionary<string, Setting>>(Options, converter);
                    }
                    else
                    {
                        // On read, a fresh empty Dictionary is created and filled entry by entry.
                        // Keys use the String info, and values go through this.Setting, which
                        // builds Setting's own info on demand.
                        var objectInfo = new JsonCollectionInfoValues<Dictionary<string, Setting>>()
                        {
                            ObjectCreator = ()=>new System.Collections.Generic.Dictionary<String, Setting>(),
                            KeyInfo = String,
                            ElementInfo = this.Setting,
                            NumberHandling = JsonNumberHandling.Strict,
                            SerializeHandler = null
                        };

                        // Strict number handling means numeric members must be JSON numbers. A
                        // number written as a quoted string is not accepted.
                        _DictionaryStringSetting = JsonMetadataServices.CreateDictionaryInfo<Dictionary<string, Setting>, string, Setting>(Options, objectInfo);
                    }
                }
                return _DictionaryStringSetting;
            }
        }

        /// <summary>
        /// Type info for the ISetting interface, built once and replaced by a registered converter
        /// for ISetting when one exists. It is what the IReadOnlyDictionary getter below uses for
        /// its values.
        /// </summary>
        public JsonTypeInfo<ISetting> ISetting
        {
            get
            {
                if (_ISetting == null)
                {
                    JsonConverter converter;
                    if (Options.Converters.Count > 0 && (converter = GetRuntimeProvidedCustomConverter(typeof(ISetting))) != null)
                    {
                        _ISetting = JsonMetadataServices.CreateValueInfo<ISetting>(Options, converter);
                    }
                    else
                    {
                        // ObjectCreator and the parameterized creator are both null, and every
                        // property in ISettingPropInit lacks a setter. This metadata therefore
                        // lets ISetting values be written but gives the deserializer no way to
                        // construct or fill one.
                        var objectInfo = new JsonObjectInfoValues<ISetting>
                        {
                            ObjectCreator = null,
                            ObjectWithParameterizedConstructorCreator = null,
                            PropertyMetadataInitializer = ISettingPropInit,
                            ConstructorParameterMetadataInitializer = null,
                            NumberHandling = JsonNumberHandling.Strict,
                            SerializeHandler = null
                        };

                        _ISetting = JsonMetadataServices.CreateObjectInfo<ISetting>(Options, objectInfo);
                    }
                }
                return _ISetting;
            }
        }

        /// <summary>
        /// Builds ISetting's four members in write order: SettingType, PercentageOptionsAttribute,
        /// TargetingRules, PercentageOptions. JsonPropertyName is null for all of them, so their
        /// JSON names come from the member names under the options' naming policy. With no policy,
        /// they are "SettingType" and not "t".
        /// </summary>
        private static JsonPropertyInfo[] ISettingPropInit(JsonSerializerContext context)
        {
            var typedContext = (SourceGenSerializationContext)context;
            JsonSerializerOptions options = context.Options;
            JsonPropertyInfo[] props = new JsonPropertyInfo[4];
            // IsVirtual is true because interface members are dispatched virtually. The getter
            // calls the interface member, so a Setting is read through its ISetting implementation
            // and not its public property.
            JsonPropertyInfoValues < SettingType> info0 = new JsonPropertyInfoValues<SettingType>(){IsProperty=true, IsPublic=true, IsVirtual=true, DeclaringType = typeof(ISetting), PropertyTypeInfo = typedContext.SettingType, Converter = null, Getter = static obj => ((ISetting)obj).SettingType, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "SettingType", JsonPropertyName = null} ;
            props[0] = JsonMetadataServices.CreatePropertyInfo<SettingType>(options, info0);
            JsonPropertyInfoValues < String> info1 = new JsonPropertyInfoValues<String>(){IsProperty=true, IsPublic=true, IsVirtual=true, DeclaringType = typeof(ISetting), PropertyTypeInfo = typedContext.String, Converter = null, Getter = static obj => ((ISetting)obj).PercentageOptionsAttribute, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "PercentageOptionsAttribute", JsonPropertyName = null} ;
            props[1] = JsonMetadataServices.CreatePropertyInfo<String>(options, info1);
            // The rules and percentage options are exposed as IReadOnlyList of interfaces. Their
            // elements are written with the interface metadata, not with TargetingRule or
            // PercentageOption metadata.
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< ITargetingRule>> info2 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(){IsProperty=true, IsPublic=true, IsVirtual=true, DeclaringType = typeof(ISetting), PropertyTypeInfo = typedContext.IReadOnlyListITargetingRule, Converter = null, Getter = static obj => ((ISetting)obj).TargetingRules, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "TargetingRules", JsonPropertyName = null} ;
            props[2] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< ITargetingRule>>(options, info2);
            JsonPropertyInfoValues < System.Collections.Generic.IReadOnlyList< IPercentageOption>> info3 = new JsonPropertyInfoValues<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(){IsProperty=true, IsPublic=true, IsVirtual=true, DeclaringType = typeof(ISetting), PropertyTypeInfo = typedContext.IReadOnlyListIPercentageOption, Converter = null, Getter = static obj => ((ISetting)obj).PercentageOptions, Setter = null, IgnoreCondition = null, HasJsonInclude = false, IsExtensionData = false, NumberHandling = null, PropertyName = "PercentageOptions", JsonPropertyName = null} ;
            props[3] = JsonMetadataServices.CreatePropertyInfo<System.Collections.Generic.IReadOnlyList< IPercentageOption>>(options, info3);
            return props;
        }

        /// <summary>
        /// Type info for IReadOnlyDictionary&lt;string, ISetting&gt;, whose values go through the
        /// ISetting metadata above. The same Setting written here comes out as
        /// {"flag":{"SettingType":…,"PercentageOptionsAttribute":…,"TargetingRules":…,"PercentageOptions":…}},
        /// with no Value or VariationId member.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.IReadOnlyDictionary<string, ISetting>> IReadOnlyDictionaryStringISetting
        {
            get
            {
                if (_IReadOnlyDictionaryStringISetting == null)
                {
                    JsonConverter converter;
                    // A converter registered for IReadOnlyDictionary<string, ISetting> takes over
                    // the whole map. Converters registered only for the concrete Dictionary or for
                    // ISetting are not matched at this step.
                    if (Options.Converters.Count > 0 && (converter = GetRuntimeProvidedCustomConverter(typeof(System.Collections.Generic.IReadOnlyDictionary<string, ISetting>))) != null)
                    {
                        _IReadOnlyDictionaryStringISetting = JsonMetadataServices.CreateValueInfo<System.Collections.Generic.IReadOnlyDictionary<string, ISetting>>(Options, converter);
                    }
                    else
                    {
                        // The read-only interface cannot be created directly, so the creator makes
                        // a mutable Dictionary<string, ISetting>. Filling its values would still
                        // require ISetting to be constructible, which the metadata above does not
                        // allow.
                        var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.IReadOnlyDictionary<string, ISetting>>()
                        {
                            ObjectCreator = ()=>new System.Collections.Generic.Dictionary<System.String, ISetting>(),
                            KeyInfo = String,
                            ElementInfo = this.ISetting,
                            NumberHandling = JsonNumberHandling.Strict,
                            SerializeHandler = null
                        };

                        // CreateIReadOnlyDictionaryInfo is used because the declared type is the
                        // interface rather than a concrete Dictionary. The serializer adds entries
                        // to the created dictionary through that Dictionary type.
                        _IReadOnlyDictionaryStringISetting = JsonMetadataServices.CreateIReadOnlyDictionaryInfo<System.Collections.Generic.IReadOnlyDictionary<string, ISetting>, string, ISetting>(Options, objectInfo);
                    }
                }
                return _IReadOnlyDictionaryStringISetting;
            }
        }
    }
}
