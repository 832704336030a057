using Caliburn.Micro;

namespace Dalbetix.Mainframe
{
    /// <summary>
    /// The main frame's view model; the frame's content comes from the workbench service.
    /// </summary>
    public class MainframeViewModel : Screen
    {
        public MainframeViewModel()
        {
            DisplayName = "Dalbetix";
        }
    }
}
