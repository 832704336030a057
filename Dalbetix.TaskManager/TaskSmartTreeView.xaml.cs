using System.Windows.Controls;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// Interaction logic for TaskSmartTreeView.xaml
    /// </summary>
    public partial class TaskSmartTreeView : UserControl
    {
        public TaskSmartTreeView()
        {
            InitializeComponent();
        }
    }
}
