using System.Collections.Generic;
using System.Text.Json;

namespace JalnoLin.Client.Override.LocalFileDataSource
{
    /// <summary>
    /// The local flag-override file: {"flags":{"key":value,...}}, each value kept as raw JSON.
    /// </summary>
    public class SimplifiedConfig
    {
        public Dictionary<string, JsonElement> Entries { get; set; }
    }
}
