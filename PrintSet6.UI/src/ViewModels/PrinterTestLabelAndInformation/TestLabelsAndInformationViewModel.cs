/*
 * Splits the printer's test label list into items and hands them, with the printer, to a
 * CommonLabelViewModel.
 */
using PrintSet6.Data.Object.Wpf;

namespace PrintSet6.UI.ViewModels.PrinterTestLabelAndInformation
{
    /// <summary>
    /// The printer's test labels (PrinterTestLabels, a comma-separated list) to tick.
    /// </summary>
    public class TestLabelsAndInformationViewModel : ViewModelBase
    {
        public CommonLabelViewModel TestLabels { get; }

        public TestLabelsAndInformationViewModel(PrinterModel printerModel)
        {
            // For example "A, ,B" gives A and B, since blanks are trimmed and dropped; a missing
            // list gives no items.
            var labels = (printerModel.PrintSet?.PrinterTestLabels?.Labels ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            TestLabels = new CommonLabelViewModel(printerModel, labels.Select(label => new TestLabelAndInformationItem { Name = label }).ToList());
        }
    }
}
