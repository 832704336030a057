// Stand-in for ICSharpCode.Core: the add-in tree (.addin files, runtime imports, doozers, codons) and commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ICSharpCode.Core
{
    public interface IDoozer
    {
        object BuildItem(object caller, Codon codon, ArrayList subItems);

        bool HandleConditions { get; }
    }

    public interface ICommand
    {
        void Run();
    }

    public abstract class AbstractCommand : ICommand
    {
        public abstract void Run();
    }

    /// <summary>
    /// One element under a Path: its element name names the doozer, its attributes are its properties.
    /// </summary>
    public class Codon
    {
        internal readonly string Name;

        internal Codon(AddIn addIn, string name, Properties properties)
        {
            AddIn = addIn;
            Name = name;
            Properties = properties;
        }

        public AddIn AddIn { get; private set; }

        public Properties Properties { get; private set; }
    }

    /// <summary>
    /// One .addin file: its imported assemblies, loaded when a class is first asked for.
    /// </summary>
    public class AddIn
    {
        internal string Name;
        readonly List<string> importFiles = new List<string>();

        internal static AddIn Load(string fileName, Dictionary<string, KeyValuePair<AddIn, string>> doozers, Dictionary<string, List<Codon>> paths)
        {
            XElement root;
            using (Stream stream = File.OpenRead(fileName))
            {
                root = XElement.Load(stream);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            AddIn addIn = new AddIn { Name = (string)root.Attribute("name") };
            foreach (XElement import in root.Elements("Runtime").Elements("Import"))
            {
                addIn.importFiles.Add(Path.GetFullPath(Path.Combine(folder, (string)import.Attribute("assembly"))));
                foreach (XElement doozer in import.Elements("Doozer"))
                {
                    doozers[(string)doozer.Attribute("name")] = new KeyValuePair<AddIn, string>(addIn, (string)doozer.Attribute("class"));
                }
            }
            foreach (XElement path in root.Elements("Path"))
            {
                string name = (string)path.Attribute("name");
                List<Codon> codons;
                if (!paths.TryGetValue(name, out codons))
                {
                    paths[name] = codons = new List<Codon>();
                }
                foreach (XElement element in path.Elements())
                {
                    Properties properties = new Properties();
                    foreach (XAttribute attribute in element.Attributes())
                    {
                        properties[attribute.Name.LocalName] = attribute.Value;
                    }
                    codons.Add(new Codon(addIn, element.Name.LocalName, properties));
                }
            }
            return addIn;
        }

        /// <summary>
        /// Creates the class from the first imported assembly, in file order, that has it; null when none has it.
        /// </summary>
        public object CreateObject(string className)
        {
            foreach (string importFile in importFiles)
            {
                Type type = Assembly.LoadFrom(importFile).GetType(className);
                if (type != null)
                {
                    return Activator.CreateInstance(type);
                }
            }
            return null;
        }
    }

    public static class AddInTree
    {
        static readonly Dictionary<string, KeyValuePair<AddIn, string>> doozerClasses = new Dictionary<string, KeyValuePair<AddIn, string>>();
        static readonly Dictionary<string, IDoozer> doozers = new Dictionary<string, IDoozer>();
        static readonly Dictionary<string, List<Codon>> paths = new Dictionary<string, List<Codon>>();

        /// <summary>
        /// Reads the .addin files, skipping the add-ins whose name is disabled.
        /// </summary>
        public static void Load(IEnumerable<string> addInFiles, IEnumerable<string> disabledAddIns)
        {
            foreach (string file in addInFiles)
            {
                var loadedDoozers = new Dictionary<string, KeyValuePair<AddIn, string>>();
                var loadedPaths = new Dictionary<string, List<Codon>>();
                AddIn addIn = AddIn.Load(file, loadedDoozers, loadedPaths);
                if (disabledAddIns.Contains(addIn.Name))
                {
                    continue;
                }
                foreach (var doozer in loadedDoozers)
                {
                    doozerClasses[doozer.Key] = doozer.Value;
                }
                foreach (var path in loadedPaths)
                {
                    List<Codon> codons;
                    if (paths.TryGetValue(path.Key, out codons))
                    {
                        codons.AddRange(path.Value);
                    }
                    else
                    {
                        paths[path.Key] = path.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Builds every codon of the path, in file order, with the doozer its element name names.
        /// </summary>
        public static List<T> BuildItems<T>(string path, object caller, bool throwOnNotFound)
        {
            List<T> items = new List<T>();
            List<Codon> codons;
            if (!paths.TryGetValue(path, out codons))
            {
                if (throwOnNotFound)
                {
                    throw new InvalidOperationException("Add-in tree path not found: " + path);
                }
                return items;
            }
            foreach (Codon codon in codons)
            {
                items.Add((T)GetDoozer(codon.Name).BuildItem(caller, codon, new ArrayList()));
            }
            return items;
        }

        static IDoozer GetDoozer(string name)
        {
            IDoozer doozer;
            if (!doozers.TryGetValue(name, out doozer))
            {
                KeyValuePair<AddIn, string> declared;
                if (!doozerClasses.TryGetValue(name, out declared))
                {
                    throw new InvalidOperationException("Doozer not found: " + name);
                }
                doozer = (IDoozer)declared.Key.CreateObject(declared.Value);
                doozers[name] = doozer;
            }
            return doozer;
        }
    }
}
