/*
 * Turns a list of FieldNode records into a three-column WPF grid of label, editor and limits text,
 * and keeps the editors in step with the user's edits. AddFieldsToGrid fills one row per field and
 * wires each editor's change event to OnEdit, which records the new value, checks it with IsValid,
 * colours the editor and flags the view model. After building, and after every edit,
 * UpdateDependentFields enables or disables editors by the current values of the fields they
 * depend on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Wpf.TreeModels;
using PrintSet6.UI.Behavior;
using PrintSet6.UI.ViewModels.PrinterConfigurationSettings;

namespace PrintSet6.UI.Utilities
{
    /// <summary>
    /// Builds the field grid of the configuration screen: per field a label, an editor named by
    /// ConfigurationViewModel.NormalizeNameForControls (so that BuildXML finds it) and its limits.
    /// </summary>
    public class UIBuilder
    {
        private readonly ConfigurationViewModel _configurationViewModel;

        public UIBuilder(ConfigurationViewModel configurationViewModel, CustomTreeViewOperations customTreeViewOperations, PrinterModel printerModel)
        {
            _configurationViewModel = configurationViewModel;
        }

        /// <summary>
        /// Column 1 takes the remaining width and the others size to their content, so with cols 3
        /// the layout is label Auto, editor star, limits Auto. Field i goes into row i, so rows
        /// needs to be at least the field count.
        /// </summary>
        public Grid CreateGrid(int rows, int cols)
        {
            var grid = new Grid();
            for (var row = 0; row < rows; row++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (var col = 0; col < cols; col++)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = col == 1 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
            return grid;
        }

        /// <summary>
        /// Enumerations get a ComboBox of EnumerationItem, password fields a PasswordBox, others a
        /// TextBox (digits only for a range that starts at 0 or above). The *ToChange arguments are
        /// not used. An edit goes into the matching map and marks field, node and view model.
        /// </summary>
        public void AddFieldsToGrid(List<FieldNode> fields, Grid grid, TextBox textBoxToChange, ComboBox comboBoxToChange, PasswordBox passwordBoxToChange, TreeNode treeNode,
            Dictionary<TextBox, string> changedTextBoxValue, Dictionary<ComboBox, string> comboBoxChangedSelectedValue, Dictionary<PasswordBox, string> changedPasswordBoxValue)
        {
            // Serves as the row counter and as the set that UpdateDependentFields searches; the
            // handlers capture it, so later edits see every editor in the grid.
            var editors = new Dictionary<FieldNode, Control>();

            foreach (var field in fields)
            {
                Control editor;
                if (field.Enumeration.Any())
                {
                    var comboBox = new ComboBox
                    {
                        ItemsSource = field.Enumeration,
                        DisplayMemberPath = nameof(EnumerationItem.DisplayValue),
                        SelectedItem = field.Enumeration.FirstOrDefault(e => e.Position.ToString() == field.Value)
                    };
                    comboBox.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxStyle");
                    // Handlers are attached after the initial value is set, so building the grid
                    // does not fire OnEdit or mark anything dirty. The initial item is matched by
                    // Position, while the edit passes on the item's Value.
                    comboBox.SelectionChanged += (_, _) => OnEdit(comboBox, comboBoxChangedSelectedValue, (comboBox.SelectedItem as EnumerationItem)?.Value, field, treeNode, editors);
                    editor = comboBox;
                }
                else if (field.Name.Contains("Password"))
                {
                    var passwordBox = new PasswordBox { Password = field.Value ?? string.Empty };
                    passwordBox.PasswordChanged += (_, _) => OnEdit(passwordBox, changedPasswordBoxValue, passwordBox.Password, field, treeNode, editors);
                    editor = passwordBox;
                }
                else
                {
                    var textBox = new TextBox { Text = field.Value };
                    // A null Min compares as false, so a field without a range accepts any text;
                    // Min 0 restricts input to digits, and a negative Min does not.
                    TextBoxInputBehavior.SetIsNumericOnly(textBox, field.Min >= 0);
                    textBox.TextChanged += (_, _) => OnEdit(textBox, changedTextBoxValue, textBox.Text, field, treeNode, editors);
                    editor = textBox;
                }

                // Read before the Add below, so the first field lands in row 0.
                var row = editors.Count;
                // Spaces are removed before normalising, so "Baud Rate" is passed on as
                // "BaudRate".
                editor.Name = _configurationViewModel.NormalizeNameForControls(field.Name.Replace(" ", ""));
                editor.Margin = new Thickness(4);
                editors.Add(field, editor);

                var label = new TextBlock { Text = field.Name, Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
                // With Min 1 and Max 10 this shows "1 .. 10"; otherwise it shows the length
                // limits, and a field with neither gets an empty block.
                var limits = new TextBlock
                {
                    Text = field.Min != null ? $"{field.Min} .. {field.Max}" : field.MaxLen != null ? $"{field.MinLen} .. {field.MaxLen}" : null,
                    Margin = new Thickness(4),
                    VerticalAlignment = VerticalAlignment.Center
                };
                foreach (var (element, col) in new (UIElement, int)[] { (label, 0), (editor, 1), (limits, 2) })
                {
                    Grid.SetRow(element, row);
                    Grid.SetColumn(element, col);
                    grid.Children.Add(element);
                }
            }

            // Runs once after all editors exist, so dependencies on fields later in the list
            // resolve.
            UpdateDependentFields(editors);
        }

        /// <summary>
        /// Runs on every keystroke or selection. The value is recorded even when invalid, keyed by
        /// control, so repeated edits of one editor overwrite a single entry.
        /// </summary>
        private void OnEdit<T>(T control, Dictionary<T, string> changedValues, string value, FieldNode field, TreeNode treeNode, Dictionary<FieldNode, Control> editors) where T : Control
        {
            var isValid = IsValid(field, value);

            changedValues[control] = value;
            field.IsDirty = true;
            treeNode.IsHighlighted = true;
            _configurationViewModel.IsTreeViewEnabled = false;
            _configurationViewModel.AreThereChanges = true;

            control.Background = Brushes.LightYellow;
            control.BorderBrush = isValid ? Brushes.RoyalBlue : Brushes.Red;

            // Dependents are checked again because this edit may meet or break their conditions.
            _configurationViewModel.UpdateControlValidationState(control, isValid);
            UpdateDependentFields(editors);
        }

        /// <summary>
        /// An enumerated value must be one of its items, a range value a whole number within Min and
        /// Max, any other value a length within MinLen and MaxLen.
        /// </summary>
        private static bool IsValid(FieldNode field, string value)
        {
            if (field.Enumeration.Any())
                return field.Enumeration.Any(e => e.Value == value);
            // A missing bound widens to the int limit: with Min 1 and Max null, "5000" passes, but
            // "0" and "1.5" do not.
            if (field.Min != null || field.Max != null)
                return int.TryParse(value, out var number) && number >= (field.Min ?? int.MinValue) && number <= (field.Max ?? int.MaxValue);
            return value.Length >= (field.MinLen ?? 0) && value.Length <= (field.MaxLen ?? int.MaxValue);
        }

        /// <summary>
        /// An editor is enabled while every field it depends on, when shown in the same grid, has
        /// the required value.
        /// </summary>
        private static void UpdateDependentFields(Dictionary<FieldNode, Control> editors)
        {
            // A dependency on a field that is not in this grid finds the default pair, whose null
            // Value makes the pattern test true, so it counts as met. Example: a dependency Mode =
            // 2 with the Mode combo on item Value 1 disables the editor, and Value 2 enables it.
            foreach (var (field, editor) in editors)
                editor.IsEnabled = field.Depends.All(depends =>
                    editors.FirstOrDefault(e => e.Key.Name == depends.Key).Value is not Control source || ValueOf(source) == depends.Value);
        }

        /// <summary>
        /// Combos yield the selected item's Value rather than its DisplayValue, the same string
        /// OnEdit records; any other control is cast to TextBox.
        /// </summary>
        private static string ValueOf(Control editor)
        {
            return editor switch
            {
                ComboBox comboBox => (comboBox.SelectedItem as EnumerationItem)?.Value,
                PasswordBox passwordBox => passwordBox.Password,
                _ => ((TextBox)editor).Text
            };
        }
    }
}
