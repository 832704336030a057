/*
 * Rename dialog for a catalog that allows saving only while the catalog passes its validation
 * rules, then saves through the shared manager.
 */
#region
using System.ComponentModel;
using System.Windows;
using Dalbetix.Core;

#endregion

namespace Dalbetix.MyDocsLib
{
    public class ChangeTitleViewModel : ScreenBase<Catalog>
    {
        private bool _canSave = false;

        public ChangeTitleViewModel(Catalog model)
        {
            DisplayName = "修改标题";
            Model = model;
            CanSave = Model.IsValid;
            // Recomputes CanSave after every property change, so an empty title disables saving.
            Model.PropertyChanged += (sender, args) =>
            {
                CanSave = Model.IsValid;
            };
        }

        protected override object CreateView()
        {
            return new ChangeTitleView();
        }

        /// <summary>
        /// Caliburn.Micro treats this as the guard of Save by name, and the setter always raises a
        /// change notification.
        /// </summary>
        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                NotifyOfPropertyChange(()=> CanSave);
            }
        }

        public void Save()
        {
            MyDocsLibManager.Instance.ArticleManager.Save();
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
