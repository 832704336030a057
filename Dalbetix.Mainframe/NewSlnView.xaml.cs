/*
 * Code-behind for a view with a password box; the change handler updates the box's selection after
 * each edit.
 */
using System.Windows;

namespace Dalbetix.Mainframe
{
    /// <summary>
    /// NewSlnView.xaml 的交互逻辑
    /// </summary>
    public partial class NewSlnView
    {
        public NewSlnView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Both positions equal the current length, for example 5 and 5 after five characters.
            PasswordBoxHelper.SetPasswordBoxSelection(PwdBox, PwdBox.Password.Length, PwdBox.Password.Length);
        }
    }
}
