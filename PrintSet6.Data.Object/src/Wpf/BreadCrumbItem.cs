/*
 * Breadcrumb entry whose ToString supplies its display text. Only IsEnabled raises change
 * notifications; Name, IsFirstItem and Type are plain auto-properties.
 */
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf
{
    /// <summary>
    ///     面包屑控件
    /// </summary>
    public class BreadCrumbItem : ModelBase
    {
        #region Field

        bool isEnabled;
        #endregion

        #region Properties

        /// <summary>
        ///     按钮名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     标识是否为第一个按钮
        /// </summary>
        public bool IsFirstItem { get; set; }

        /// <summary>
        ///     按钮类型
        /// </summary>
        public object Type { get; set; }

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsEnabled { get => isEnabled; set { isEnabled = value; OnPropertyChanged("IsEnabled"); } }

        #endregion


        #region Constructors

        /// <summary>
        ///     构造函数
        /// </summary>
        public BreadCrumbItem()
        {
        }

        /// <summary>
        ///     构造函数
        /// </summary>
        public BreadCrumbItem(string name, bool isFirstItem)
        {
            Name = name;
            // IsFirstItem decides whether ToString adds the separator.
            IsFirstItem = isFirstItem;
        }

        #endregion


        #region Public

        #region Override function

        /// <summary>
        ///     文本内容
        /// </summary>
        public override string ToString()
        {
            // The first item is shown bare and every later one gets a " / " prefix, so a first
            // item "Home" followed by "Setup" renders in sequence as "Home / Setup".
            if (IsFirstItem) return Name;
            return " / " + Name;
        }

        #endregion

        #endregion
    }
}
