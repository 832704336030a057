using System;
using System.IO;
using System.Xml.Linq;
using Dalbetix.Core;
using Xunit;

namespace Dalbetix.Tests
{
    /// <summary>
    /// Starts the services as Program does, in this test run's root: the parent of the test
    /// output folder, laid out as the start expects (AddIns, Data\GobalConfig). Under Mono the start
    /// stops at the command service, the first WPF type; the instance stays assigned, so that
    /// failure (or a full start on Windows) is accepted and the tests go on.
    /// </summary>
    public class ServicesFixture
    {
        public ServicesFixture()
        {
            Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            foreach (var dir in new[] { "Data", "DebugSlnTempDir", "Slns" })
            {
                if (Directory.Exists(Path.Combine(Root, dir)))
                {
                    Directory.Delete(Path.Combine(Root, dir), true);
                }
            }
            Directory.CreateDirectory(Path.Combine(Root, "Data", "GobalConfig"));
            SlnDir = Directory.CreateDirectory(Path.Combine(Root, "Slns")).FullName;
            // The settings a user keeps: new solutions go to SlnDir.
            new XElement("Properties", new XElement("Property", new XAttribute("key", "DefaultSlnDir"), new XAttribute("value", SlnDir)))
                .Save(Path.Combine(Root, "Data", "GobalConfig", "DalbetixProperties.xml"));
            try
            {
                Manager = DalbetixServiceManager.Instance;
            }
            catch (Exception e) when (e is TypeLoadException || e is FileNotFoundException)
            {
                Manager = DalbetixServiceManager.Instance;
            }
        }

        public string Root { get; private set; }

        /// <summary>
        /// A folder for packaged solutions.
        /// </summary>
        public string SlnDir { get; private set; }

        public DalbetixServiceManager Manager { get; private set; }

        /// <summary>
        /// The path of a solution file as Windows gives it (the code splits it at the last backslash).
        /// </summary>
        public string SlnPath(string name)
        {
            return SlnDir + "\\" + name + ".agsln";
        }
    }

    [CollectionDefinition("Services")]
    public class ServicesCollection : ICollectionFixture<ServicesFixture>
    {
    }
}
