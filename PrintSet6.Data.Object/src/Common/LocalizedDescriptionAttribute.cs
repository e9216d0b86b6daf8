using PrintSet6.Resources;

namespace PrintSet6.Data.Object.Common;

/// <summary>
/// Names the resource key of an enum member's display text. It derives from Attribute, not
/// DescriptionAttribute, so members that carry both stay unambiguous.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LocalizedDescriptionAttribute(string key) : Attribute
{
    public string Key { get; } = key;

    public string Description => PrintSetResources.ResourceManager.GetString(Key, PrintSetResources.Culture) ?? Key;
}
