// Stand-in for ICSharpCode.Core: properties kept in an XML file, resources folder, string tag providers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ICSharpCode.Core
{
    /// <summary>
    /// String key/values; a missing key reads as "".
    /// </summary>
    public class Properties
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public string this[string key]
        {
            get
            {
                string value;
                return Values.TryGetValue(key, out value) ? value : "";
            }
            set { Values[key] = value; }
        }
    }

    /// <summary>
    /// Keeps the properties in a file as &lt;rootName&gt;&lt;Property key="..." value="..."/&gt;...;
    /// a missing file gives no properties.
    /// </summary>
    public static class PropertyService
    {
        static string propertiesFile;
        static string propertiesName;
        static Properties properties = new Properties();

        public static void InitializeService(string propertiesFile, string rootName)
        {
            PropertyService.propertiesFile = propertiesFile;
            propertiesName = rootName;
        }

        public static void Load()
        {
            properties = new Properties();
            if (!File.Exists(propertiesFile))
            {
                return;
            }
            using (Stream stream = File.OpenRead(propertiesFile))
            {
                foreach (XElement property in XElement.Load(stream).Elements("Property"))
                {
                    properties[(string)property.Attribute("key")] = (string)property.Attribute("value");
                }
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(propertiesFile)));
            XElement root = new XElement(propertiesName, properties.Values.Select(p => new XElement("Property", new XAttribute("key", p.Key), new XAttribute("value", p.Value))));
            using (Stream stream = File.Create(propertiesFile))
            {
                root.Save(stream);
            }
        }

        public static string Get(string key)
        {
            return properties[key];
        }
    }

    public static class ResourceService
    {
        static string resourceDirectory;

        public static void InitializeService(string resourceDirectory)
        {
            ResourceService.resourceDirectory = resourceDirectory;
        }
    }

    public struct StringTagPair
    {
        public readonly string Tag;
        public readonly string Value;
    }

    public interface IStringTagProvider
    {
        string ProvideString(string tag, StringTagPair[] customTags);
    }

    public static class StringParser
    {
        static readonly List<IStringTagProvider> providers = new List<IStringTagProvider>();

        public static void RegisterStringTagProvider(IStringTagProvider tagProvider)
        {
            providers.Add(tagProvider);
        }
    }
}
