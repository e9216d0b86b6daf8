using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf;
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
