/*
 * Lazily creates a single shared instance that owns one ArticleManager. Since the ArticleManager
 * constructor subscribes to solution open and close events, the article tree starts following
 * solutions only after Instance is first read.
 */
using System.Windows;
using ICSharpCode.Core;
using Dalbetix.Core;
namespace Dalbetix.MyDocsLib
{
    public class MyDocsLibManager
    {
        private static MyDocsLibManager _myDocsLibManager = null;

        #region ArticleManager
        private ArticleManager _articleManager;
        public ArticleManager ArticleManager {
            get { return _articleManager; }
            private set { _articleManager = value; }
        }
        private MyDocsLibManager()
        {
            ArticleManager = new ArticleManager();
        }
        public static MyDocsLibManager Instance
        {
            get {
                if (_myDocsLibManager == null)
                {
                    _myDocsLibManager = new MyDocsLibManager();
                }
                return _myDocsLibManager;
            }
        }
        #endregion
    }
}
