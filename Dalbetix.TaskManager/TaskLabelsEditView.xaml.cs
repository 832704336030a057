using System.Windows.Controls;

namespace Dalbetix.TaskManager
{
    /// <summary>
    /// Interaction logic for TaskLabelsEditView.xaml
    /// </summary>
    public partial class TaskLabelsEditView : UserControl
    {
        /// <summary>
        /// This class holds no behaviour beyond loading its XAML.
        /// </summary>
        public TaskLabelsEditView()
        {
            InitializeComponent();
        }        
    }
}
