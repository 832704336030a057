/*
 * Holds one lazily created instance that owns a RoutedCommand. Static Requery exposes that command
 * for bindings, and the Excuted and CanExcute handlers have matching routed-event signatures.
 * CanExcuted is stored but never read by the handlers.
 */
using System.Windows.Input;
using DevExpress.Xpf.Docking;

namespace Dalbetix.Mainframe
{
    public class DocsCloseCmd
    {
        static DocsCloseCmd _instance;
        bool _canExcuted;
        RoutedCommand _requery;

        public static DocsCloseCmd Instance
        {
            get
            {
                // Built on first access. The private constructor leaves this as the only place an
                // instance is made.
                if (_instance == null)
                {
                    _instance = new DocsCloseCmd();
                }
                return _instance;
            }
        }

        public bool CanExcuted
        {
            get { return _canExcuted; }
            set { _canExcuted = value; }
        }

        DocsCloseCmd()
        {
            CanExcuted = true;
            // Requery always returns this same command object, named with DocsCloseCmd as its
            // owner type.
            _requery = new RoutedCommand("Docs Close Cmd", typeof(DocsCloseCmd));
        }

        public static RoutedCommand Requery
        {
            get
            {
                return Instance._requery;
            }
        }

        public void Excuted(object sender,ExecutedRoutedEventArgs e)
        {
             DocumentPanel dp =sender as DocumentPanel;
        }
        public void CanExcute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, whatever CanExcuted holds, so this handler never disables the command.
            e.CanExecute=true;
        }
    }
}
