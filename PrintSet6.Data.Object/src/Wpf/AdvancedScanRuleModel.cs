/*
 * Bindable model for one advanced scan rule: an Id, a description, the chosen ScanType, an IP
 * range given as from and to strings, a broadcast value and an SNMP read community. Each setter
 * stores the value and then calls OnPropertyChanged with the property's name. It does not compare
 * with the old value, so assigning an unchanged value still notifies. The scan type's text is
 * derived from SelectedScanType rather than read from a field.
 */
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf;

public class AdvancedScanRuleModel : ModelBase
{
    #region Field

    private Guid _id;
    private string _description;
    private ScanType _selectedScanType;
    private string _scanTypeDescription;
    private string _ipRangeTo;
    private string _ipRangeFrom;
    private string _broadcast;
    private string _snmpReadCommunity;

    #endregion

    #region Properties

    public Guid Id
    {
        get => _id;
        set
        {
            _id = value;

            OnPropertyChanged("Id");
        }
    }

    public string Description
    {
        get => _description;
        set
        {
            _description = value;

            OnPropertyChanged("Description");
        }
    }

    public ScanType SelectedScanType
    {
        get => _selectedScanType;
        set
        {
            _selectedScanType = value;

            OnPropertyChanged("SelectedScanType");
            // ScanTypeDescription is computed from SelectedScanType, so its change is announced
            // here as well; without this second call, bound views would keep showing the old
            // description.
            OnPropertyChanged("ScanTypeDescription");
        }
    }

    public string ScanTypeDescription
    {
        // Recomputed through EnumHelper.GetDescription on every read, so it always follows the
        // current SelectedScanType.
        get => EnumHelper.GetDescription(SelectedScanType);
        set
        {
            _scanTypeDescription = value;

            OnPropertyChanged("ScanTypeDescription");
        }
    }

    public string IpRangeTo
    {
        get => _ipRangeTo;
        set
        {
            _ipRangeTo = value;

            OnPropertyChanged("IpRangeTo");
        }
    }

    public string IpRangeFrom
    {
        get => _ipRangeFrom;
        set
        {
            _ipRangeFrom = value;

            OnPropertyChanged("IpRangeFrom");
        }
    }

    public string Broadcast
    {
        get => _broadcast;
        set
        {
            _broadcast = value;

            OnPropertyChanged("Broadcast");
        }
    }

    public string SNMPReadCommunity
    {
        get => _snmpReadCommunity;
        set
        {
            _snmpReadCommunity = value;

            OnPropertyChanged("SNMPReadCommunity");
        }
    }

    #endregion
}
