/*
 * Code-behind for a WPF view whose layout is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Dalbetix.Mainframe
{
    public partial class OpenSlnView
    {
        public OpenSlnView()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
