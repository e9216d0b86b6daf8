/*
 * Produces a breadcrumb label for the bound view model by looking up its exact runtime type in a
 * fixed table of localized titles. Listed view models give their breadcrumb item's text; anything
 * else gives its own class name, and null gives "Unknown". Converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.UI.ViewModels;
using PrintSet6.UI.ViewModels.AddFont;
using PrintSet6.UI.ViewModels.AddImage;
using PrintSet6.UI.ViewModels.PrinterCertificates;
using PrintSet6.UI.ViewModels.PrinterTestLabelAndInformation;

namespace PrintSet6.UI.Converters
{
    public class TypeToNameConverter : IValueConverter
    {
        /// <summary>
        /// Built once, when the class is first used, and shared by every instance, so each resource
        /// string is read at that moment; only the printers list entry passes true as the second
        /// argument.
        /// </summary>
        private static readonly Dictionary<Type, BreadCrumbItem> ViewModelNames = new Dictionary<Type, BreadCrumbItem>
    {
        { typeof(PrintersListViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Tree_Printers, true) },
        { typeof(PrinterDetailsViewModel), new BreadCrumbItem(Resources.PrintSetResources.Printer_Details_BreadCrumb, false) },
        { typeof(AddPrinterViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_AddPrinter, false) },
        { typeof(ManagePrinterGroupsViewModel), new BreadCrumbItem(Resources.PrintSetResources.Manage_Printer_Group_BreadCrumb, false) },
        { typeof(AddFontViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_AddFont, false) },
        { typeof(FactoryResetViewModel), new BreadCrumbItem(Resources.PrintSetResources.Factory_Reset_BreadCrumb, false) },
        { typeof(PrintLabelViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_PQWizard, false) },
        { typeof(UpgradeFirmwareViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_UpgradeFirmware, false) },
        { typeof(TestLabelsAndInformationViewModel), new BreadCrumbItem(Resources.PrintSetResources.Print_Test_Labels_and_Information_Header, false) },
        { typeof(AddCertificateViewModel), new BreadCrumbItem(Resources.PrintSetResources.Add_Certificate_BreadCrumb, false) },
        { typeof(WirelessSetupWizardViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_WSWizard, false) },
        { typeof(AddImageViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_AddImage, false) },
        { typeof(PreferenceViewModel), new BreadCrumbItem(Resources.PrintSetResources.MainPage_Menu_Preferences, false) },
        { typeof(LanguageViewModel), new BreadCrumbItem(Resources.PrintSetResources.APWizard_Label_Language, false) },
    };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Check if the value is a ViewModel
            if (value is ViewModelBase viewModel && ViewModelNames.TryGetValue(viewModel.GetType(), out var breadCrumbItem))
            {
                // The label is whatever the breadcrumb item's ToString returns.
                return breadCrumbItem.ToString();
            }
            // Fallback: Return type name if not found
            return value?.GetType().Name ?? "Unknown";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
