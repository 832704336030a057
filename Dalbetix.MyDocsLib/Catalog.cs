/*
 * Models a folder node in the document library tree, whose Childs mix Catalog and Article nodes.
 * DoFetch rebuilds the subtree from nested XML elements and links each child back through
 * ParentCatalog. GetXml writes the same element names in the same nesting, so a fetch reproduces
 * what a save wrote.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Csla;
using System.Windows;
using Csla.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;

namespace Dalbetix.MyDocsLib
{
    [Serializable]
    public class Catalog : ModelBase<Catalog>, IArticleNode
    {
        /// <summary>
        /// This is not a registered property; the parent's DoFetch sets it, and it stays null for a
        /// top-level catalog.
        /// </summary>
        private Catalog _parentCatalog;
        public static readonly PropertyInfo<Guid> IdProperty = RegisterProperty<Guid>(c => c.Id);
        public static readonly PropertyInfo<string> TitleProperty = RegisterProperty<string>(c => c.Title);

        /// <summary>
        /// The collection is observable, so adding or removing children raises CollectionChanged
        /// for anything bound to it.
        /// </summary>
        public static readonly PropertyInfo<ObservableCollection<IArticleNode>> ChildsProperty =
            RegisterProperty<ObservableCollection<IArticleNode>>(c => c.Childs);

        public Catalog ParentCatalog
        {
            get { return _parentCatalog; }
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

        public ObservableCollection<IArticleNode> Childs
        {
            get { return GetProperty(ChildsProperty); }
            private set { SetProperty(ChildsProperty, value); }
        }

        /// <summary>
        /// Only detaches this node from its parent's Childs and does not call the base Delete; a
        /// catalog without a parent is left as it is.
        /// </summary>
        public override void Delete()
        {
            if (ParentCatalog != null)
            {
                ParentCatalog.Childs.Remove(this);
            }
        }

        protected override void DoCreate(object createParam)
        {
            base.DoCreate(createParam);
            using (BypassPropertyChecks)
            {
                Id = Guid.NewGuid();
                Title = "";
                Childs = new ObservableCollection<IArticleNode>();
                ParentCatalog = null;
            }
        }

        protected override void DoFetch(object fetchParam)
        {
            base.DoFetch(fetchParam);
            using (BypassPropertyChecks)
            {
                var xe = fetchParam as XElement;
                Title = xe.Attribute("Title").Value;
                Id = Guid.Parse(xe.Attribute("Id").Value);
                Childs = new ObservableCollection<IArticleNode>();
                // Elements named "Catalog" or "Article" are fetched as children and given this
                // catalog as parent, so path lookups can walk upward. Any other name leaves child
                // null, and that null is still added to Childs; GetXml later skips it because it
                // matches neither type.
                foreach (var element in xe.Elements())
                {
                    IArticleNode child = null;
                    if (element.Name == "Catalog")
                    {
                        child = FetchAsChild(element);
                        (child as Catalog).ParentCatalog = this;
                    }
                    else if (element.Name == "Article")
                    {
                        child = ModelBase<Article>.FetchAsChild(element);
                        (child as Article).ParentCatalog = this;
                    }
                    Childs.Add(child);
                }
            }
            this.DataPortal_Update();
        }

        private XElement GetXml()
        {
            var xml = new XElement("Catalog",
                                   new XAttribute("Title", Title),
                                   new XAttribute("Id", Id.ToString())
                );
            // Children are written in collection order, and each one appends its own element into
            // this one through xml.Add.
            foreach (var child in Childs)
            {
                if (child is Catalog)
                {
                    (child as Catalog).SaveToXml(xml.Add);
                }
                else if (child is Article)
                {
                    (child as Article).SaveToXml(xml.Add);
                }
            }
            return xml;
        }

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
            // Adds an error without naming a property, unlike the article rule, whenever Title is
            // null or empty.
            var TitleRule = new Lambda(TitleProperty, (t) =>
                                                          {
                                                              var catalog = t.Target as Catalog;
                                                              if (String.IsNullOrEmpty(catalog.Title))
                                                              {
                                                                  t.AddErrorResult("目录名不能为空");
                                                              }
                                                          });
            BusinessRules.AddRule(TitleRule);
        }

        /// <summary>
        /// Uses the same upward walk as Article's path, so it lists the ancestors' titles but not
        /// this catalog's own. Example: a catalog under B, which sits under A, gives "我的知识库/A/B/".
        /// </summary>
        public string GetPath()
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
    }
}
