// Stand-in for Caliburn.Micro's WPF window manager: shows a view model's view as a modal dialog. The
// view comes from the view model's IViewAware.GetView(context); a view that is not a Window is put
// into one titled with the view model's DisplayName. The dialog closes when the view model sets the
// DialogResult of Window.GetWindow(view).
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null);
    }

    public class WindowManager : IWindowManager
    {
        public bool? ShowDialog(object rootModel, object context = null)
        {
            var view = ((IViewAware)rootModel).GetView(context);
            var window = view as Window;
            if (window == null)
            {
                var named = rootModel as IHaveDisplayName;
                window = new Window
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = named != null ? named.DisplayName : string.Empty
                };
            }
            window.Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            ViewModelBinder.Bind(rootModel, (DependencyObject)view, context);
            return window.ShowDialog();
        }
    }
}
