/*
 * Tracks an upload's progress; only the two finished states carry LocalizedDescription keys.
 */
using PrintSet6.Data.Object.Common;

namespace PrintSet6.Data.Object.Enums
{
    public enum UploadStatus
    {
        NotStarted,
        InProgress,
        [LocalizedDescription("Successful_Message_Text")]
        Successful,
        [LocalizedDescription("Failed_Message_Text")]
        Failed
    }
}
