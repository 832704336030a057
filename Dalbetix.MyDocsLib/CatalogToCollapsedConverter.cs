/*
 * Provides one-way WPF value converters for tree items. One shows an element only for Catalog
 * nodes, and the other maps a node to its Id. ConvertBack throws in both, so they suit one-way
 * bindings only.
 */
#region

using System;
using System.Windows;

#endregion


namespace Dalbetix.MyDocsLib
{
    public class CatalogToCollapsedConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a Catalog collapses, including null and Article.
            if (value is Catalog)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    public class ArticleNodeToIdConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Returns a boxed Guid for a Catalog or an Article and an empty string for anything else,
        /// so the result type depends on the input.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var catalog = value as Catalog;
            if (catalog != null)
                return catalog.Id;
            else
            {
                var article = value as Article;
                if (article != null)
                    return article.Id;
                else
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
