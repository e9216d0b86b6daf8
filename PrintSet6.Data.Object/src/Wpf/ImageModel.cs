using PrintSet6.Data.Object.Wpf.Base;
using System.Windows.Input;

namespace PrintSet6.Data.Object.Wpf
{
    /// <summary>
    ///     图片model
    /// </summary>
    public class ImageModel : ModelBase
    {
        #region Properties

        bool isChecked;
        public ICommand SelectedCheckbox { get; set; }


        /// <summary>
        ///     名字
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        ///     类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        ///     路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        ///     选中状态
        /// </summary>
        public bool IsChecked { get => isChecked;
            set {  isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        ///     状态
        /// </summary>
        public ImageStatus Status { get; set; }

        /// <summary>
        ///     LocalizedStatus
        /// </summary>
        public string LocalizedStatus { get; set; }

        /// <summary>
        ///     显示覆盖命令控件
        /// </summary>
        public bool IsResidentImage => Status == ImageStatus.Resident;

        #endregion
    }
}
