/*
 * Reads one parameter at a time for the device set through WithDeviceId, which must be called
 * first or both getters throw. GetParameterItem finds a field in the device's deviceSchema.xml by
 * the ParamType description, read as a comma-separated group path, and turns its Enumeration,
 * Range or Depends children into a FileParameterItem. GetPrinterConfigValue reads the matching
 * Parameter from deviceData.xml and splits its Value children into printer and user values.
 */
using System.Xml.Linq;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.File;
using PrintSet6.Data.Object.Helper;
using PrintSet6.File.Operation.Interface;

namespace PrintSet6.File.Operation;

public class ParameterOperation : IParameterOperation
{
    private Guid _deviceId;

    #region getter

    /// <summary>
    /// Returns null when no field matches. Only one kind of constraint is filled, with Enumeration
    /// taking precedence over Range and Range over Depends; a field with none of them gives an
    /// empty item.
    /// </summary>
    public FileParameterItem GetParameterItem(ParamType type)
    {
        if (_deviceId == Guid.Empty)
        {
            throw new Exception("DeviceId is empty");
        }

        if (!System.IO.File.Exists(FileHelper.GetDeviceSchemaFilePath(_deviceId)))
        {
            throw new Exception("DeviceId sechema file not found.");
        }

        // Every Group at any depth is passed on, so a path can begin at a nested group as well as
        // a top-level one.
        var devicesSchema = FileHelper.ReadXmlFile(FileHelper.GetDeviceSchemaFilePath(_deviceId));
        var groups = devicesSchema.Descendants("Group");
        var element = GetFieldElement(groups, type.GetDescription());
        var item = new FileParameterItem();
        if (element != null)
        {
            var enums = element.Elements("Enumeration");
            if (enums.FirstOrDefault() != null)
            {
                item.Enumeration = new List<FileParameterEnumeration>();
                foreach (var e in enums)
                {
                    FileParameterEnumeration fileEnumeration = new FileParameterEnumeration();
                    // Each Enumeration needs Value, DisplayValue and Position. A missing attribute
                    // throws NullReferenceException, and a non-numeric Position throws
                    // FormatException.
                    fileEnumeration.Value = e.Attribute("Value").Value;
                    fileEnumeration.DisplayValue = e.Attribute("DisplayValue").Value;
                    fileEnumeration.Position = Convert.ToInt32(e.Attribute("Position").Value);
                    item.Enumeration.Add(fileEnumeration);
                }
            }
            else
            {
                var ranges = element.Elements("Range");
                if (ranges.FirstOrDefault() != null)
                {
                    // Only the first Range is used. Min falls back to MinLen and Max to MaxLen, so
                    // <Range MinLen="1" MaxLen="32"/> gives Min 1 and Max 32. One attribute of
                    // each pair must be present and numeric.
                    var range = new FileParameterRange();
                    var min = ranges.FirstOrDefault().Attribute("Min") != null
                        ? ranges.FirstOrDefault().Attribute("Min").Value
                        : ranges.FirstOrDefault().Attribute("MinLen").Value;
                    var max = ranges.FirstOrDefault().Attribute("Max") != null
                        ? ranges.FirstOrDefault().Attribute("Max").Value
                        : ranges.FirstOrDefault().Attribute("MaxLen").Value;
                    range.Min = Convert.ToInt32(min);
                    range.Max = Convert.ToInt32(max);
                    item.Range = range;
                }
                else
                {
                    var depends = element.Elements("Depends");
                    if (depends.FirstOrDefault() != null)
                    {
                        item.Depends = new List<FileParameterDepends>();
                        // DependsField elements at any depth under all Depends elements go into
                        // one list.
                        foreach (var dependsField in depends.Descendants("DependsField"))
                        {
                            FileParameterDepends fileParameterDepends = new FileParameterDepends();
                            fileParameterDepends.Name = dependsField.Attribute("Name").Value;
                            fileParameterDepends.Value = dependsField.Attribute("Value").Value;
                            item.Depends.Add(fileParameterDepends);
                        }
                    }
                }
            }

            return item;
        }

        return null;
    }

    /// <summary>
    /// Searches the fields of all the given groups first, then the named field of a matching group
    /// for two-part paths, then recurses into child groups with the first name removed. Ends with
    /// null when the path is empty.
    /// </summary>
    private XElement GetFieldElement(IEnumerable<XElement> elements, string condition)
    {
        if (string.IsNullOrEmpty(condition))
        {
            return null;
        }

        if (elements.FirstOrDefault() == null)
        {
            return null;
        }

        // Example with condition A,B: first any Field named A under the groups. Failing that, a
        // Field named B directly in a group named A. Failing that, the search repeats for B inside
        // A's child groups. Every Field and Group examined must carry a Name attribute, or the
        // lookup throws.
        var conditions = condition.Split(',');
        var element = elements.Descendants("Field")
            .FirstOrDefault(f => f.Attribute("Name").Value == conditions.First());
        if (element != null)
        {
            return element;
        }

        var fields = elements.Where(g => g.Attribute("Name").Value == conditions.First()).Elements("Field");
        // The direct-field step applies only to two-part paths; longer paths go straight to the
        // recursion.
        if (fields.FirstOrDefault() != null && conditions.Length == 2)
        {
            element = fields.FirstOrDefault(f => f.Attribute("Name").Value == conditions.Last());

            if (element != null)
            {
                return element;
            }
        }

        var groups = elements.Where(g => g.Attribute("Name").Value == conditions.First()).Elements("Group");

        // Each recursion drops the first name, so a path of n parts ends within n levels.
        return GetFieldElement(groups, string.Join(",", conditions.Skip(1)));
    }

    /// <summary>
    /// Returns null when no Parameter's Name equals the ParamType description.
    /// </summary>
    public FileParameterValue GetPrinterConfigValue(ParamType type)
    {
        if (_deviceId == Guid.Empty)
        {
            throw new Exception("DeviceId is empty");
        }

        if (!System.IO.File.Exists(FileHelper.GetDeviceDataFilePath(_deviceId)))
        {
            throw new Exception("DeviceId data file not found.");
        }

        var deviceXml = FileHelper.ReadXmlFile(FileHelper.GetDeviceDataFilePath(_deviceId));
        // Config must sit directly under the root, with Parameters under it. A missing level makes
        // Element return null, and the chain then throws NullReferenceException.
        var parameters = deviceXml.Element("Config").Element("Parameters").Elements("Parameter");
        var parameter = parameters.FirstOrDefault(p => p.Attribute("Name")?.Value == type.GetDescription());
        if (parameter != null)
        {
            FileParameterValue item = new FileParameterValue();
            var values = parameter.Elements("Value") ?? Enumerable.Empty<XElement>();

            foreach (var value in values)
            {
                string valueType = value.Attribute("Name").Value;
                string v = value.Value;
                // A Value named Printer fills Printer, and any other name fills User. With
                // repeated names the last one wins: Printer=1 then Printer=2 gives Printer 2.
                if (valueType == "Printer")
                    item.Printer = v;
                else
                    item.User = v;
            }
            return item;
        }

        return null;
    }

    #endregion

    /// <summary>
    /// Stores the id used by both getters and returns this instance for chaining. Guid.Empty is
    /// rejected only later, when a getter runs.
    /// </summary>
    public IParameterOperation WithDeviceId(Guid deviceId)
    {
        _deviceId = deviceId;
        return this;
    }
}
