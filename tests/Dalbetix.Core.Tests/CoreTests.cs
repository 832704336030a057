using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dalbetix.Core;
using ICSharpCode.Core;
using Ionic.Zip;
using Microsoft.Win32;
using Xunit;

namespace Dalbetix.Tests
{
    [Collection("Services")]
    public class SlnTests
    {
        private readonly ServicesFixture _fixture;

        public SlnTests(ServicesFixture fixture)
        {
            _fixture = fixture;
        }

        private DalbetixSln PackageNew(string name, string password)
        {
            DalbetixSln sln = DalbetixSln.CreateAsChild();
            sln.SlnName = name;
            sln.Password = password;
            sln.InitializeSln();
            sln.Package();
            return sln;
        }

        /// <summary>
        /// Opens the file as Program does: once the services report that start-up has finished.
        /// </summary>
        private void OpenAsProgram(string path, string password)
        {
            InitFinished open = () => DalbetixServiceManager.DalbetixSlnService.OpenSln(path, password);
            _fixture.Manager.InitFinishedHandler += open;
            try
            {
                _fixture.Manager.OnInitFinished();
            }
            finally
            {
                _fixture.Manager.InitFinishedHandler -= open;
            }
        }

        [Fact]
        public void OpenSln_OpensAPackageWithItsPassword()
        {
            PackageNew("Opened", "secret");

            OpenAsProgram(_fixture.SlnPath("Opened"), "secret");

            DalbetixSln sln = DalbetixServiceManager.DalbetixSlnService.CurrentSln;
            Assert.Equal("Opened", sln.SlnName);
            Assert.Equal("secret", sln.Password);
            Assert.Equal(_fixture.SlnDir, sln.LocatedDir);
            Assert.True(File.Exists(Path.Combine(sln.TempDir, "Opened.xml")));
            Assert.Equal(Path.Combine(_fixture.SlnDir, "Opened.agsln"), DalbetixServiceManager.DalbetixSlnService.RecentlyUsedSlns[0]);
            using (ZipFile zip = ZipFile.Read(Path.Combine(_fixture.SlnDir, "Opened.agsln")))
            {
                Assert.All(zip.Where(entry => !entry.IsDirectory), entry => Assert.Equal(EncryptionAlgorithm.WinZipAes256, entry.Encryption));
            }
        }

        [Fact]
        public void OpenSln_RefusesAWrongPasswordAndAnEntryOutsideTheTempDir()
        {
            PackageNew("Locked", "right");
            Assert.Throws<BadPasswordException>(() => DalbetixServiceManager.DalbetixSlnService.OpenSln(_fixture.SlnPath("Locked"), "wrong"));

            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("../Escaped.xml", "<DalbetixSln />");
                zip.Save(Path.Combine(_fixture.SlnDir, "Escape.agsln"));
            }
            Assert.Throws<InvalidDataException>(() => DalbetixSln.UnPackage(_fixture.SlnPath("Escape")));
            Assert.False(File.Exists(Path.Combine(_fixture.Root, "DebugSlnTempDir", "Escaped.xml")));
        }

        [Fact]
        public void NewSln_IsNamedAfterTheSolutionsInTheDefaultDirAndChecksItsNameAndFolder()
        {
            int count = Directory.GetFiles(_fixture.SlnDir, "*.agsln").Length;
            DalbetixSln sln = DalbetixSln.CreateAsChild();

            Assert.Equal("DefaultSln_" + count, sln.SlnName);
            Assert.Equal(_fixture.SlnDir, sln.LocatedDir);
            Assert.True(sln.IsValid);

            sln.SlnName = "Renamed";
            Assert.EndsWith("DebugTempDir_Renamed", sln.TempDir);
            sln.SlnName = "";
            Assert.False(sln.IsValid);
            sln.SlnName = "a" + Path.GetInvalidFileNameChars()[0];
            Assert.False(sln.IsValid);
            sln.SlnName = "Valid";
            Assert.True(sln.IsValid);
            sln.LocatedDir = Path.Combine(_fixture.Root, "Missing");
            Assert.False(sln.IsValid);

            // A gap in the numbers: the name that the count gives is taken.
            File.WriteAllText(Path.Combine(_fixture.SlnDir, "DefaultSln_" + (count + 1) + ".agsln"), "");
            Assert.Equal("DefaultSln_" + (count + 2), DalbetixSln.CreateAsChild().SlnName);
        }

