using System.ComponentModel;
using System.IO;
using Dalbetix.Core;

namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// An article open as a document tab; read-only unless IsEditMode.
    /// </summary>
    public class ArticleViewModel : DocumentPanelBase<Article>
    {
        private bool _isEditMode;

        public ArticleViewModel(Article model)
            : base(model)
        {
            DisplayName = model.Title;
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                NotifyOfPropertyChange(() => IsEditMode);
            }
        }

        public override bool IsVaild
        {
            get { return Model.IsValid; }
        }

        public override bool IsDirty
        {
            get { return Model.IsDirty; }
        }

        public override void Cancel()
        {

        }

        public override void PreViewClose(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// The tree is saved first, which creates the documents folder, then the document itself.
        /// </summary>
        public override void Save()
        {
            MyDocsLibManager.Instance.ArticleManager.Save();
            (GetView() as ArticleView).RECArticle.SaveDocument(Model.DocumentPath);
        }

        protected override object CreateView()
        {
            ArticleView view = new ArticleView();
            if (File.Exists(Model.DocumentPath))
            {
                view.RECArticle.LoadDocument(Model.DocumentPath);
            }
            // Subscribed after the load, so only the user's edits make the article dirty.
            view.RECArticle.ContentChanged += (sender, args) => Model.MakeDirty();
            return view;
        }
    }
}
