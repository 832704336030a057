/*
 * Models one article in the document library tree as a CSLA-backed object. DoCreate fills in
 * defaults, DoFetch reads values from an XML element, and SaveToXml writes them back. The owning
 * Catalog sets ParentCatalog, and CatalogPath walks that chain upward through GetPath. The
 * document file location comes from the Id and the current solution's temp directory, not from the
 * XML.
 */
#region

using System;
using System.IO;
using System.Xml.Linq;
using Dalbetix.Core;
using Csla;
using Csla.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;

#endregion

namespace Dalbetix.MyDocsLib
{
    [Serializable]
    public class Article : ModelBase<Article>, IArticleNode
    {
        public static readonly PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(c => c.Id);
        public static readonly PropertyInfo<string> TitleProperty = RegisterProperty<string>(c => c.Title);
        public static readonly PropertyInfo<string> LabelsProperty = RegisterProperty<string>(c => c.Labels);
        public static readonly PropertyInfo<DateTime> CreateDTProperty = RegisterProperty<DateTime>(c => c.CreateDT);
        public static readonly PropertyInfo<DateTime> UpdateDTProperty = RegisterProperty<DateTime>(c => c.UpdateDT);
        public static readonly PropertyInfo<int> PreviewCountProperty = RegisterProperty<int>(c => c.PreviewCount);
        public static readonly PropertyInfo<string> CatalogPathProperty = RegisterProperty<string>(c => c.CatalogPath);
        /// <summary>
        /// This is a plain field, not a registered property, so CSLA does not track it; the parent
        /// Catalog's DoFetch fills it in.
        /// </summary>
        private Catalog _parentCatalog;

        public Catalog ParentCatalog
        {
            get { return _parentCatalog;}
            set { _parentCatalog = value; }
        }

        public Guid Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        public string Title
        {
            get { return GetProperty(TitleProperty); }
            set { SetProperty(TitleProperty, value); }
        }

        public string Labels
        {
            get { return GetProperty(LabelsProperty); }
            set { SetProperty(LabelsProperty, value); }
        }

        public DateTime CreateDT
        {
            get { return GetProperty(CreateDTProperty); }
            set { SetProperty(CreateDTProperty, value); }
        }

        public DateTime UpdateDT
        {
            get { return GetProperty(UpdateDTProperty); }
            set { SetProperty(UpdateDTProperty, value); }
        }

        public int PreviewCount
        {
            get { return GetProperty(PreviewCountProperty); }
            set { SetProperty(PreviewCountProperty, value); }
        }

        /// <summary>
        /// The value is computed on every read by GetPath; the private setter only loads the
        /// registered field, and the getter never reads that field.
        /// </summary>
        public string CatalogPath
        {
            get
            {
                return GetPath();
            }
            private set { LoadProperty(CatalogPathProperty, value); }
        }

        protected override void DoCreate(object createParam)
        {
            base.DoCreate(createParam);
            // BypassPropertyChecks lets these defaults be assigned without running the title rule
            // or authorization checks on each setter.
            using (BypassPropertyChecks)
            {
                Id = Guid.NewGuid();
                Title = "未命名文章";
                ParentCatalog = null;
                CreateDT = DateTime.Now;
                UpdateDT = DateTime.Now;
                Labels = "";
                PreviewCount = 0;
                // The .mht file name is the new Id, so each article gets its own file; this relies
                // on CurrentSln being set.
                DocumentPath = Path.Combine(DalbetixServiceManager.DalbetixSlnService.CurrentSln.TempDir,"Date_MyDocsLib",Id + ".mht");
            }
        }

        protected override void DoFetch(object fetchParam)
        {
            base.DoFetch(fetchParam);
            using (BypassPropertyChecks)
            {
                // Expects the element GetXml produces; a different fetchParam type or a missing
                // attribute makes the .Value or Parse calls below throw.
                var xe = fetchParam as XElement;
                Id = Guid.Parse(xe.Attribute("Id").Value);
                Title = xe.Attribute("Title").Value;
                CreateDT = DateTime.Parse(xe.Attribute("CreateDT").Value);
                UpdateDT = DateTime.Parse(xe.Attribute("UpdateDT").Value);
                Labels = xe.Attribute("Labels").Value;
                PreviewCount = Int32.Parse(xe.Attribute("PreviewCount").Value);
                // DocumentPath is not stored in the XML, so it is rebuilt from the Id exactly as
                // DoCreate builds it.
                DocumentPath = Path.Combine(DalbetixServiceManager.DalbetixSlnService.CurrentSln.TempDir, "Date_MyDocsLib", Id + ".mht");
            }
            DataPortal_Update();
        }

        private XElement GetXml()
        {
            return new XElement("Article",
                                   new XAttribute("Id", Id),
                                   new XAttribute("Title", Title),
                                   new XAttribute("Labels", Labels),
                                   new XAttribute("CreateDT", CreateDT.ToString("o")),
                                   new XAttribute("UpdateDT", UpdateDT.ToString("o")),
                                   new XAttribute("PreviewCount", PreviewCount)
                );
        }

        /// <summary>
        /// Takes a callback rather than returning the element, so a parent Catalog can pass its
        /// XElement.Add and nest this article inside itself; the data-portal child update runs
        /// before the XML is built.
        /// </summary>
        public void SaveToXml(Action<XElement> Save)
        {
            DataPortal.UpdateChild(this);
            Save(GetXml());
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            AddTitleRule();
        }

        private void AddTitleRule()
        {
            // Records an error on TitleProperty whenever Title is null or empty, which keeps the
            // article invalid until it has a title.
            var TitleRule = new Lambda(TitleProperty, (t) =>
                                                           {
                                                               var article = t.Target as Article;
                                                               if (String.IsNullOrEmpty(article.Title))
                                                               {
                                                                   t.AddErrorResult(TitleProperty, "标题不能为空！");
                                                               }
                                                           });
            BusinessRules.AddRule(TitleRule);
        }

        private string _documentPath;

        public string DocumentPath
        {
            get { return _documentPath; }
            private set { _documentPath = value; }
        }

        /// <summary>
        /// Prepends each ancestor's title while moving outward from the nearest parent. Example:
        /// parent B whose parent is A gives "B/", then "A/B/", and the prefix makes "我的知识库/A/B/".
        /// With no parent, the result is the prefix alone, ending in a slash.
        /// </summary>
        private string GetPath()
        {
            var path = "";
            var catalog = ParentCatalog;
            while (catalog != null)
            {
                path = catalog.Title + "/" + path;
                catalog = catalog.ParentCatalog;
            }
            path = "我的知识库/" + path;
            return path;
        }

        /// <summary>
        /// Exposes the protected MarkDirty so code outside the class can flag the article as
        /// changed.
        /// </summary>
        public void MakeDirty()
        {
            MarkDirty();
        }
    }
}
