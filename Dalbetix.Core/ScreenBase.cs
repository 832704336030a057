using System.ComponentModel;
using System.Windows;
using Caliburn.Micro;

namespace Dalbetix.Core
{
    /// <summary>
    /// A Caliburn screen over a model; its view is made once by <see cref="CreateView"/>.
    /// </summary>
    public abstract class ScreenBase<T> : Screen
    {
        private T _model;
        private object _view;

        public T Model
        {
            get { return _model; }
            set
            {
                _model = value;
                NotifyOfPropertyChange("Model");
            }
        }

        protected abstract object CreateView();

        public override object GetView(object context = null)
        {
            return _view ?? (_view = CreateView());
        }

        /// <summary>
        /// Closes the dialog that shows this screen, with the given result.
        /// </summary>
        public void TryClose(bool dialogResult)
        {
            Window.GetWindow((DependencyObject)GetView()).DialogResult = dialogResult;
        }
    }

    /// <summary>
    /// A screen shown as a document tab; its content is the bound view.
    /// </summary>
    public abstract class DocumentPanelBase<T> : ScreenBase<T>, IDocumentPanel
    {
        private bool _bound;

        protected DocumentPanelBase(T model)
        {
            Model = model;
        }

        public object Content
        {
            get
            {
                if (!_bound)
                {
                    _bound = true;
                    ViewModelBinder.Bind(this, (DependencyObject)GetView(), null);
                }
                return GetView();
            }
        }

        public string Caption
        {
            get { return DisplayName; }
        }

        public virtual bool IsVaild
        {
            get { return true; }
        }

        public virtual bool IsDirty
        {
            get { return false; }
        }

        public abstract void Cancel();

        public abstract void PreViewClose(object sender, CancelEventArgs e);

        public abstract void Save();

        public override void NotifyOfPropertyChange([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.NotifyOfPropertyChange(propertyName);
            if (propertyName == "DisplayName")
            {
                base.NotifyOfPropertyChange("Caption");
            }
        }
    }
}
