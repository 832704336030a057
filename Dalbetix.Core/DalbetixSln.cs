/*
 * Models a solution as a CSLA object whose name, password and folder describe a zip archive with
 * the .agsln extension, encrypted only when a password is set. Working files live in a temporary
 * folder under RootPath named after SlnName; InitializeSln creates it with an XML copy of the
 * three stored properties, and Package zips it into LocatedDir. UnPackage goes the other way: it
 * extracts an archive into that folder, rejecting entries whose paths resolve outside it, and
 * rebuilds the object from the extracted XML through FetchAsChild. Business rules check the name
 * and folder and keep TempDir in step with SlnName.
 */
using System;
using System.Linq;
using Csla;
using Csla.Rules;
using System.IO;
using System.Xml.Linq;
using Ionic.Zip;

namespace Dalbetix.Core
{
    /// <summary>
    /// 搜索解决方案
    /// </summary>
    [Serializable()]
    public class DalbetixSln : ModelBase<DalbetixSln>
    {
        public static readonly PropertyInfo<String> SlnNameProperty = RegisterProperty<String>(c => c.SlnName);
        /// <summary>
        /// TempDir is derived and never written to the XML; its setter uses LoadProperty, so
        /// assigning it runs no rules.
        /// </summary>
        public static readonly PropertyInfo<String> TempDirProperty = RegisterProperty<string>(c => c.TempDir);
        public static readonly PropertyInfo<String> PasswordProperty = RegisterProperty<String>(c=> c.Password);
        public static readonly PropertyInfo<String> LocatedDirProperty = RegisterProperty<String>(c => c.LocatedDir);

        #region 属性

        /// <summary>
        /// 获取或设置搜索解决方案文件名字
        /// </summary>
        public String SlnName
        {
            get { return GetProperty(SlnNameProperty); }
            set { SetProperty(SlnNameProperty, value); }
        }
        /// <summary>
        /// 获取程序运行时临时目录
        /// </summary>
        public String TempDir
        {
            get
            {
                return GetProperty(TempDirProperty);
            }
            private set { LoadProperty(TempDirProperty, value); }
        }

        
        /// <summary>
        /// 获取或设置搜索解决方案密码
        /// </summary>
        public String Password
        {
            get { return GetProperty(PasswordProperty); }
            set { SetProperty(PasswordProperty, value); }
        }
        /// <summary>
        /// 获取或设置存储该解决方案的文件夹
        /// </summary>
        public String LocatedDir
        {
            get { return GetProperty(LocatedDirProperty); }
            set { SetProperty(LocatedDirProperty, value); }
        }
        /// <summary>
        /// 获取 Ziped File Full Name
        /// </summary>
        public string FullName
        {
            // For example LocatedDir D:\Slns and SlnName Demo give D:\Slns\Demo.agsln, the same
            // path Package writes.
            get{ return Path.Combine(LocatedDir, SlnName + ".agsln"); }
        }
        #endregion
        protected override void DoCreate(object createParam)
        {
            base.DoCreate(createParam);
            // Inside BypassPropertyChecks the setters run no rules, so the SlnName rule does not
            // update TempDir and it is set explicitly below.
            using (BypassPropertyChecks)
            {
                int count = 0;
                // If the default folder does not exist the count stays at zero and the loop only
                // checks for DefaultSln_0.agsln.
                if (Directory.Exists(ICSharpCode.Core.PropertyService.Get("DefaultSlnDir")))
                count = Directory.GetFiles(ICSharpCode.Core.PropertyService.Get("DefaultSlnDir"), "*.agsln").Count();
                // The suffix starts at the number of .agsln files already there and goes up past
                // any name taken; for example, three files give "DefaultSln_3" unless that exists.
                while (File.Exists(Path.Combine(ICSharpCode.Core.PropertyService.Get("DefaultSlnDir"), "DefaultSln_" + count + ".agsln")))
                    count++;
                SlnName = "DefaultSln_" + count;
                TempDir = Path.Combine(DalbetixServiceManager.RootPath, "DebugSlnTempDir", "DebugTempDir_" + SlnName);
                Password = "";
                LocatedDir = ICSharpCode.Core.PropertyService.Get("DefaultSlnDir");
            }
        }

        protected override void DoFetch(object fetchParam)
        {
            // The XElement must carry all three attributes, since each is read through Value.
            XElement xml = fetchParam as XElement;
            base.DoFetch(fetchParam);
            using (BypassPropertyChecks)
            {
                SlnName = (xml.Attribute("SlnName").Value);
                // Set here because BypassPropertyChecks keeps the SlnName rule from doing it.
                TempDir = Path.Combine(DalbetixServiceManager.RootPath, "DebugSlnTempDir", "DebugTempDir_" + SlnName);
                Password = (xml.Attribute("Password").Value);
                LocatedDir = xml.Attribute("LocatedDir").Value;
            }

        }

        /// <summary>
        /// 打包保存解决方案
        /// </summary>
        public void SaveToXml(Action<XElement> saveFunc)
        {
            // The caller's delegate decides where the XML goes; this method only builds it and
            // passes it on.
            saveFunc(GetXml());
            DataPortal_Update();
        }

        private XElement GetXml()
        {
            // Only the three persisted properties are written; TempDir is rebuilt from SlnName
            // when the XML is read back.
            return new XElement("DalbetixSln",
                new XAttribute("SlnName", SlnName),
                new XAttribute("Password", Password),
                new XAttribute("LocatedDir", LocatedDir)
                );
        }

