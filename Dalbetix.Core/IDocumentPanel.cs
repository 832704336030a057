namespace Dalbetix.Core
{
    /// <summary>
    /// A document shown as a tab in the main window's document area.
    /// </summary>
    public interface IDocumentPanel
    {
        object Content { get; }
        string Caption { get; }
        bool IsVaild { get; }
        bool IsDirty { get; }
        void Save();
    }
}
