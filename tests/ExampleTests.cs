/*
 * Runs the example program's entry point in-process on two temporary files, a config and an
 * override file, and checks that it exits with 0 and prints the expected line. Each case leaves
 * out some sections of the files to show that the program copes without them.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace JalnoLin.Client.Tests
{
    public class ExampleTests
    {
        [Theory]
        [InlineData("""{"f":{"x":{"t":0,"v":{"b":true},"i":"v1"}}}""", """{"flags":{"a":1}}""", "setting x: Boolean = True (variation v1)")]
        [InlineData("""{"s":[{"n":"Beta","r":[]}]}""", "{}", "segment Beta")]
        public void PrintsAConfigAndOverridesThatLeaveSectionsOut(string config, string overrides, string expected)
        {
            var configFile = Path.GetTempFileName();
            var overridesFile = Path.GetTempFileName();
            File.WriteAllText(configFile, config);
            File.WriteAllText(overridesFile, overrides);
            var output = new StringWriter();
            Console.SetOut(output);

            // The entry point takes the two file paths as its single string-array argument, and
            // its returned exit code comes back boxed.
            var exitCode = Assembly.Load("JalnoLin.Client.Example").EntryPoint.Invoke(null, new object[] { new[] { configFile, overridesFile } });

            Assert.Equal(0, exitCode);
            Assert.Contains(expected, output.ToString());
        }
    }
}
