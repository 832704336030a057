using System.Windows;

namespace Dalbetix.Mainframe
{
    public partial class PwdInputView
    {
        /// <summary>
        /// Hides Window.DialogResult; setting it neither closes the window nor changes what
        /// ShowDialog returns.
        /// </summary>
        public bool DialogResult { get; set; }
        public string Password{ get; set; }

        public PwdInputView()
        {
            InitializeComponent();
            this.DialogResult = false;
        }

        private void OK(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            // Copied out so callers can still read it after Close.
            this.Password = this.tbPwd.Password;
            this.Close(); 
        }
    }
}
