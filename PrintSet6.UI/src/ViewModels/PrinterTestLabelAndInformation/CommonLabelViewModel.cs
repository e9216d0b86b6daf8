/*
 * Wraps a copied, observable list of test-label and information items for binding and exposes a
 * command that marks every item in it as checked.
 */
using PrintSet6.Data.Object.Wpf;
using PrintSet6.UI.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PrintSet6.UI.ViewModels.PrinterTestLabelAndInformation
{
    public class CommonLabelViewModel : ViewModelBase
    {
        private readonly PrinterModel _printerModel;
        public ObservableCollection<TestLabelAndInformationItem> TestLabelAndInformationItems { get; set; } = new ObservableCollection<TestLabelAndInformationItem>();
        public ICommand SelectAllCommand { get; set; }

        public CommonLabelViewModel(PrinterModel printerModel, List<TestLabelAndInformationItem> testLabelAndInformationItems)
        {
            _printerModel = printerModel;
            // Copies the passed list, replacing the initializer's empty collection; later adds or
            // removes on the caller's list aren't seen here, but the item objects are shared.
            TestLabelAndInformationItems = new ObservableCollection<TestLabelAndInformationItem>(testLabelAndInformationItems);
            SelectAllCommand = new RelayCommand(ExecuteSelectAllCommand, null);
        }

        public void ExecuteSelectAllCommand()
        {
            // Already-checked items are set again; an empty collection does nothing.
            foreach (var testLabelAndInformationItem in TestLabelAndInformationItems)
            {   
                testLabelAndInformationItem.IsChecked = true;
            }
        }
    }
}
