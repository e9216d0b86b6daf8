/*
 * A named, checkable entry. Every IsChecked set raises the change notification, even when the
 * value does not change.
 */
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf;

public class TestLabelAndInformationItem : ModelBase
{
    private bool _isChecked;

    public string Name { get; set; }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            _isChecked = value;
            OnPropertyChanged("IsChecked");
        }
    }
}
