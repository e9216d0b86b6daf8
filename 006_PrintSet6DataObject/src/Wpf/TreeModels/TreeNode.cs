using System.Collections.ObjectModel;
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
}

public class EnumerationItem
{
    public string Value { get; set; }
    public int Position { get; set; }
}
