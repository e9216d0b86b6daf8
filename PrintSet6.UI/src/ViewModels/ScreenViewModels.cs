// Screens of the program whose code is not part of this source. TypeToNameConverter names them
// for the breadcrumb, which needs only their types.
namespace PrintSet6.UI.ViewModels
{
    public class PrintersListViewModel : ViewModelBase { }

    public class AddPrinterViewModel : ViewModelBase { }

    public class ManagePrinterGroupsViewModel : ViewModelBase { }

    public class PrintLabelViewModel : ViewModelBase { }

    public class UpgradeFirmwareViewModel : ViewModelBase { }

    public class WirelessSetupWizardViewModel : ViewModelBase { }

    public class PreferenceViewModel : ViewModelBase { }

    public class LanguageViewModel : ViewModelBase { }
}

namespace PrintSet6.UI.ViewModels.AddFont
{
    public class AddFontViewModel : ViewModelBase { }
}

namespace PrintSet6.UI.ViewModels.AddImage
{
    public class AddImageViewModel : ViewModelBase { }
}

namespace PrintSet6.UI.ViewModels.PrinterCertificates
{
    public class AddCertificateViewModel : ViewModelBase { }
}
