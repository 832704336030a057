/*
 * Builds the docking shell from the workbench service and keeps it in step with that service. The
 * constructor adds the service's bar items to the ribbon and wraps each pad in a left-side layout
 * panel. It also wraps each document panel in a tab and tracks later additions and removals. Two
 * PropertyChanged handlers point the shared bar manager at the focused editor and select the tab
 * of the focused document. Focus events on each tab write FocusedDocumentPanel back to the
 * service, which in turn drives that tab selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Dalbetix.Core;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;

namespace Dalbetix.Mainframe
{
    /// <summary>
    /// MainframeView.xaml 的交互逻辑
    /// </summary>
    public partial class MainframeView : UserControl
    {
        private ICommand _docCloseCmd = new DocCloseCmd();

        public MainframeView()
        {
            InitializeComponent();
            #region 绑定 DxBarManager

            // Bar items from the workbench service are added after InitializeComponent, next to
            // those declared in XAML, and shown in the ribbon's workbench group.
            foreach (var bar in DalbetixServiceManager.DalbetixWorkBenchService.BarItems)
            {
                DxBarManager.Items.Add(bar);
                grpWorkbench.ItemLinks.Add(bar);
            }

            DalbetixServiceManager.DalbetixWorkBenchService.PropertyChanged += (sender, args) =>
                {
                    // When no editor has focus, the ribbon's bar manager falls back to the default
                    // rich edit control declared in XAML.
                    if (args.PropertyName == "FocusedRichEditControl")
                    {
                        if (DalbetixServiceManager.DalbetixWorkBenchService.FocusedRichEditControl != null)
                        {
                            DalbetixServiceManager.DalbetixWorkBenchService.FocusedRichEditControl.BarManager = DxBarManager;
                        }
                        else
                        {
                            RECDefaultRichEditControl.BarManager = DxBarManager;
                        }
                    }
                };
            #endregion

            DalbetixServiceManager.DalbetixWorkBenchService.PropertyChanged += (sender, args) =>
                {
                    if(args.PropertyName == "FocusedDocumentPanel")
                    {
                        // Tabs are matched by reference on DataContext, which AddDocumentPanel
                        // sets to the wrapped IDocumentPanel; if none matches, the selected tab is
                        // left unchanged.
                        foreach (BaseLayoutItem item in this.documentContainer.Items)
                        {
                            if (item.DataContext == DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel)
                            {
                                this.documentContainer.SelectedTabIndex = this.documentContainer.Items.IndexOf(item);
                                break;
                            }
                        }
                    }
                };
            foreach (var pad in DalbetixServiceManager.DalbetixWorkBenchService.Pads)
            {
                // Each pad must implement IViewAware; its view is then bound to the pad by
                // Caliburn so view conventions apply.
                var view = (DependencyObject)((IViewAware)pad).GetView();
                ViewModelBinder.Bind(pad, view, null);
                var padPanel = new LayoutPanel { DataContext = pad, Content = view };
                // The caption binds to the pad's DisplayName because the pad is this panel's
                // DataContext.
                padPanel.SetBinding(BaseLayoutItem.CaptionProperty, new Binding("DisplayName"));
                this.leftTabContainer.Items.Add(padPanel);
            }
            // Panels already in the collection are added here; later ones arrive through the
            // CollectionChanged handler below.
            foreach (var doc in DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels)
            {
                this.AddDocumentPanel(doc);
            }
            DalbetixServiceManager.DalbetixWorkBenchService.DocumentPanels.CollectionChanged += (sender, args) =>
                {
                    // Only Add and Remove are handled; Replace, Move and Reset actions leave the
                    // tabs as they are.
                    if (args.Action == NotifyCollectionChangedAction.Add)
                    {
                        foreach (IDocumentPanel docPanel in args.NewItems)
                        {
                            this.AddDocumentPanel(docPanel);
                        }
                    }
                    else if(args.Action == NotifyCollectionChangedAction.Remove)
                    {
                        foreach (IDocumentPanel docPanel in args.OldItems)
                        {
                            foreach (BaseLayoutItem item in this.documentContainer.Items)
                            {
                                if (item.DataContext == docPanel)
                                {
                                    // The break stops enumeration right after the container's
                                    // items change, so the enumerator is not reused, and only the
                                    // first matching tab is removed.
                                    this.documentContainer.Remove(item);
                                    break;
                                }
                            }
                        }
                    }
                };
        }

        private void AddDocumentPanel(IDocumentPanel panel)
        {
            DevExpress.Xpf.Docking.DocumentPanel ddp = new DevExpress.Xpf.Docking.DocumentPanel();
            ddp.DataContext = panel;
            ddp.SetBinding(DevExpress.Xpf.Docking.BaseLayoutItem.CaptionProperty, new Binding("Caption"));
            ddp.Content = panel.Content;
            ddp.CloseCommand = new DocCloseCmd();
            this.documentContainer.Items.Add(ddp);
            // Closing a tab removes the layout item from the container instead of hiding it.
            this.documentContainer.ClosingBehavior = ClosingBehavior.ImmediatelyRemove;
            ddp.GotFocus += (sender, args) =>
            {
                // GotFocus is a routed event, so focus moving into the panel's content also marks
                // this document as focused.
                DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = (sender as DevExpress.Xpf.Docking.DocumentPanel).DataContext as IDocumentPanel;
            };
            ddp.LostFocus += (sender, args) =>
            {
                DalbetixServiceManager.DalbetixWorkBenchService.FocusedDocumentPanel = null;
            };
            // Focusing the new tab raises GotFocus, which makes it the service's focused document.
            ddp.Focus();
        }
    }
}
