/*
 * These tests check the context's top-level types beyond Config: the local override file, a map of
 * JSON nodes, and plain primitives and arrays. They read and write each one through the context
 * used as a resolver for a runtime Type. The last test shows that a type reachable only as a
 * member cannot be used at the top level.
 */
using JalnoLin.Client.Override.LocalFileDataSource;
using JalnoLin.Client.Utils;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace JalnoLin.Client.Tests
{
    public class RootTypeTests
    {
        [Fact]
        public void ReadsALocalOverrideFile()
        {
            // Only the "flags" object is read into Entries, and its values are read back with
            // GetBoolean, GetInt32 and GetString.
            var file = JsonSerializer.Deserialize("""{"flags":{"a":true,"b":3,"c":"x"}}""", SourceGenSerializationContext.Default.SimplifiedConfig);

            Assert.Equal(3, file.Entries.Count);
            Assert.True(file.Entries["a"].GetBoolean());
            Assert.Equal(3, file.Entries["b"].GetInt32());
            Assert.Equal("x", file.Entries["c"].GetString());

            // With no "flags" key, the other key is ignored without error and Entries stays null.
            Assert.Null(JsonSerializer.Deserialize("""{"other":{"a":true}}""", SourceGenSerializationContext.Default.SimplifiedConfig).Entries);
        }

        [Fact]
        public void EditsAndWritesBackAMapOfJsonNodes()
        {
            // A JSON null value becomes a null entry, not a JsonValue.
            var map = JsonSerializer.Deserialize("""{"a":{"on":false},"b":null}""", SourceGenSerializationContext.Default.DictionaryStringJsonNode);

            Assert.Null(map["b"]);
            // Nodes can be edited in place, and the edit shows up when the map is written.
            map["a"]["on"] = true;

            Assert.Equal("""{"a":{"on":true},"b":null}""", JsonSerializer.Serialize(map, SourceGenSerializationContext.Default.DictionaryStringJsonNode));
        }

        [Theory]
        [InlineData(typeof(Config), """{"p":{"u":"https://cdn.example","r":0,"s":"salt"},"s":[],"f":{}}""")]
        [InlineData(typeof(SimplifiedConfig), """{"flags":{"a":[1,2]}}""")]
        [InlineData(typeof(string[]), """["a","b"]""")]
        [InlineData(typeof(Dictionary<string, JsonNode>), """{"a":{"b":[1]}}""")]
        [InlineData(typeof(double), "1.5")]
        [InlineData(typeof(bool), "true")]
        [InlineData(typeof(int), "42")]
        public void ReadsAndWritesEachRootTypeByRuntimeType(Type type, string json)
        {
            // Passing the context itself makes the serializer look up the type info for the given
            // Type at runtime.
            var value = JsonSerializer.Deserialize(json, type, SourceGenSerializationContext.Default);

            Assert.IsType(type, value);
            Assert.Equal(json, JsonSerializer.Serialize(value, type, SourceGenSerializationContext.Default));
        }

        [Fact]
        public void RefusesATypeItDoesNotAnswer()
        {
            // Setting is only reachable inside Config, so the context has no root entry for it,
            // and both writing and reading throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => JsonSerializer.Serialize(new Setting(), typeof(Setting), SourceGenSerializationContext.Default));
            Assert.Throws<InvalidOperationException>(() => JsonSerializer.Deserialize("{}", typeof(Setting), SourceGenSerializationContext.Default));
        }
    }
}
