using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf;
/// <summary>
/// The properties are plain auto-properties and raise no change notifications despite the ModelBase
/// base class.
/// </summary>
public class HCDResponse : ModelBase
{
    /// <summary>
    /// HCD结果
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// HCD消息描述
    /// </summary>
    public string Message { get; set; }
}
