/*
 * Exposes a read-only header and file name pair.
 */
namespace PrintSet6.UI.ViewModels.AddFont
{
    public interface IFontCommandLanguageAttributeViewModel
    {
        string Header { get; }

        string FileName { get; }
    }
}
