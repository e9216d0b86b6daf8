namespace PrintSet6.Data.Object.Helper;

public static class StaticDetails
{
    /// <summary>
    /// Set from the printer's "extPower" status value.
    /// </summary>
    public static bool IsExternalPowerOn { get; set; }

    /// <summary>
    /// The pattern of one line of an .ALS alias file, "id,font name": the group is named sysfont
    /// for ESIM and IPL, font for the other command languages.
    /// </summary>
    public static string GetPatternForCommandLanguage(string commandLanguage)
    {
        var fontGroup = commandLanguage?.ToLower() is "esim" or "ipl" ? "sysfont" : "font";
        return $@"^\s*(?<id>[^,\s]+)\s*,\s*(?<{fontGroup}>[^,]*?)\s*$";
    }
}
