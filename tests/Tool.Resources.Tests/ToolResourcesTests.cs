/*
 * Runs the Tool.Resources executable under Mono in a throwaway folder tree and checks which resx
 * files it compiles. Each test builds the tree in the constructor, calls RunTool to launch the
 * tool and collect its console output, then inspects StringResources; Dispose removes the tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tool.Resources.Tests
{
    public class ToolResourcesTests : IDisposable
    {
        /// <summary>
        /// The Guid makes the folder unique, and xUnit creates a new instance for each test, so
        /// every test gets its own tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ToolResources" + Guid.NewGuid().ToString("N"));
        private string App => Path.Combine(root, "app");
        private string StringResources => Path.Combine(App, "StringResources");

        public ToolResourcesTests()
        {
            // The README's layout: the tool, StringResources beside it, the cmd.exe stand-in on PATH as "cmd.exe".
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(StringResources);
            Directory.CreateDirectory(Path.Combine(root, "cmd"));
            File.Copy(Path.Combine(baseDir, "Tool.Resources.exe"), Path.Combine(App, "Tool.Resources.exe"));
            File.Copy(Path.Combine(baseDir, "cmd.sh"), Path.Combine(root, "cmd", "cmd.exe"));
            // Two names share the DalbetixStringRes prefix and one does not, so the tests can tell
            // selected files from skipped ones.
            foreach (var name in new[] { "DalbetixStringResA", "DalbetixStringResB", "Other" })
            {
                File.WriteAllText(Path.Combine(StringResources, name + ".resx"),
                    "<root>\n" +
                    "  <resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>\n" +
                    "  <resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms</value></resheader>\n" +
                    "  <resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms</value></resheader>\n" +
                    "  <data name=\"Title\"><value>" + name + "</value></data>\n" +
                    "</root>\n");
            }
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string RunTool()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(App, "Tool.Resources.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = App
            };
            // The cmd folder comes first on PATH, so its cmd.exe is found before any other; the
            // colon is the Unix separator.
            start.EnvironmentVariables["PATH"] = Path.Combine(root, "cmd") + ":" + Environment.GetEnvironmentVariable("PATH");
            // MONO_IOMAP=all makes Mono ignore case and accept backslashes in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // Closed stdin lets the tool's closing Console.ReadKey() return.
                process.StandardInput.Close();
                // Output is read to the end before waiting, so a full output pipe cannot block the
                // tool while the test waits on it.
                string output = process.StandardOutput.ReadToEnd();
                // A tool still running after 60 seconds fails the test instead of hanging the run.
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void CompilesOnlyTheDalbetixStringResFiles()
        {
            // Mono's own resgen.exe lies beside its mscorlib.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "resgen.exe"),
                Path.Combine(App, "resgen.exe"));

            RunTool();

            Assert.True(File.Exists(Path.Combine(StringResources, "DalbetixStringResA.resources")));
            Assert.True(File.Exists(Path.Combine(StringResources, "DalbetixStringResB.resources")));
            Assert.False(File.Exists(Path.Combine(StringResources, "Other.resources")));
        }

        [Fact]
        public void WithoutResgenSaysLostAndWritesNothing()
        {
            // No resgen.exe is copied here, unlike the test above.
            string output = RunTool();

            Assert.Contains("resgen.exe lost", output);
            Assert.Empty(Directory.GetFiles(StringResources, "*.resources"));
        }
    }
}
