/*
 * Image status starts at 1, so default zero names no member.
 */
namespace PrintSet6.Data.Object.Wpf
{
    public enum ImageStatus
    {
        Resident = 1,
        CustomerDownloaded = 2,
    }
}
