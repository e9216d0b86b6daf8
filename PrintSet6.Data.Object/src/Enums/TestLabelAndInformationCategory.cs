/*
 * Groups test-label and information actions; each member has a display Description, and Unknown is
 * the last one, value 5.
 */
using System.ComponentModel;

namespace PrintSet6.Data.Object.Enums
{
    public enum TestLabelAndInformationCategory
    {
        [Description("Print Test Label")]
        TestLabel,
        [Description("Printer Settings")]
        Settings,
        [Description("Printer Resources")]
        Resources,
        [Description("Printer Statistics")]
        Statistics,
        [Description("Print From Script")]
        PrintFromScript,
        [Description("Unknown Settings")]
        Unknown
    }
}
