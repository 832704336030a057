using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Dalbetix.Core
{
    /// <summary>
    /// Holds the WPF command bindings that the plug-ins register; the main window copies them and
    /// follows later changes.
    /// </summary>
    public static class DalbetixCommandService
    {
        // Typed as object so this class loads where WPF is missing (Mono): the start then stops in
        // InitCommandService, after the services before it have started.
        private static object _commandBindings;

        public static ObservableCollection<CommandBinding> CommandBindings
        {
            get { return (ObservableCollection<CommandBinding>)_commandBindings; }
        }

        public static void InitCommandService()
        {
            _commandBindings = new ObservableCollection<CommandBinding>();
        }
    }
}
