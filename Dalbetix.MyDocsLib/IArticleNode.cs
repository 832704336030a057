namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// A node of the document tree: a Catalog or an Article.
    /// </summary>
    public interface IArticleNode
    {
    }
}
