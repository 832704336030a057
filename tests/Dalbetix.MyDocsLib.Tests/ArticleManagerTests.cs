using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalbetix.Core;
using Dalbetix.MyDocsLib;
using Xunit;

namespace Dalbetix.Tests
{
    /// <summary>
    /// The document tree of an open solution, through ArticleManager. The commands hold WPF routed
    /// commands, so their non-WPF steps are taken here as they take them.
    /// </summary>
    [Collection("Services")]
    public class ArticleManagerTests
    {
        /// <summary>
        /// Two roots: A holds B, which holds article X, and C is empty. The ids are fixed so that
        /// Describe strings from before and after a reopen can be compared.
        /// </summary>
        private const string Sample =
            "<Articles><Catalog Title='A' Id='aaaaaaaa-0000-0000-0000-000000000001'>" +
            "<Catalog Title='B' Id='bbbbbbbb-0000-0000-0000-000000000002'>" +
            "<Article Id='cccccccc-0000-0000-0000-000000000003' Title='X' Labels='l' CreateDT='2012-01-02T03:04:05.0000000' UpdateDT='2012-02-03T04:05:06.0000000' PreviewCount='3' />" +
            "</Catalog></Catalog><Catalog Title='C' Id='dddddddd-0000-0000-0000-000000000004' /></Articles>";

        private readonly ServicesFixture _fixture;
        private readonly ArticleManager _manager;

        public ArticleManagerTests(ServicesFixture fixture)
        {
            _fixture = fixture;
            // As MyDocsLibLaunchCmd, before any solution opens.
            _manager = MyDocsLibManager.Instance.ArticleManager;
        }

        /// <summary>
        /// Packages a solution holding the sample tree, then opens it as Program does.
        /// </summary>
        private void Open(string name)
        {
            var sln = DalbetixSln.CreateAsChild();
            sln.SlnName = name;
            sln.LocatedDir = _fixture.SlnDir;
            sln.InitializeSln();
            // The articles file goes under TempDir before Package, so the packaged solution
            // carries the sample tree.
            Directory.CreateDirectory(Path.Combine(sln.TempDir, "Date_MyDocsLib"));
            File.WriteAllText(Path.Combine(sln.TempDir, "Date_MyDocsLib", "Articles.xml"), Sample);
            sln.Package();
            DalbetixServiceManager.DalbetixSlnService.OpenSln(_fixture.SlnPath(name));
        }

        /// <summary>
        /// Flattens the tree into one string in order: catalog id, title and bracketed children, or
        /// article id, title and create time in round-trip format. Two trees match only if all of
        /// these match.
        /// </summary>
        private static string Describe(IEnumerable<IArticleNode> nodes)
        {
            return string.Join(",", nodes.Select(n => n is Catalog c
                ? c.Id + c.Title + "[" + Describe(c.Childs) + "]"
                : ((Article)n).Id + ((Article)n).Title + ((Article)n).CreateDT.ToString("o")));
        }

        [Fact]
        public void OpenLoadsTheTreeAndAddedNodesSurviveCloseAndReopen()
        {
            Open("Tree");
            var a = _manager.Roots[0];
            var b = (Catalog)a.Childs[0];
            var x = (Article)b.Childs[0];
            Assert.Equal(new[] { "A", "C" }, _manager.Roots.Select(r => r.Title));
            Assert.Equal(new Guid("aaaaaaaa-0000-0000-0000-000000000001"), a.Id);
            Assert.Same(a, b.ParentCatalog);
            Assert.Same(b, x.ParentCatalog);
            Assert.Equal(new Guid("cccccccc-0000-0000-0000-000000000003"), x.Id);
            Assert.Equal(("X", "l", 3), (x.Title, x.Labels, x.PreviewCount));
            Assert.Equal(new DateTime(2012, 1, 2, 3, 4, 5), x.CreateDT);
            Assert.Equal(new DateTime(2012, 2, 3, 4, 5, 6), x.UpdateDT);
            // Paths begin at the fixed root label and end with a slash. An article's path is its
            // catalog's path.
            Assert.Equal("我的知识库/A/B/", x.CatalogPath);
            Assert.Equal("我的知识库/A/", b.GetPath());

            // NewSubCatalogCmd with C selected.
            var sub = Catalog.CreateAsChild();
            sub.Title = "新建目录";
            _manager.Roots[1].Childs.Add(sub);
            // The parent link is set by hand after the add, as the commands do. Save follows each
            // command.
            sub.ParentCatalog = _manager.Roots[1];
            _manager.Save();
            // NewArticleCmd with the new catalog selected.
            var article = Article.CreateAsChild();
            sub.Childs.Add(article);
            article.ParentCatalog = sub;
            _manager.Save();
            // NewSameLevelCatalogCmd with a root selected.
            var root = Catalog.CreateAsChild();
            root.Title = "新建目录";
            _manager.Roots.Add(root);
            _manager.Save();
            // Taken after the last save, so the reopen must reproduce ids, order and create times.
            var before = Describe(_manager.Roots);

            DalbetixServiceManager.DalbetixSlnService.CloseAndSaveCurrentSln();
            DalbetixServiceManager.DalbetixSlnService.OpenSln(_fixture.SlnPath("Tree"));

            Assert.Equal(before, Describe(_manager.Roots));
            Assert.Equal("我的知识库/C/新建目录/", ((Article)((Catalog)_manager.Roots[1].Childs[0]).Childs[0]).CatalogPath);
        }

        [Fact]
        public void DeletesAndRenamesWithoutSaveRemainAfterExit()
        {
            Open("Del");
            var a = _manager.Roots[0];
            var b = (Catalog)a.Childs[0];
            var x = (Article)b.Childs[0];
            // Gives DelArticle a document file to remove.
            File.WriteAllText(x.DocumentPath, "document");

            _manager.DelArticle(x);
            Assert.False(File.Exists(x.DocumentPath));
            Assert.Empty(b.Childs);
            // Each catalog is deleted only after it has been emptied, child before parent.
            _manager.DelCatalog(b);
            Assert.Empty(a.Childs);
            _manager.DelCatalog(a);
            Assert.Equal(new[] { "C" }, _manager.Roots.Select(r => r.Title));
            // As the rename dialog's title field, then exit as Program does.
            _manager.Roots[0].Title = "D";
            // The rename is never saved. It has to come through the shutdown and close that
            // Program runs, in that order.
            _fixture.Manager.OnShutDown();
            DalbetixServiceManager.DalbetixSlnService.CloseAndSaveCurrentSln();

            DalbetixServiceManager.DalbetixSlnService.OpenSln(_fixture.SlnPath("Del"));
            // The deletes of A, B and X held, and C kept its id under the new title D.
            Assert.Equal("dddddddd-0000-0000-0000-000000000004D[]", Describe(_manager.Roots));
        }

        [Fact]
        public void EmptyTitleMakesCatalogOrArticleInvalid()
        {
            Open("Rules");
            var a = _manager.Roots[0];
            var x = (Article)((Catalog)a.Childs[0]).Childs[0];
            Assert.True(a.IsValid && x.IsValid);

            a.Title = "";
            x.Title = "";
            Assert.False(a.IsValid);
            Assert.False(x.IsValid);
        }
    }
}
