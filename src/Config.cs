/*
 * Holds a parsed config's root: its preferences, the segment array and the settings by key.
 */
using System.Collections.Generic;

namespace JalnoLin.Client
{
    public class Config
    {
        public Preferences Preferences { get; set; }

        public Segment[] Segments { get; set; }

        public Dictionary<string, Setting> Settings { get; set; }
    }
}
