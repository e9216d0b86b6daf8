using System.Runtime.CompilerServices;
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.UI.ViewModels
{
    /// <summary>
    /// Base of every screen and modal view model.
    /// </summary>
    public class ViewModelBase : ModelBase
    {
        /// <summary>
        /// Stores the value and notifies only when it changed; returns whether it did.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
