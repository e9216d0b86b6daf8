using System.ComponentModel;
using System.Reflection;

namespace PrintSet6.Data.Object.Helper;

public static class EnumHelper
{
    /// <summary>
    /// The member's [Description] text, or its name when it has none.
    /// </summary>
    public static string GetDescription(this Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
