using System.Collections.ObjectModel;
using System.Windows.Input;
using PrintSet6.Data.Object.Wpf.Base;

namespace PrintSet6.Data.Object.Wpf.TreeModels;

/// <summary>
/// A settings group in the configuration tree; LastElements are its own fields.
/// </summary>
public class TreeNode : ModelBase
{
    private bool _isExpanded;
    private bool _isSelected;
    private bool _isHighlighted;

    public string Name { get; set; }
    public List<FieldNode> LastElements { get; set; } = new();
    public ObservableCollection<TreeNode> Children { get; set; } = new();
    /// <summary>The configuration screen's selection command, for the tree item to bind.</summary>
    public ICommand SelectedCommand { get; set; }

    public bool IsExpanded { get => _isExpanded; set { _isExpanded = value; OnPropertyChanged("IsExpanded"); } }
    public bool IsSelected { get => _isSelected; set { _isSelected = value; OnPropertyChanged("IsSelected"); } }
    public bool IsHighlighted { get => _isHighlighted; set { _isHighlighted = value; OnPropertyChanged("IsHighlighted"); } }
}

/// <summary>
/// A field of a group; IsDirty marks a value edited but not yet saved.
/// </summary>
public class FieldNode
{
    public string Name { get; set; }
    public bool IsDirty { get; set; }
    public List<EnumerationItem> Enumeration { get; set; } = new();
    /// <summary>Its Parameter name in the data file: the group path and the field name, comma-joined.</summary>
    public string ParameterName { get; set; }
    /// <summary>The stored value; the Position for an enumerated field.</summary>
    public string Value { get; set; }
    public int? Min { get; set; }
    public int? Max { get; set; }
    public int? MinLen { get; set; }
    public int? MaxLen { get; set; }
    /// <summary>Field name -> the value it must have for this field to apply.</summary>
    public Dictionary<string, string> Depends { get; set; } = new();
}

public class EnumerationItem
{
    public string Value { get; set; }
    public string DisplayValue { get; set; }
    public int Position { get; set; }
}
