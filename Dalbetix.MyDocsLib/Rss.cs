/*
 * Model of an RSS feed built on managed properties. Each property is registered once per type as a
 * static PropertyInfo, and its value is stored and read through the base class's GetProperty and
 * SetProperty rather than in a backing field.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Csla;
using System.Timers;

namespace Dalbetix.MyDocsLib
{
    public class Rss : ModelBase<Rss>
    {
        /// <summary>
        /// The lambda only names the property to register. It is not called to read the value.
        /// </summary>
        public static readonly PropertyInfo<Guid> IdProperty =
            RegisterProperty(c => c.Id);
        public Guid Id
        {
            get { return GetProperty(IdProperty); }
            set { SetProperty(IdProperty, value); }
        }

        public static readonly PropertyInfo<string> TitleProperty =
           RegisterProperty(c => c.Title);
        public string Title
        {
            get { return GetProperty(TitleProperty); }
            set { SetProperty(TitleProperty, value); }
        }

        public static readonly PropertyInfo<string> DescriptionProperty =
           RegisterProperty(c => c.Description);
        public string Description
        {
            get { return GetProperty(DescriptionProperty); }
            set { SetProperty(DescriptionProperty, value); }
        }
        public static readonly PropertyInfo<string> LinkProperty =
           RegisterProperty(c => c.Link);
        public string Link
        {
            get { return GetProperty(LinkProperty); }
            set { SetProperty(LinkProperty, value); }
        }
        public static readonly PropertyInfo<string> CopyRightsProperty =
           RegisterProperty(c => c.CopyRights);
        public string CopyRights
        {
            get { return GetProperty(CopyRightsProperty); }
            set { SetProperty(CopyRightsProperty, value); }
        }
        public static readonly PropertyInfo<string> GeneratorProperty =
           RegisterProperty(c => c.Generator);
        public string Generator
        {
            get { return GetProperty(GeneratorProperty); }
            set { SetProperty(GeneratorProperty, value); }
        }

        /// <summary>
        /// Setting Items replaces the whole collection. Adding or removing entries changes the
        /// existing collection without going through SetProperty.
        /// </summary>
        public static readonly PropertyInfo<ObservableCollection<RssItem>> ItemsProperty =
           RegisterProperty(c => c.Items);
        public ObservableCollection<RssItem> Items
        {
            get { return GetProperty(ItemsProperty); }
            set { SetProperty(ItemsProperty, value); }
        }

        /// <summary>
        /// The constructor assigns nothing, so Items is not created here and has to be set by the
        /// caller before entries are added.
        /// </summary>
        public Rss()
        {
        }
    }}
