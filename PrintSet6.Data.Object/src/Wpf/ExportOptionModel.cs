namespace PrintSet6.Data.Object.Wpf
{
    /// <summary>
    ///     导出选项Option Model
    /// </summary>
    public class ExportOptionModel
    {
        #region Public Properties

        /// <summary>
        ///     Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     IsChecked
        /// </summary>
        public bool IsChecked { get; set; }

        #endregion
    }
}
