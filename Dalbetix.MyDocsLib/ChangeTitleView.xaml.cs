namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// Interaction logic for ChangeTitleView.xaml
    /// </summary>
    public partial class ChangeTitleView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// This only loads the XAML; Caliburn.Micro conventions match the button names Save and
        /// Cancel.
        /// </summary>
        public ChangeTitleView()
        {
            InitializeComponent();
        }
    }
}
