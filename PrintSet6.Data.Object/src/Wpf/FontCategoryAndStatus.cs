/*
 * Both font enums start at 1, so default zero names neither.
 */
namespace PrintSet6.Data.Object.Wpf
{
    public enum FontCategory
    {
        Computer = 1,
        Printer = 2,
    }

    public enum FontStatus
    {
        Resident = 1,
        CustomerDownloaded = 2,
    }
}
