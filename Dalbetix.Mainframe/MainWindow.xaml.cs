/*
 * Hosts the mainframe view in a DevExpress window and keeps the window's command bindings in step
 * with the shared DalbetixCommandService collection. The constructor copies the current bindings,
 * subscribes to later changes, then binds a new view model to the view through Caliburn.Micro.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Markup;
using Dalbetix.Core;
using Caliburn.Micro;
using DevExpress.Xpf.Core;

namespace Dalbetix.Mainframe
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : DXWindow
	{
		public MainframeView MainframeContent
		{
			get;
			private set;
		}

		public MainWindow()
		{
			InitializeComponent();
			CommandBindings.AddRange(DalbetixCommandService.CommandBindings);
			// Subscribing right after the copy keeps later additions and removals mirrored on this
			// window.
			DalbetixCommandService.CommandBindings.CollectionChanged += this.CommandBindingsCollectionChanged;
			var model = new MainframeViewModel();
			MainframeContent = new MainframeView();
			ViewModelBinder.Bind(model, MainframeContent, null);
			// The XAML binding on MainframeContent resolves against this window, once the view is set.
			DataContext = this;
		}

		private void CommandBindingsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Remove are mirrored; any other change action leaves this window's
			// bindings as they are.
			if (e.Action == NotifyCollectionChangedAction.Add)
				CommandBindings.AddRange(e.NewItems);
			else if (e.Action == NotifyCollectionChangedAction.Remove)
				foreach (CommandBinding binding in e.OldItems)
					CommandBindings.Remove(binding);
		}
	}
}
