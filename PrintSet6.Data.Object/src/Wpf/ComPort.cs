/*
 * Bindable pair of a serial port name and its activity status, both kept as strings. Each setter
 * stores the value and calls OnPropertyChanged with the property name.
 */
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf;
/// <summary>
///     串号信息
/// </summary>
public class ComPort : ModelBase
{
    #region Field

    private string _portName;
    private string _activeStatus;

    #endregion

    #region Properties
    public string PortName
    {
        get => _portName;
        set
        {
            _portName = value;

            OnPropertyChanged("PortName");
        }
    }
    public string ActiveStatus
    {
        get => _activeStatus;
        set
        {
            _activeStatus = value;

            OnPropertyChanged("ActiveStatus");
        }
    }
    #endregion
}
