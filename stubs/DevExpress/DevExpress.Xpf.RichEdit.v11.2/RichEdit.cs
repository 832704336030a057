// Stand-in for DevExpress WPF rich edit (DevExpress.Xpf.RichEdit, .RichEdit.UI): the editor control
// with the bar manager it serves, its read-only switch and its document's text (loaded from and saved
// to a file as is), and the colour split button of its bars; no editing surface, nothing drawn, so
// ContentChanged is never raised here.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditControl : Control
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(RichEditControl));

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public BarManager BarManager { get; set; }

        public event EventHandler ContentChanged;

        private string _document = "";

        public void LoadDocument(string fileName)
        {
            _document = File.ReadAllText(fileName);
        }

        public void SaveDocument(string fileName)
        {
            File.WriteAllText(fileName, _document);
        }
    }
}

namespace DevExpress.Xpf.RichEdit.UI
{
    public class BarSplitButtonColorEditItem : BarSplitButtonItem
    {
    }
}
