/*
 * Holds the RSS category collection; its setter stores a new collection without raising any
 * property-change notification.
 */
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace Dalbetix.MyDocsLib
{
    public class RssManager : PropertyChangedBase
    {
        private ObservableCollection<RssCatagory> _rssCatagories;

        public ObservableCollection<RssCatagory> RssCatagories
        {
            get { return _rssCatagories; }
            set { _rssCatagories = value; }
        }
    }
}
