using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Wpf.TreeModels;
using PrintSet6.File.Operation;

namespace PrintSet6.UI.Utilities
{
    /// <summary>
    /// Builds the configuration tree from the device's stored schema (groups and fields) and data
    /// (Config/Parameters, named by the comma-joined group path plus the field name). Free of WPF
    /// types so that tests can run it.
    /// </summary>
    public class CustomTreeViewOperations
    {
        private readonly PrinterModel _printerModel;

        public CustomTreeViewOperations(PrinterModel printerModel)
        {
            _printerModel = printerModel;
        }

        /// <summary>
        /// Refills rootNodes (a new collection when null) with the schema's top groups. Throws when
        /// deviceSchema.xml or deviceData.xml is missing or does not parse.
        /// </summary>
        public ObservableCollection<TreeNode> LoadTree(ObservableCollection<TreeNode> rootNodes, ICommand selectedCommand)
        {
            var schema = XDocument.Load(FileHelper.GetDeviceSchemaFilePath(_printerModel.ConnectionInfo.DeviceId, false));
            var values = ReadValues();

            rootNodes ??= new ObservableCollection<TreeNode>();
            rootNodes.Clear();
            foreach (var group in schema.Descendants("Group").Where(g => g.Parent?.Name != "Group"))
                rootNodes.Add(CreateNode(group, null, values, selectedCommand));

            return rootNodes;
        }

        /// <summary>
        /// The node's fields with their values read again from deviceData.xml, so that a redraw
        /// after a save shows what the printer now holds.
        /// </summary>
        public List<FieldNode> GetFieldNodes(TreeNode node)
        {
            return WithValues(node.LastElements, ReadValues());
        }

        /// <summary>
        /// The field in the group named group whose parent group is parentGroup, read from the
        /// stored files; null when there is none.
        /// </summary>
        public FieldNode GetFieldNodeByName(string field, string group, string parentGroup)
        {
            return FindField(LoadTree(null, null), field, group, parentGroup, null);
        }

        private static FieldNode FindField(IEnumerable<TreeNode> nodes, string field, string group, string parentGroup, string parentName)
        {
            return nodes.Select(n => (n.Name == group && parentName == parentGroup ? n.LastElements.FirstOrDefault(f => f.Name == field) : null)
                    ?? FindField(n.Children, field, group, parentGroup, n.Name))
                .FirstOrDefault(f => f != null);
        }

        /// <summary>Parameter name -> stored value.</summary>
        private ILookup<string, string> ReadValues()
        {
            return XDocument.Load(FileHelper.GetDeviceDataFilePath(_printerModel.ConnectionInfo.DeviceId, false))
                .Descendants("Config").Elements("Parameters").Elements("Parameter")
                .ToLookup(p => (string)p.Attribute("Name"), p => (string)p.Element("Value"));
        }

        private static List<FieldNode> WithValues(List<FieldNode> fields, ILookup<string, string> values)
        {
            fields.ForEach(field => field.Value = values[field.ParameterName].FirstOrDefault());
            return fields;
        }

        private static TreeNode CreateNode(XElement group, string parentPath, ILookup<string, string> values, ICommand selectedCommand)
        {
            var name = (string)group.Attribute("Name");
            var path = parentPath == null ? name : parentPath + "," + name;
            var node = new TreeNode { Name = name, SelectedCommand = selectedCommand };

            foreach (var child in group.Elements("Group"))
                node.Children.Add(CreateNode(child, path, values, selectedCommand));

            node.LastElements = WithValues(group.Elements("Field").Select(field => new FieldNode
            {
                Name = (string)field.Attribute("Name"),
                ParameterName = path + "," + (string)field.Attribute("Name"),
                Enumeration = field.Elements("Enumeration").Select(e => new EnumerationItem
                {
                    Value = (string)e.Attribute("Value"),
                    DisplayValue = (string)e.Attribute("DisplayValue"),
                    Position = (int)e.Attribute("Position")
                }).ToList(),
                Min = (int?)field.Element("Range")?.Attribute("Min"),
                Max = (int?)field.Element("Range")?.Attribute("Max"),
                MinLen = (int?)field.Element("Range")?.Attribute("MinLen"),
                MaxLen = (int?)field.Element("Range")?.Attribute("MaxLen"),
                Depends = field.Elements("Depends").Elements("DependsField")
                    .ToDictionary(d => (string)d.Attribute("Name"), d => (string)d.Attribute("Value"))
            }).ToList(), values);

            return node;
        }
    }
}
