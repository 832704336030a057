/*
 * Keeps the tree of article catalogs for the currently open solution and stores it as XML in a
 * "Date_MyDocsLib" folder under that solution's temp directory. The constructor hooks the solution
 * service so that opening a solution runs Load, and closing one runs Save and then clears Roots.
 * Save relies on the paths and the Roots collection that Load sets, so Load has to have run first.
 * Deleting nodes goes through DelCatalog and DelArticle, which pick the right owning collection
 * for the node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Caliburn.Micro;
using Dalbetix.Core;
using Csla;

namespace Dalbetix.MyDocsLib
{
    public class ArticleManager:PropertyChangedBase
    {
        /// <summary>
        /// Recomputed on every Load from the current solution's temp directory.
        /// </summary>
        private string _documentBasePath;
        private string _articlesXml;
        /// <summary>
        /// Top-level catalogs of the tree. This is null when no solution is open, because closing a
        /// solution sets it to null.
        /// </summary>
        private ObservableCollection<Catalog> _roots;
        private IArticleNode _selectedNode;
        public ObservableCollection<Catalog> Roots
        {
            get { return _roots; }
            // The notification lets bound views refresh when Load replaces the collection or
            // solution close clears it.
            private set { _roots = value;NotifyOfPropertyChange(()=>Roots); }
        }
        public IArticleNode SelectedNode {
            get { return _selectedNode; }
            set { _selectedNode = value; NotifyOfPropertyChange(() => SelectedNode); }
        }

        public ArticleManager()
        {
            // The order matters here: Save enumerates Roots, so it must run before Roots is set to
            // null.
            DalbetixServiceManager.DalbetixSlnService.SlnClosedHandler += delegate(object sender, EventArgs args)
            {
                Save();
                Roots = null;
            };
            DalbetixServiceManager.DalbetixSlnService.SlnOpenedHanlder += delegate(object sender, EventArgs args) { Load(); };
        }

        public void Load()
        {
            DalbetixServiceManager.LogServ.Info("MyDocsLib--加载文章树...");
            // With no solution open, Load returns and leaves the previous paths and Roots
            // untouched.
            if (DalbetixServiceManager.DalbetixSlnService.CurrentSln == null)
            {
                DalbetixServiceManager.LogServ.Error("MyDocsLib--尝试加载文章树失败：未打开解决方案！");
                return;
            }
            _documentBasePath = Path.Combine(DalbetixServiceManager.DalbetixSlnService.CurrentSln.TempDir, "Date_MyDocsLib");
            _articlesXml = Path.Combine(_documentBasePath, "Articles.xml");
            // A new empty collection is made on every load, so a missing XML file yields an empty
            // tree.
            Roots = new ObservableCollection<Catalog>();
            if (File.Exists(_articlesXml))
            {
                XElement articlesXmlObject = XElement.Load(_articlesXml);
                // Only direct children of the root element that are named Catalog become top-level
                // nodes. Each one builds its own subtree through Catalog.FetchAsChild.
                foreach (var catalogXmlObject in articlesXmlObject.Elements("Catalog"))
                {
                    Roots.Add(Catalog.FetchAsChild(catalogXmlObject));
                }
            }
        }

        public void Save()
        {
            DalbetixServiceManager.LogServ.Info("MyDocsLib--保存文章树...");
            if (!Directory.Exists(_documentBasePath))
            {
                Directory.CreateDirectory(_documentBasePath);
            }
            if (!File.Exists(_articlesXml))
            {
                File.Create(_articlesXml).Close();
            }
            // The root element is named Articles. Each top-level catalog appends its own XML to
            // it, and Load reads those entries back.
            XElement Articles = new XElement("Articles");
            foreach (var catalog in Roots)
            {
                // Articles.Add is passed as the callback, and the catalog uses it to attach what
                // it writes.
                catalog.SaveToXml(Articles.Add);
            }
            Articles.Save(_articlesXml);
        }
        /// <summary>
        /// A nested catalog removes itself through Delete. A top-level catalog has no parent, so it
        /// is taken out of Roots instead.
        /// </summary>
        public void DelCatalog(Catalog catalog) {
            if(catalog.ParentCatalog!=null)
            {
                catalog.Delete();
            }
            else
            {
                Roots.Remove(catalog);
            }
        }
        /// <summary>
        /// The article's document file is deleted from disk if it exists, and then the article is
        /// detached from its parent's Childs. This requires ParentCatalog to be set.
        /// </summary>
        public void DelArticle(Article article) {
            if (File.Exists(article.DocumentPath))
            {
                File.Delete(article.DocumentPath);
            }
            article.ParentCatalog.Childs.Remove(article);
        }
    }
}
