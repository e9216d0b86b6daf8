namespace PrintSet6.Data.Object.Wpf;

/// <summary>
/// 分组模型
/// </summary>
public class GroupModel
{
    #region Properties

    /// <summary>
    /// 显示field
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// id
    /// </summary>
    public Guid GroupId { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 要显示的Item Field
    /// </summary>
    public string Text { get; set; }

    #endregion 
}
