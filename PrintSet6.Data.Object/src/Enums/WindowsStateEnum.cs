/*
 * Lists three window states; Minimized is the default zero value.
 */
namespace PrintSet6.Data.Object.Enums
{
    public enum WindowsStateEnum
    {
        Minimized,
        Maximized,
        Normal
    }
}
