using PrintSet6.Data.Object.Common;

namespace PrintSet6.Data.Object.Enums
{
    /// <summary>
    /// Only the final states carry a localized message. NotStarted and InProgress have none.
    /// </summary>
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
