using System.Reflection;
using System.Windows.Controls;

namespace Dalbetix.Mainframe
{
    public static class PasswordBoxHelper
    {
        /// <summary>
        /// Sets the caret or selection of a password box, whose Select method is not public.
        /// </summary>
        public static void SetPasswordBoxSelection(PasswordBox passwordBox, int start, int length)
        {
            passwordBox.GetType().GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(passwordBox, new object[] { start, length });
        }
    }
}
