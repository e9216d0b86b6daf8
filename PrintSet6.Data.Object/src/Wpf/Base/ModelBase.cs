/*
 * Base for bindable models: OnPropertyChanged tells listeners that the named property changed.
 */
using System.ComponentModel;

namespace PrintSet6.Data.Object.Wpf.Base;

public class ModelBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
