using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.RichEdit;
using ICSharpCode.Core;

namespace Dalbetix.Core
{
    /// <summary>
    /// The main window's state: open documents, the focused one and its editor, extra bar items,
    /// and the pads that the add-ins list under <see cref="PadsPath"/>.
    /// </summary>
    public class DalbetixWorkBenchService : PropertyChangedBase
    {
        public const string PadsPath = "Dalbetix/Workbench/Pads";

        private RichEditControl _focusedRichEditControl;
        private IDocumentPanel _focusedDocumentPanel;

        internal DalbetixWorkBenchService()
        {
            BarItems = new List<BarItem>();
            DocumentPanels = new ObservableCollection<IDocumentPanel>();
            Pads = AddInTree.BuildItems<WorkbenchPadDiscriptor>(PadsPath, this, false)
                .Select(pad => pad.Codon.AddIn.CreateObject(pad.Codon.Properties["class"])).ToList();
        }

        public List<BarItem> BarItems { get; private set; }

        public ObservableCollection<IDocumentPanel> DocumentPanels { get; private set; }

        /// <summary>
        /// The pads' view models, in the order of their codons.
        /// </summary>
        public List<object> Pads { get; private set; }

        public RichEditControl FocusedRichEditControl
        {
            get { return _focusedRichEditControl; }
            set
            {
                _focusedRichEditControl = value;
                NotifyOfPropertyChange("FocusedRichEditControl");
            }
        }

        public IDocumentPanel FocusedDocumentPanel
        {
            get { return _focusedDocumentPanel; }
            set
            {
                _focusedDocumentPanel = value;
                NotifyOfPropertyChange("FocusedDocumentPanel");
            }
        }

        /// <summary>
        /// Removes the open document whose hash code is given.
        /// </summary>
        public static void CloseDocument(int hashCode)
        {
            var panels = DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels;
            var panel = panels.FirstOrDefault(p => p.GetHashCode() == hashCode);
            if (panel != null)
            {
                panels.Remove(panel);
            }
        }
    }
}
