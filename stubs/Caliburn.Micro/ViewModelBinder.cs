// Stand-in for Caliburn.Micro's WPF ViewModelBinder: sets the view's DataContext, applies the action
// convention (a Button named like a parameterless public method of the view model calls it on Click,
// and its IsEnabled follows the view model's Can<Name> property, re-read on PropertyChanged) and
// attaches the view to an IViewAware view model.
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            var element = view as FrameworkElement;
            if (element != null)
            {
                element.DataContext = viewModel;
                foreach (var method in viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    var button = method.GetParameters().Length == 0 ? element.FindName(method.Name) as ButtonBase : null;
                    if (button == null)
                        continue;
                    button.Click += (sender, e) => method.Invoke(viewModel, null);
                    var guard = viewModel.GetType().GetProperty("Can" + method.Name);
                    if (guard == null)
                        continue;
                    button.IsEnabled = (bool)guard.GetValue(viewModel, null);
                    var notifier = viewModel as INotifyPropertyChanged;
                    if (notifier != null)
                        notifier.PropertyChanged += (sender, e) =>
                        {
                            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == guard.Name)
                                button.IsEnabled = (bool)guard.GetValue(viewModel, null);
                        };
                }
            }
            var viewAware = viewModel as IViewAware;
            if (viewAware != null)
                viewAware.AttachView(view, context);
        }
    }
}
