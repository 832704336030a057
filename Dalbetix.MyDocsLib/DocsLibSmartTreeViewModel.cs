/*
 * Screen for the library tree, bound to the shared MyDocsLibManager instance and creating a
 * DocsLibSmartTreeView.
 */
using Caliburn.Micro;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    public class DocsLibSmartTreeViewModel : ScreenBase<MyDocsLibManager>
    {
        public DocsLibSmartTreeViewModel()
        {
            Model = MyDocsLibManager.Instance;
            DisplayName = "我的知识库";
        }

        protected override object CreateView()
        {
            return new DocsLibSmartTreeView();
        }
    }
}