        #region CSLA表单验证
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            AddSlnNameRule();
            AddLocatedDirRule();
        }

        private void AddSlnNameRule()
        {
            // The rule adds one error for an empty name and one for each invalid file-name
            // character found, then recomputes TempDir whether or not the name passed, so TempDir
            // follows each name the rule checks.
            CommonRules.Lambda slnNameRule = new CommonRules.Lambda(SlnNameProperty, (t =>
            {
                DalbetixSln owner = t.Target as DalbetixSln;
                if (owner.SlnName.Length == 0)
                    t.AddErrorResult("文件名不能为空");
                foreach (char ch in Path.GetInvalidFileNameChars())
                {
                    if (owner.SlnName.IndexOf(ch) != -1)
                        t.AddErrorResult("该文件名不符合Windows文件命名!");
                }
                owner.TempDir = Path.Combine(DalbetixServiceManager.RootPath, "DebugSlnTempDir", "DebugTempDir_" + owner.SlnName);
            }));
            BusinessRules.AddRule(slnNameRule);
        }

        private void AddLocatedDirRule()
        {
            CommonRules.Lambda locatedDirRule = new CommonRules.Lambda(LocatedDirProperty, (t =>
            {
                DalbetixSln owner = t.Target as DalbetixSln;
                // Directory.Exists returns false for null or empty paths, so those fail as well.
                if (!Directory.Exists(owner.LocatedDir))
                    t.AddErrorResult("目标路径不存在");
            }));
            BusinessRules.AddRule(locatedDirRule);
        }
        #endregion

        /// <summary>
        /// 打包文件
        /// </summary>
        public void Package()
        {
            // A solution whose folder does not exist yet gets the folder and its XML settings file
            // first, so the archive includes that file.
            if (!Directory.Exists(TempDir))
            {
                InitializeSln();
            }
            using (ZipFile zip = new ZipFile())
            {
                //添加密码
                if (Password.Length != 0)
                {
                    // With an empty password the archive is saved unencrypted.
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                    zip.Password = Password;
                }
                zip.AddDirectory(TempDir);
                string url = LocatedDir;
                // Adds a trailing backslash when it is missing: D:\Slns becomes D:\Slns\, while
                // D:\Slns\ is left as is.
                if (!(LocatedDir.LastIndexOf("\\") == LocatedDir.Length - 1))
                {
                    url += "\\";
                }
                zip.Save(Path.Combine(url, SlnName + ".agsln"));
            }
        }

        /// <summary>
        /// 初始化一个项目
        /// </summary>
        public void InitializeSln()
        {
            TempDir = Path.Combine(DalbetixServiceManager.RootPath, "DebugSlnTempDir", "DebugTempDir_" + SlnName);
            // An existing folder is left untouched, so its XML file is not rewritten with the
            // current properties.
            if (!Directory.Exists(TempDir))
            {
                Directory.CreateDirectory(TempDir);
                XElement xml = GetXml();
                xml.Save(Path.Combine(TempDir, SlnName + ".xml"));
            }
        }

        /// <summary>
        /// 解压缩文件
        /// </summary>
        /// <param name="pwd">该文件的密码</param>
        /// <param name="fullName">该文件的全路径名</param>
        /// <returns>新建的解决方案</returns>
        public static DalbetixSln UnPackage(string fullName, string pwd = "")
        {
            DalbetixSln sln = DalbetixSln.CreateAsChild();
            // The name is the file part up to its last dot: D:\Slns\Demo.agsln gives Demo, and the
            // folder below gives D:\Slns. SlnName is assigned outside BypassPropertyChecks, so its
            // rule runs and sets TempDir.
            sln.SlnName = fullName.Substring(fullName.LastIndexOf("\\") + 1).Substring(0, fullName.Substring(fullName.LastIndexOf("\\") + 1).LastIndexOf("."));
            sln.Password = pwd;
            sln.LocatedDir = fullName.Substring(0, fullName.LastIndexOf("\\"));

            using (ZipFile zip = ZipFile.Read(fullName))
            {
                // The old temporary folder is deleted first so files from an earlier extraction do
                // not mix with this archive's contents.
                if (Directory.Exists(sln.TempDir))
                {
                    Directory.Delete(sln.TempDir, true);
                }
                foreach (ZipEntry zipEntry in zip)
                {
                    // Each entry is checked just before it is extracted, so an archive with an
                    // escaping entry throws partway, after the entries before it were written.
                    if (!IsInsideDirectory(sln.TempDir, zipEntry.FileName))
                    {
                        throw new InvalidDataException("Invalid entry path in package: " + zipEntry.FileName);
                    }
                    zipEntry.ExtractWithPassword(sln.TempDir, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently, sln.Password);
                }
                // The archive must yield SlnName.xml directly in TempDir, as InitializeSln writes
                // it; the returned object is a fresh fetch from that file, so its password and
                // folder come from the stored XML rather than from the arguments.
                XElement xml = XElement.Load(Path.Combine(sln.TempDir, sln.SlnName + ".xml"));
                sln = DalbetixSln.FetchAsChild(xml);
            }
            
            return sln;
        }

        private static bool IsInsideDirectory(string baseDir, string entryName)
        {
            // Both paths are made absolute, and the root gets a trailing separator so that a
            // sibling such as DebugTempDir_Demo2 does not count as inside DebugTempDir_Demo; an
            // entry like ..\x.txt resolves above the root and returns false.
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string target = Path.GetFullPath(Path.Combine(baseDir, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }

}