        [Fact]
        public void ShutDown_SavesPropertiesAndTheRecentListAndPackagesTheOpenSln()
        {
            DalbetixSlnService service = DalbetixServiceManager.DalbetixSlnService;
            service.RecentlyUsedSlns.Clear();
            service.RecentlyUsedSlns.AddRange(Enumerable.Range(0, 10).Select(i => "Old" + i));
            PackageNew("Last", "");
            OpenAsProgram(_fixture.SlnPath("Last"), "");
            string properties = Path.Combine(_fixture.Root, "Data", "GobalConfig", "DalbetixProperties.xml");
            File.Delete(properties);
            File.Delete(_fixture.SlnPath("Last"));

            _fixture.Manager.OnShutDown();
            service.CloseAndSaveCurrentSln();

            PropertyService.Load();
            Assert.Equal(_fixture.SlnDir, PropertyService.Get("DefaultSlnDir"));
            var saved = XElement.Load(Path.Combine(_fixture.Root, "Data", "GobalConfig", "RecentlyUsedSln.xml"))
                .Elements("RecentlyUsedSln").Select(e => e.Attribute("Path").Value).ToList();
            Assert.Equal(10, saved.Count);
            Assert.Equal(Path.Combine(_fixture.SlnDir, "Last.agsln"), saved[0]);
            Assert.Equal("Old8", saved[9]);
            Assert.Null(service.CurrentSln);
            Assert.True(File.Exists(_fixture.SlnPath("Last")));
        }
    }

    [Collection("Services")]
    public class StartTests
    {
        [Fact]
        public void FileType_IsRegisteredRewrittenAndRepaired()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(".agsln", false);
            Assert.False(DalbetixFileTypeRegister.UpdateFileTypeRegInfo());
            DalbetixFileTypeRegister.RegisterFileType();
            string command = (string)Registry.ClassesRoot.OpenSubKey(@".agsln\Shell\Open\Command").GetValue("");
            Assert.EndsWith("Dalbetix.exe\" \"%1\"", command);

            Registry.ClassesRoot.OpenSubKey(@".agsln\Shell\Open\Command", true).SetValue("", "moved");
            Assert.True(DalbetixFileTypeRegister.UpdateFileTypeRegInfo());
            Assert.Equal(command, Registry.ClassesRoot.OpenSubKey(@".agsln\Shell\Open\Command").GetValue(""));

            Registry.ClassesRoot.OpenSubKey(".agsln", true).DeleteSubKeyTree("Shell");
            Assert.True(DalbetixFileTypeRegister.UpdateFileTypeRegInfo());
            Assert.Equal(command, Registry.ClassesRoot.OpenSubKey(@".agsln\Shell\Open\Command").GetValue(""));
        }

        [Fact]
        public void AddInTree_ListsTheLaunchCodonsInFileOrder()
        {
            var classes = AddInTree.BuildItems<LaunchDiscriptor>("Dalbetix/Launch", null, false)
                .Select(d => d.Codon.Properties["class"]).ToArray();

            Assert.Equal(new[]
            {
                "Dalbetix.TaskManager.TaskManagerLaunchCmd",
                "Dalbetix.TaskManager.TaskManagerCmd",
                "Dalbetix.MyDocsLib.MyDocsLibLaunchCmd",
                "Dalbetix.Mainframe.MainframeCmd"
            }, classes);
        }
    }
}
