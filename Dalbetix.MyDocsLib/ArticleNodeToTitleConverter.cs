/*
 * A one-way binding converter that turns a tree node into its display title. It returns the Title
 * of a Catalog or an Article, and the fixed text "Err-Undefined!" for anything else, null
 * included.
 */
using System;
using System.Windows.Data;

namespace Dalbetix.MyDocsLib
{
    public class ArticleNodeToTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Catalog catalog = value as Catalog;
            if (catalog != null)
                return catalog.Title;
            Article article = value as Article;
            if (article != null)
                return article.Title;
            return "Err-Undefined!";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Because ConvertBack throws, this converter only works in one-way bindings.
            throw new NotImplementedException();
        }


    }
}
