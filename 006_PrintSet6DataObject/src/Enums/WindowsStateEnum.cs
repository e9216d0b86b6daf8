namespace PrintSet6.Data.Object.Enums
{
    /// <summary>
    /// Members use default values 0 to 2, so reordering them changes each value.
    /// </summary>
    public enum WindowsStateEnum
    {
        Minimized,
        Maximized,
        Normal
    }
}
