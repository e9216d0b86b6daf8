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
            // The list's elements are copied into a new collection, so items added to or removed
            // from the caller's list later are not shown, though the item objects themselves are
            // shared.
            TestLabelAndInformationItems = new ObservableCollection<TestLabelAndInformationItem>(testLabelAndInformationItems);
            // The null second argument is passed as the command's other delegate.
            SelectAllCommand = new RelayCommand(ExecuteSelectAllCommand, null);
        }

        public void ExecuteSelectAllCommand()
        {
            foreach (var testLabelAndInformationItem in TestLabelAndInformationItems)
            {   
                // This only sets the flag; it never clears one, so running it twice changes
                // nothing.
                testLabelAndInformationItem.IsChecked = true;
            }
        }
    }
}
