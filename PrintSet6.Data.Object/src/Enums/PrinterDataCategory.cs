/*
 * Names eight kinds of printer data, numbered 0 to 7 in declaration order.
 */
namespace PrintSet6.Data.Object.Enums
{
    public enum PrinterDataCategory
    {
        Information,
        Configuration,
        Font,
        Image,
        Certificate,
        Application,
        LabelFormat,
        PreParserFile
    }
}
