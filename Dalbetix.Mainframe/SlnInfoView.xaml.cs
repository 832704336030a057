/*
 * Code-behind whose constructor only loads the XAML-defined content.
 */
namespace Dalbetix.Mainframe
{
    /// <summary>
    /// SlnInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class SlnInfoView
    {
        public SlnInfoView()
        {
            InitializeComponent();
        }
    }

}
