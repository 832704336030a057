using System.Windows.Controls;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// Interaction logic for TaskInfoEditView.xaml
    /// </summary>
    public partial class TaskInfoEditView : UserControl
    {
        public TaskInfoEditView()
        {
            InitializeComponent();
        }
    }
}
