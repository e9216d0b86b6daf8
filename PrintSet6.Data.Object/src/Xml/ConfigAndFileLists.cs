/*
 * Classes that XmlSerializer maps to and from the collection sections of a PrintSet XML file.
 * Config groups Parameters, Fonts and Images, and each list class gathers its repeated child
 * elements. Font and Image carry their file metadata as attributes. PreParser, Application and
 * LabelFormat share the same FilePath, Size and Location attributes and implement IFile. The types
 * hold no logic; their XML attributes alone fix the element and attribute names.
 */
using PrintSet6.Data.Object.Interface;
using System.Xml.Serialization;

namespace PrintSet6.Data.Object.Xml;
/// <summary>
///     虚拟结构
/// </summary>
public class Config
{
    /// <summary>
    /// Element names are pinned by ElementName, so renaming a property does not change the XML it
    /// reads or writes.
    /// </summary>
    [XmlElement(ElementName = "Parameters")]
    public Parameters Parameters { get; set; }

    [XmlElement(ElementName = "Fonts")] public Fonts Fonts { get; set; }

    [XmlElement(ElementName = "Images")] public Images Images { get; set; }
}

public class Parameters
{
    /// <summary>
    /// XmlElement on a list writes one Parameter element per item straight inside Parameters, with
    /// no extra wrapper, e.g.
    /// &lt;Parameters&gt;&lt;Parameter/&gt;&lt;Parameter/&gt;&lt;/Parameters&gt;.
    /// </summary>
    [XmlElement(ElementName = "Parameter")]
    public List<Parameter> ParameterList { get; set; }
}

public class Fonts
{
    [XmlElement(ElementName = "Font")] public List<Font> FontList { get; set; }
}

/// <summary>
/// Every property is an XML attribute on the Font element. Size is an int, so a non-numeric Size
/// attribute makes deserialization fail, while string properties take the attribute text unchanged.
/// </summary>
public class Font
{
    /// <summary>
    ///     字体名称
    /// </summary>
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    /// <summary>
    ///     字体路径，带了字体名
    /// </summary>
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "AliasName")]
    public string AliasName { get; set; }

    /// <summary>
    ///     字体类型
    /// </summary>
    [XmlAttribute(AttributeName = "Type")]
    public string Type { get; set; }

    /// <summary>
    ///     字体文件的大小
    /// </summary>
    [XmlAttribute(AttributeName = "Size")]
    public int Size { get; set; }

    /// <summary>
    ///     字体存储的位置
    /// </summary>
    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }

    /// <summary>
    ///     字体ID
    /// </summary>
    [XmlAttribute(AttributeName = "FontID")]
    public string FontID { get; set; }

    /// <summary>
    ///     字体短名字
    /// </summary>
    [XmlAttribute(AttributeName = "ShortName")]
    public string ShortName { get; set; }

    [XmlAttribute(AttributeName = "Language")]
    public string Language { get; set; }

    /// <summary>
    /// The Esim and IPL point size, width, height and rotate values are kept as raw attribute text
    /// and are not converted to numbers here.
    /// </summary>
    [XmlAttribute(AttributeName = "EsimPointSize")]
    public string EsimPointSize { get; set; }

    [XmlAttribute(AttributeName = "EsimWidth")]
    public string EsimWidth { get; set; }

    [XmlAttribute(AttributeName = "EsimRotate")]
    public string EsimRotate { get; set; }

    [XmlAttribute(AttributeName = "IPLPointSize")]
    public string IPLPointSize { get; set; }

    [XmlAttribute(AttributeName = "IPLHeight")]
    public string IPLHeight { get; set; }

    [XmlAttribute(AttributeName = "IPLWidth")]
    public string IPLWidth { get; set; }

    /// <summary>
    /// 
    ///     说明：从printset文件中，删除字体
    ///     解释：是 删除字体指令，用于字体上传到打印机后，从printset文件中的虚拟结构中，虽然字体存在于printset文件中，但删除printset文件中虚拟结构中的字体信息。
    ///     用到方法：StartRemovingPrinterSetFontPath
    ///     用在升级：Advanced  部分
    ///     用在printset：xml存储
    /// 
    /// </summary>
    [XmlAttribute(AttributeName = "RemoveFromPrinter")]
    public bool RemoveFromPrinter { get; set; }
}

public class Images
{
    [XmlElement(ElementName = "Image")] public List<Image> ImageList { get; set; }
}

/// <summary>
/// Image repeats Font's file attributes (Name, FilePath, AliasName, Type, Size, Location,
/// RemoveFromPrinter) without the font-specific ones.
/// </summary>
public class Image
{
    /// <summary>
    ///     文件名
    /// </summary>
    [XmlAttribute(AttributeName = "Name")]
    public string Name { get; set; }

    /// <summary>
    ///     图片路径
    /// </summary>
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "AliasName")]
    public string AliasName { get; set; }

    [XmlAttribute(AttributeName = "Type")] public string Type { get; set; }

    [XmlAttribute(AttributeName = "Size")] public int Size { get; set; }

    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }

    /// <summary>
    /// An absent attribute leaves this false; when present, it must be an XML boolean such as true,
    /// false, 1 or 0.
    /// </summary>
    [XmlAttribute(AttributeName = "RemoveFromPrinter")]
    public bool RemoveFromPrinter { get; set; }
}

public class PreParsers
{
    [XmlElement(ElementName = "PreParser")]
    public List<PreParser> PreParserList { get; set; }
}

/// <summary>
/// PreParser, Application and LabelFormat have identical FilePath, Size and Location attributes.
/// They differ only in the element name their list class gives them.
/// </summary>
public class PreParser : IFile
{
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "Size")] public int Size { get; set; }

    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }
}

public class Applications
{
    [XmlElement(ElementName = "Application")]
    public List<Application> ApplicationList { get; set; }
}

public class Application : IFile
{
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "Size")] public int Size { get; set; }

    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }
}

public class LabelFormats
{
    [XmlElement(ElementName = "LabelFormat")]
    public List<LabelFormat> LabelFormatList { get; set; }
}

public class LabelFormat : IFile
{
    [XmlAttribute(AttributeName = "FilePath")]
    public string FilePath { get; set; }

    [XmlAttribute(AttributeName = "Size")] public int Size { get; set; }

    [XmlAttribute(AttributeName = "Location")]
    public string Location { get; set; }
}
