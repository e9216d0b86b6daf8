/*
 * Backs the printer configuration screen. It loads the settings tree, builds an edit grid for the
 * selected node, tracks edited controls and whether they are valid, and sends the changes to the
 * printer. A save collects the dirty fields of the tree into nested Group/Field XML and sends it
 * over TCP/IP, USB or serial. It then refetches the printer's data, rewrites the local device
 * files and refills the printer model. The three change dictionaries, keyed by control, are handed
 * to the grid builder and read when the XML is built. Flags set by the transport methods tell
 * ExecuteSave whether to stop early or to reload the whole tree.
 */
using log4net;
using PrintSet6.Communication.Operation;
using PrintSet6.Communication.Operation.Factory;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Custom.Exception.Common;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Wpf.TreeModels;
using PrintSet6.Data.Object.Xml;
using ConnectionInfo = PrintSet6.Data.Object.Common.ConnectionInfo;
using Application = System.Windows.Application;
using PrintSet6.File.Operation;
using PrintSet6.File.Operation.Interface;
using PrintSet6.Resources;
using PrintSet6.UI.Commands;
using PrintSet6.UI.Events;
using PrintSet6.UI.Stores;
using PrintSet6.UI.Utilities;
using PrintSet6.UI.ViewModels.ModalViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace PrintSet6.UI.ViewModels.PrinterConfigurationSettings
{
    /// <summary>
    /// Holds one printer's model together with the modal and page navigation stores. Long
    /// operations report progress through a ConfigOperationModalViewModel and report errors through
    /// a WarningModalViewModel placed on the modal store.
    /// </summary>
    public class ConfigurationViewModel : ViewModelBase
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(ConfigurationViewModel));
        /// <summary>
        /// Built from the printer model. It loads the tree and looks up the field nodes used for
        /// the grid and for the secure-connection check.
        /// </summary>
        private readonly CustomTreeViewOperations _customTreeViewOperations;
        private readonly UIBuilder _uiBuilder;
        /// <summary>
        /// Writes the device data files. After a reboot it is used through
        /// WriteFetchPrinterData(true), and after an ordinary save through Execute, with the
        /// connection info and device id set first.
        /// </summary>
        private readonly IDataFileOperation _dataFileOperation = new DataFileOperation();
        /// <summary>
        /// Rebuilds PrintSet from the stored files of a device id. Each save path calls it last,
        /// after the files have been written or marked.
        /// </summary>
        private readonly IFillXmlData _fillXmlData = new FillXmlData();
        private readonly ImportExportConfigurationSettings _importExportConfigurationSettings;

        /// <summary>
        /// Pending edits, each keyed by its control and holding the value to send. The grid builder
        /// receives these dictionaries, and BuildXML matches their control names against field
        /// names. Any entry left in them counts as an unsaved change.
        /// </summary>
        private readonly Dictionary<TextBox, string> _changedTextBoxValue = new();
        private readonly Dictionary<ComboBox, string> _comboBoxChangedSelectedValue = new();
        private readonly Dictionary<PasswordBox, string> _changedPasswordBoxValue = new Dictionary<PasswordBox, string>();
        /// <summary>
        /// The last reported validity of each edited control. IsDataChanged is true only while
        /// every entry is valid, and an empty map counts as valid.
        /// </summary>
        public Dictionary<Control, bool> ControlValidationStates { get; set; } = new Dictionary<Control, bool>();

        /// <summary>
        /// Set by a transport method that has taken over the modal and navigation itself.
        /// ExecuteSave clears it and returns before its closing messages.
        /// </summary>
        private bool _isCommandLanguageChanged;
        /// <summary>
        /// Set when a TimeFormat change made the save refetch the device schema. ExecuteSave then
        /// reloads the whole tree instead of redrawing only the current node, and clears the flag.
        /// </summary>
        private bool _isDeviceSchemaUpdated;

        /// <summary>
        /// Holds the connection credentials. Save and retry copy them onto the network info before
        /// building an operation, and a credential prompt or a switch to an unsecured connection
        /// replaces them.
        /// </summary>
        private PrinterConnectedEventArgs _eventArgs;
        private ModalNavigationStore _modalNavigationStore;
        private NavigationStore _navigationStore;
        /// <summary>
        /// The node last passed through selection. It is assigned before the check for fields, so a
        /// node with no fields can become current, and DiscardChanges then skips the grid rebuild.
        /// </summary>
        private TreeNode _treeNode;

        private PrinterModel _printerModel;
        private ObservableCollection<TreeNode> _rootNodes;
        private bool _isDataChanged;
        private bool _areThereChanges;
        private bool _isTreeViewEnabled = true;

        /// <summary>
        /// Command language labels, compared with the enumeration labels returned by GetLanguages.
        /// </summary>
        protected const string printerLanguageFingerPrint = "Fingerprint";
        protected const string printerLanguageDirectProtocol = "Direct Protocol";
        protected const string printerLanguageZSim = "ZSim";
        protected const string printerLanguageDSim = "DSim";
        protected const string printerLanguageIPL = "IPL";
        protected const string printerLanguageESim = "ESim";
        protected const string printerLanguageSmartPrinting = "Smart Printing";
        protected const string printerLanguageESimOrZSim = "ESim/ZSim";
        protected const string printerLanguageAutosense = "Autosense";

        /// <summary>
        /// Forwarded unchanged to the UI builder on every grid build.
        /// </summary>
        public TextBox textBoxToChange = null;
        public ComboBox comboBoxToChange = null;
        public PasswordBox passwordBoxToChange = null;
        public ObservableCollection<UIElement> DynamicControlsPanel { get; set; }
        public ObservableCollection<TreeNode> RootNodes
        {
            get => _rootNodes;
            set => SetProperty(ref _rootNodes, value);
        }
        /// <summary>
        /// Recomputed from ControlValidationStates; discard and refresh set it to false directly.
        /// </summary>
        public bool IsDataChanged
        {
            get => _isDataChanged;
            set => SetProperty(ref _isDataChanged, value);
        }
        /// <summary>
        /// Recomputed at the end of DiscardChanges from the three change dictionaries; refresh sets
        /// it to false.
        /// </summary>
        public bool AreThereChanges
        {
            get => _areThereChanges;
            set => SetProperty(ref _areThereChanges, value);
        }
        /// <summary>
        /// Within this class, only discard and refresh write it, and both set it to true.
        /// </summary>
        public bool IsTreeViewEnabled
        {
            get => _isTreeViewEnabled;
            set => SetProperty(ref _isTreeViewEnabled, value);
        }

        public ICommand SaveCommand { get; set; }
        public ICommand DiscardCommand { get; set; }
        public ICommand TreeViewItemSelectedCommand { get; set; }
        public ICommand ParentGridClickCommand { get; set; }
        public ICommand ImportConfigCommand { get; set; }
        public ICommand ExportConfigCommand { get; set; }


        /// <summary>
        /// The commands are created before LoadTree, because LoadTree takes
        /// TreeViewItemSelectedCommand as an argument. A failed tree load is logged and shown as a
        /// connection warning, and construction still completes.
        /// </summary>
        public ConfigurationViewModel(PrinterModel printerModel, ModalNavigationStore modalNavigationStore, NavigationStore navigationStore, PrinterConnectedEventArgs eventArgs)
        {
            _eventArgs = eventArgs;
            _printerModel = printerModel;
            _modalNavigationStore = modalNavigationStore;
            _navigationStore = navigationStore;
            _customTreeViewOperations = new CustomTreeViewOperations(printerModel);

            _uiBuilder = new UIBuilder(this, _customTreeViewOperations, printerModel);

            DynamicControlsPanel = new ObservableCollection<UIElement>();

            // Save, export and import wrap async methods, and each of those methods catches its
            // own exceptions.
            SaveCommand = new RelayCommand(async () => await ExecuteSave());
            DiscardCommand = new RelayCommand(DiscardChanges);
            ParentGridClickCommand = new RelayCommand(ExecuteParentGridClickCommand);
            TreeViewItemSelectedCommand = new RelayCommand<TreeViewItem>(OnTreeViewItemSelected);
            ExportConfigCommand = new RelayCommand(async () => await ExecuteExportConfigCommand());
            ImportConfigCommand = new RelayCommand(async () => await ExecuteImportConfigCommand());

            try
            {
                // LoadTree receives RootNodes, which is still null here, along with the selection
                // command. Every root then starts expanded.
                RootNodes = _customTreeViewOperations.LoadTree(RootNodes, TreeViewItemSelectedCommand);

                foreach (var node in RootNodes)
                    node.IsExpanded = true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                WarningModalViewModel warningModal = new WarningModalViewModel(_modalNavigationStore);

                _modalNavigationStore.CurrentViewModel = warningModal;
                warningModal.WarningMessage = PrintSetResources.Warning_PopUp_Connection_Message;
            }

            // Created after the try block, so import and export remain available even when the
            // tree failed to load.
            _importExportConfigurationSettings = new ImportExportConfigurationSettings(_printerModel, _modalNavigationStore, _fillXmlData, this);
        }

        /// <summary>
        /// Runs a save: it shows the progress modal, builds the XML and calls one transport chosen
        /// by connection type. It then either reloads the tree or redraws the current node.
        /// DeviceNotRespondingException and ReadSchemaException show their own message, and other
        /// errors show a connection warning. Those three failure paths drop the pending edits
        /// through DiscardChanges, while a cancelled credential prompt keeps them.
        /// </summary>
        private async Task ExecuteSave()
        {
            ConfigOperationModalViewModel configOperationModal = new ConfigOperationModalViewModel(_modalNavigationStore);
            WarningModalViewModel warningModalViewModel = new WarningModalViewModel(_modalNavigationStore);

            try
            {
                _modalNavigationStore.CurrentViewModel = configOperationModal;

                configOperationModal.OperationStatus = PrintSetResources.RefreshApply_Label_MsgTitle;
                // Each status message stays on screen for a one-second delay before the next step.
                await Task.Delay(1000);

                // The group of the root that holds the changes; each transport sends this whole
                // group.
                XElement groupElement = BuildXML();

                configOperationModal.OperationStatus = PrintSetResources.Refresh_Label_MsgBody;
                await Task.Delay(1000);

                // Type holds a single value, so at most one of the three transports runs.
                if (_printerModel.ConnectionInfo.Type == CommunicationType.TCP_IP)
                {
                    await SetConfigViaNetwork(groupElement, configOperationModal);
                }

                if (_printerModel.ConnectionInfo.Type == CommunicationType.USB)
                {
                    await SetConfigViaUSB(groupElement, configOperationModal, warningModalViewModel);
                }

                if (_printerModel.ConnectionInfo.Type == CommunicationType.Serial_RTSCTS)
                {
                    await SetConfigViaSerial(groupElement, configOperationModal, warningModalViewModel);
                }
                // The transport method that set this flag has managed the modal and navigation
                // itself. The save therefore ends here, without the saved messages, the redraw or
                // the modal close below.
                if (_isCommandLanguageChanged)
                {
                    _isCommandLanguageChanged = false;

                    return;
                }

                configOperationModal.OperationStatus = PrintSetResources.Apply_Label_MsgRefresh;
                await Task.Delay(1000);

                configOperationModal.OperationStatus = PrintSetResources.ModalContentChangesSaved;
                await Task.Delay(1000);

                // A schema refetch reloads the whole tree and clears all edit state. Otherwise
                // DiscardChanges rebuilds only the current node's grid and clears the edits.
                if (_isDeviceSchemaUpdated)
                {
                    RefreshPrinterConfigurationSetting();
                    _isDeviceSchemaUpdated = false;
                }
                else
                {
                    DiscardChanges();
                }

                // Reached only on success; the error paths leave their warning modal open.
                _modalNavigationStore.Close();
            }
            catch (OperationCanceledException)
            {
                // A cancelled credential prompt sent nothing: the pending edits stay for another save.
                _modalNavigationStore.Close();
            }
            catch (DeviceNotRespondingException ex)
            {
                DiscardChanges();

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                warningModalViewModel.WarningMessage = ex.Message;
                _log.Error(ex);
            }
            catch (ReadSchemaException ex)
            {
                DiscardChanges();

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                warningModalViewModel.WarningMessage = ex.Message;
                _log.Error(ex);
            }
            catch (Exception ex)
            {
                DiscardChanges();

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                warningModalViewModel.WarningMessage = PrintSetResources.Warning_PopUp_Connection_Message;
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds the current node's grid, clears the dirty flags and every change and validation
        /// record, and closes the modal. A successful save also ends here unless the schema was
        /// refetched.
        /// </summary>
        public void DiscardChanges()
        {
            DynamicControlsPanel.Clear();
            // Only a node with fields is rebuilt. The dictionaries are cleared after
            // AddFieldsToGrid has been given them, so the edits they held before the rebuild are
            // dropped.
            if (_treeNode.LastElements.Any())
            {
                _treeNode.IsHighlighted = false;
                IsDataChanged = false;
                IsTreeViewEnabled = true;

                _treeNode.LastElements.ForEach(t => t.IsDirty = false);

                var fieldNodes = _customTreeViewOperations.GetFieldNodes(_treeNode);
                var grid = _uiBuilder.CreateGrid(fieldNodes.Count, 3);

                _uiBuilder.AddFieldsToGrid(fieldNodes, grid, textBoxToChange, comboBoxToChange, passwordBoxToChange, _treeNode, _changedTextBoxValue, _comboBoxChangedSelectedValue, _changedPasswordBoxValue);
                DynamicControlsPanel.Add(grid);

                _modalNavigationStore.Close();

                _changedTextBoxValue.Clear();
                _comboBoxChangedSelectedValue.Clear();
                _changedPasswordBoxValue.Clear();
                ControlValidationStates.Clear();
            }

            // These loops reset colours and styles for entries that are still listed. When the
            // branch above has run, the dictionaries are already empty, so the loops act only when
            // the current node has no fields.
            foreach (var item in _changedTextBoxValue)
            {
                item.Key.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                item.Key.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#808080"));
            }

            foreach (var item in _comboBoxChangedSelectedValue)
            {
                item.Key.Style = (Style)Application.Current.FindResource("ComboBoxStyle");
            }

            // Always false after the branch above has run; otherwise it reflects the edits that
            // remain.
            AreThereChanges = _changedTextBoxValue.Any() || _comboBoxChangedSelectedValue.Any() || _changedPasswordBoxValue.Any();
        }

        /// <summary>
        /// A click outside the controls offers to discard only when an edit is pending; with no
        /// edits it does nothing.
        /// </summary>
        private void ExecuteParentGridClickCommand()
        {
            if (_changedTextBoxValue.Any() || _comboBoxChangedSelectedValue.Any() || _changedPasswordBoxValue.Any())
            {
                DiscardConfigOperationModalViewModel discardModal = new DiscardConfigOperationModalViewModel(_modalNavigationStore, this);

                _modalNavigationStore.CurrentViewModel = discardModal;
            }
        }

        /// <summary>
        /// Shows the edit grid for the chosen node. An error while building the grid shows a
        /// cannot-get-settings warning and goes back one page. Any other error, such as a
        /// DataContext that is not a TreeNode and so fails the cast, shows a connection warning.
        /// </summary>
        public void OnTreeViewItemSelected(TreeViewItem treeViewItem)
        {
            try
            {
                if (treeViewItem == null)
                    return;

                _treeNode = treeViewItem.Header as TreeNode;

                // A node with no fields leaves the current grid on screen.
                if (_treeNode == null || !_treeNode.LastElements.Any())
                    return;

                // The grid is built only when the header node and the item's DataContext node have
                // the same name, compared ordinally.
                if (_treeNode.Name.Equals(((TreeNode)treeViewItem.DataContext).Name, StringComparison.Ordinal))
                {
                    _treeNode.IsSelected = true;

                    DynamicControlsPanel.Clear();
                    if (_treeNode.LastElements.Any())
                    {
                        try
                        {
                            var fieldNodes = _customTreeViewOperations.GetFieldNodes(_treeNode);
                            // CreateGrid receives the field count and 3, and AddFieldsToGrid fills
                            // the grid from the field nodes.
                            var grid = _uiBuilder.CreateGrid(fieldNodes.Count, 3);

                            _uiBuilder.AddFieldsToGrid(fieldNodes, grid, textBoxToChange, comboBoxToChange, passwordBoxToChange, _treeNode, _changedTextBoxValue, _comboBoxChangedSelectedValue, _changedPasswordBoxValue);
                            DynamicControlsPanel.Add(grid);

                            OnPropertyChanged(nameof(DynamicControlsPanel));
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex);

                            var warningModalViewModel = new WarningModalViewModel(_modalNavigationStore)
                            {
                                WarningMessage = PrintSetResources.Printer_ReadSchema_Exception_CannotGetCurrentSettings
                            };

                            _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                            // Leaves this page when the current settings cannot be shown.
                            _navigationStore.NavigateBack(1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var warningModal = new WarningModalViewModel(_modalNavigationStore);
                _modalNavigationStore.CurrentViewModel = warningModal;
                warningModal.WarningMessage = PrintSetResources.Warning_PopUp_Connection_Message;
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Any failure is logged and reported as an export failure, and the exception is not passed
        /// on to the command.
        /// </summary>
        public async Task ExecuteExportConfigCommand()
        {
            try
            {
                await _importExportConfigurationSettings.ExportConfigurationSettings();
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                WarningModalViewModel warningModalViewModel = new WarningModalViewModel(_modalNavigationStore);

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                warningModalViewModel.WarningMessage = PrintSetResources.Config_Status_Export_Failed;
            }
        }

        /// <summary>
        /// Any failure is logged and reported as an import failure, and the exception is not passed
        /// on to the command.
        /// </summary>
        public async Task ExecuteImportConfigCommand()
        {
            try
            {
                await _importExportConfigurationSettings.ImportConfigurationSettings();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                WarningModalViewModel warningModalViewModel = new WarningModalViewModel(_modalNavigationStore);

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                warningModalViewModel.WarningMessage = PrintSetResources.Config_Status_Import_Failed;
            }
        }

        /// <summary>
        /// Recovers after a failed refetch by flipping the Secure flag of the stored network info
        /// and refetching once in the other mode. Going from secure to plain clears the credentials
        /// on both the model and the event args. Going to secure uses the stored credentials or
        /// prompts for them, and an empty or cancelled prompt returns without fetching. The flipped
        /// flag stays in the model, so the file written afterwards by CreateXMLFilesLocally records
        /// it.
        /// </summary>
        public async Task RetryConnection(IOperation operation, string statusMessage, ConfigOperationModalViewModel configModal)
        {
            configModal.OperationStatus = $"{PrintSetResources.Config_Status_Secure_Changed}...";
            await Task.Delay(500);

            if (_printerModel.ConnectionInfo.NetworkInfo.Secure)
            {
                _printerModel.ConnectionInfo.NetworkInfo.Secure = false;
                _printerModel.ConnectionInfo.NetworkInfo.UserName = _printerModel.ConnectionInfo.NetworkInfo.Password = string.Empty;
                _eventArgs.Username = _eventArgs.Password = string.Empty;

                // The operation passed in is replaced. Reset runs before the new operation is
                // built from the changed connection info.
                operation = await OperationFactory.Instance.Reset()
                    .WithConnectionInfo(_printerModel.ConnectionInfo)
                    .GetOperation();

                configModal.OperationStatus = statusMessage;
                // The result of this fetch is not checked. An exception from it leaves the catch
                // block in SetConfigViaNetwork, whose outer catch logs it and rethrows it to
                // ExecuteSave.
                await operation.GetConfigInfo(false);
            }
            else
            {
                _printerModel.ConnectionInfo.NetworkInfo.Secure = true;

                if (_printerModel.ConnectionInfo.NetworkInfo.Secure)
                {
                    configModal.OperationStatus = PrintSetResources.Modal_PopUp_Authentication_Message;
                }

                if (_printerModel.ConnectionInfo.NetworkInfo.Secure &&
                    string.IsNullOrEmpty(_printerModel.ConnectionInfo.NetworkInfo.UserName) &&
                    string.IsNullOrEmpty(_printerModel.ConnectionInfo.NetworkInfo.Password))
                {
                    var credentials = await PromptSecureCommunicationModal(_printerModel.ConnectionInfo);

                    string username = credentials.UserName;
                    string password = credentials.Password;

                    // This return does not throw, unlike the prompt in SetConfigViaNetwork. The
                    // caller therefore goes on to write the local files with Secure now set to
                    // true.
                    if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                        return;

                    _eventArgs.Username = username;
                    _eventArgs.Password = password;
                }

                // The credential modal replaced the progress modal, so the progress modal is
                // restored before fetching.
                _modalNavigationStore.CurrentViewModel = configModal;

                _printerModel.ConnectionInfo.NetworkInfo.UserName = _eventArgs.Username;
                _printerModel.ConnectionInfo.NetworkInfo.Password = _eventArgs.Password;

                operation = await OperationFactory.Instance.Reset()
                    .WithConnectionInfo(_printerModel.ConnectionInfo)
                    .GetOperation();

                configModal.OperationStatus = statusMessage;
                await operation.GetConfigInfo(false);
            }
        }

        /// <summary>
        /// Returns the group of the root node that holds the changes (an edit locks the tree, so
        /// the changes lie under one node). It is null when no root has changes.
        /// </summary>
        private XElement BuildXML()
        {
            XElement printerSettingsElement = null;

            // A root without changes yields null and keeps the earlier result. Example: roots A, B
            // and C with edits only under B return B's group; with no edits anywhere the result is
            // null.
            foreach (var rootNode in RootNodes)
                printerSettingsElement = TraverseNodesAndBuildGroups(rootNode) ?? printerSettingsElement;

            return printerSettingsElement;
        }

        /// <summary>
        /// Recursively builds a Group named after the node. It holds a Field for each dirty field
        /// that has a matching change entry, followed by the groups of its dirty descendants. Clean
        /// subtrees return null and add nothing, so the XML contains only the changed paths from
        /// the root down.
        /// </summary>
        private XElement TraverseNodesAndBuildGroups(TreeNode node)
        {
            bool hasDirtyFields = node.LastElements.Any(e => e.IsDirty);
            // Any stops at the first child that yields a group, and the loop below traverses every
            // child again to collect their groups.
            bool hasDirtyChildren = node.Children.Any(c => TraverseNodesAndBuildGroups(c) != null);

            if (hasDirtyFields || hasDirtyChildren)
            {
                XElement groupElement = new XElement("Group", new XAttribute("Name", node.Name));

                foreach (var lastElement in node.LastElements.Where(e => e.IsDirty))
                {
                    // A field matches a control when the control's Name equals the field name with
                    // its spaces removed and then normalized; for example, 'IP Address' becomes
                    // 'IPAddress'. The Field element keeps the original spaced name. A dirty field
                    // with no matching control adds no Field, but its group is still emitted.
                    foreach (var item in _changedTextBoxValue)
                    {
                        if (item.Key.Name == NormalizeNameForControls(lastElement.Name.Replace(" ", "")))
                        {
                            var fieldElement = new XElement("Field", new XAttribute("Name", lastElement.Name))
                            {
                                Value = item.Value
                            };

                            groupElement.Add(fieldElement);
                        }
                    }

                    foreach (var item in _comboBoxChangedSelectedValue)
                    {
                        if (item.Key.Name == NormalizeNameForControls(lastElement.Name.Replace(" ", "")))
                        {
                            var fieldElement = new XElement("Field", new XAttribute("Name", lastElement.Name))
                            {
                                Value = item.Value
                            };

                            groupElement.Add(fieldElement);
                        }
                    }

                    foreach (KeyValuePair<PasswordBox, string> item in _changedPasswordBoxValue)
                    {
                        if (item.Key.Name == NormalizeNameForControls(lastElement.Name.Replace(" ", "")))
                        {
                            var fieldElement = new XElement("Field", new XAttribute("Name", lastElement.Name))
                            {
                                Value = item.Value
                            };

                            groupElement.Add(fieldElement);
                        }
                    }
                }

                foreach (var childNode in node.Children)
                {
                    var childGroup = TraverseNodesAndBuildGroups(childNode);
                    if (childGroup != null)
                    {
                        groupElement.Add(childGroup);
                    }
                }

                return groupElement;
            }

            return null;
        }

        /// <summary>
        /// Adds a leading underscore when the first character is not a letter, then keeps only
        /// letters, digits and underscores. BuildXML compares control names with this result.
        /// Example: the caller turns '802.1x Security' into '802.1xSecurity'; '8' is not a letter,
        /// so it becomes '_802.1xSecurity', and dropping the dot gives '_8021xSecurity'.
        /// </summary>
        internal string NormalizeNameForControls(string name)
        {
            if (!char.IsLetter(name.FirstOrDefault()))
            {
                name = "_" + name;
            }

            return new string(name.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        /// <summary>
        /// Adds or overwrites one control's validity, then recomputes IsDataChanged; with no
        /// control it only recomputes. Example: states {A: true} plus B false give IsDataChanged
        /// false, and setting B to true later gives true.
        /// </summary>
        public void UpdateControlValidationState(Control control = null!, bool isValid = true)
        {
            if (control != null)
            {
                if (ControlValidationStates.ContainsKey(control))
                {
                    ControlValidationStates[control] = isValid;
                }
                else
                {
                    ControlValidationStates.Add(control, isValid);
                }
            }

            EvaluateIsDataChanged();
        }

        private void EvaluateIsDataChanged()
        {
            // All over an empty set is true, so with no recorded controls IsDataChanged becomes
            // true.
            IsDataChanged = ControlValidationStates.Values.All(isValid => isValid);
        }

        /// <summary>
        /// Sends the change XML over TCP/IP. It sends nothing and throws OperationCanceledException if
        /// the user cancels the credentials prompt on a secure connection that has no stored
        /// credentials. A command language change reboots the printer, refetches the data and
        /// navigates back.
        /// </summary>
        private async Task SetConfigViaNetwork(XElement groupElement, ConfigOperationModalViewModel configOperationModal)
        {
            // These flags stay false unless a TimeFormat change sets them, which requests a schema
            // refetch and passes true for the skip arguments.
            bool skipCloseConnection = false;
            bool skipEnsure = false;
            bool getDeviceSchema = false;

            _modalNavigationStore.CurrentViewModel = configOperationModal;

            if (_printerModel.ConnectionInfo.NetworkInfo.Secure)
            {
                configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_Authentication_Message;
            }

            // Check if credentials are needed and prompt if necessary
            if (_printerModel.ConnectionInfo.NetworkInfo.Secure &&
                string.IsNullOrEmpty(_printerModel.ConnectionInfo.NetworkInfo.UserName) &&
                string.IsNullOrEmpty(_printerModel.ConnectionInfo.NetworkInfo.Password))
            {
                var credentials = await PromptSecureCommunicationModal(_printerModel.ConnectionInfo);

                string username = credentials.UserName;
                string password = credentials.Password;

                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                    throw new OperationCanceledException();

                _eventArgs.Username = username;
                _eventArgs.Password = password;
            }

            // Runs on every connection, so the model carries the event args credentials before the
            // operation is built.
            _printerModel.ConnectionInfo.NetworkInfo.UserName = _eventArgs.Username;
            _printerModel.ConnectionInfo.NetworkInfo.Password = _eventArgs.Password;

            try
            {
                _modalNavigationStore.CurrentViewModel = configOperationModal;
                IOperation operation = await OperationFactory.Instance.WithConnectionInfo(_printerModel.ConnectionInfo).GetOperation();
                configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_SetData;

                await operation.SetConfigAsync(new StringBuilder(groupElement.ToString()));

                // A changed combo box named CommandLanguage marks a language change; its new value
                // is already in the sent XML. The reboot's result decides the path: a false result
                // falls through to the normal refetch below.
                var isCommandLanguageChanged = _comboBoxChangedSelectedValue.Any(c => c.Key.Name == "CommandLanguage");

                if (isCommandLanguageChanged)
                {
                    isCommandLanguageChanged = await operation.ShellCommand("reboot", 60);
                }

                if (isCommandLanguageChanged)
                {
                    _isCommandLanguageChanged = true;

                    configOperationModal.OperationStatus = PrintSetResources.printer_rebooting;

                    await Task.Delay(TimeSpan.FromSeconds(1));

                    // After the reboot the stored data is marked through
                    // WriteFetchPrinterData(true), and PrintSet is refilled before the page is
                    // left. The modal is cleared by setting it to null.
                    _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);

                    _printerModel.PrintSet = _fillXmlData
                    .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                    .Fill();

                    _navigationStore.NavigateBack(1);
                    _modalNavigationStore.CurrentViewModel = null;

                    return;
                }

                try
                {
                    configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_GetData;

                    // A TimeFormat change sets all three flags through the reused
                    // isCommandLanguageChanged variable. GetConfigInfo and GetDeviceSchema then
                    // receive true for their skip arguments.
                    if (CheckIsTimeFormatSettingsChanged())
                    {
                        getDeviceSchema = isCommandLanguageChanged = true;
                        skipEnsure = isCommandLanguageChanged;
                        skipCloseConnection = isCommandLanguageChanged;
                    }

                    // The variable now holds the fetch result. A false result is thrown only after
                    // any schema refetch, and every exception in this block, including that one,
                    // goes to RetryConnection.
                    isCommandLanguageChanged = await operation.GetConfigInfo(skipCloseConnection);

                    bool isConfigSuccess = isCommandLanguageChanged;

                    if (getDeviceSchema)
                    {
                        await operation.GetDeviceSchema(CancellationToken.None, skipEnsure);
                        _isDeviceSchemaUpdated = true;
                    }

                    if (!isConfigSuccess)
                    {
                        throw new Exception("Check other network exception");
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex);

                    await RetryConnection(operation,
                        PrintSetResources.Modal_PopUp_GetData,
                        configOperationModal);
                }

                // The files are written and PrintSet is refilled only after the refetch, or the
                // retry, has finished.
                CreateXMLFilesLocally();

                _printerModel.PrintSet = _fillXmlData
                    .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                    .Fill();
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so ExecuteSave chooses the warning and discards the edits.
                _log.Error(ex);

                throw;
            }
        }

        /// <summary>
        /// Saves over USB. A command language change always reboots the printer. When the removal
        /// rule applies, the user must first confirm, and after the reboot the device's folder and
        /// its entries in the devices file are deleted. Without a language change it sends,
        /// refetches and writes the files as the network path does, but a false refetch result gets
        /// no retry.
        /// </summary>
        private async Task SetConfigViaUSB(XElement groupElement, ConfigOperationModalViewModel configOperationModal, WarningModalViewModel warningModalViewModel)
        {
            var operation = await OperationFactory.Instance.WithConnectionInfo(_printerModel.ConnectionInfo).GetOperation();

            var skipCloseConnection = false;
            var skipEnsure = false;
            var getDeviceSchema = false;

            if (_comboBoxChangedSelectedValue.Any(c => c.Key.Name == "CommandLanguage"))
            {
                // The old language is read from the stored data and schema files before anything
                // is sent.
                var (newLanguageValue, oldLanguageValue) = GetLanguages();

                if (IsLanguageChangeRequiresPrinterToBeRemoved(oldLanguageValue, newLanguageValue))
                {
                    _isCommandLanguageChanged = true;

                    _modalNavigationStore.CurrentViewModel = warningModalViewModel;
                    warningModalViewModel.WarningMessage = PrintSetResources.HCDUpdate_MsgBody_ChangeCommandLanguagePart2
                                + " "
                                + PrintSetResources.HCDUpdate_MsgBody_ChangeCommandLanguagePart3
                                + " "
                                + PrintSetResources.HCDDevice_Update_UseAPWizardToReconnect;

                    var isAccepted = await warningModalViewModel.ShowDialogAsync();

                    // Declining sends nothing and leaves _isCommandLanguageChanged set, so
                    // ExecuteSave also returns early.
                    if(!isAccepted)
                        return;

                    await ApplyConfigurationAndReboot(operation, groupElement, configOperationModal);
                    // After the reboot the device directory is deleted. The device's root group
                    // reference and its device entry are then looked up by DeviceId and removed,
                    // and the devices file is written back.
                    FileHelper.DeleteDirectoryContentAndDirectory(FileHelper.GetDeviceDirectoryPath(_printerModel.ConnectionInfo.DeviceId));

                    DeviceSystem deviceSystem = await Task.Run(() => FileHelper.DeserializeXmlFile<DeviceSystem>(FileHelper.GetDevicesFilePath()));

                    if (deviceSystem != null)
                    {
                        // Find the device to remove
                        var deviceRefToRemove = deviceSystem.RootGroup.DeviceRefs
                            .FirstOrDefault(d => d.DeviceId == _printerModel.ConnectionInfo.DeviceId);

                        var deviceToRemove = deviceSystem.Devices
                            .FirstOrDefault(d => d.DeviceId == _printerModel.ConnectionInfo.DeviceId);

                        deviceSystem.RootGroup.DeviceRefs.Remove(deviceRefToRemove);
                        deviceSystem.Devices.Remove(deviceToRemove);
                    }

                    FileHelper.SerializeObjectToFile<DeviceSystem>(deviceSystem, FileHelper.GetDevicesFilePath());
                }
                else
                {
                    // A language change that keeps the device reboots the printer, marks the data
                    // for refetch and refills PrintSet.
                    await ApplyConfigurationAndReboot(operation, groupElement, configOperationModal);
                    _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);

                    _printerModel.PrintSet = _fillXmlData
                        .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                        .Fill();
                }

                // Both language branches end by leaving the page and closing the modal.
                _navigationStore.NavigateBack(1);
                _modalNavigationStore.Close();

                return;
            }

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_SetData;

            await operation.SetConfigAsync(new StringBuilder(groupElement.ToString()));

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_GetData;

            await Task.Delay(1000);

            // As in the network path, a TimeFormat change sets all three flags, so the schema is
            // refetched and ExecuteSave later reloads the tree.
            if (CheckIsTimeFormatSettingsChanged())
            {
                getDeviceSchema = skipEnsure = skipCloseConnection = true;
            }

            await operation.GetConfigInfo(skipCloseConnection);

            if (getDeviceSchema)
            {
                await operation.GetDeviceSchema(CancellationToken.None, skipEnsure);
                _isDeviceSchemaUpdated = true;
            }

            CreateXMLFilesLocally();

            _printerModel.PrintSet = _fillXmlData
                .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                .Fill();
        }

        /// <summary>
        /// Saves over a serial connection. Unlike USB, any command language change takes the reboot
        /// path, with no removal check or confirmation. Otherwise the steps match USB: send, wait
        /// one second, refetch, optionally refetch the schema, write the files and refill PrintSet.
        /// </summary>
        private async Task SetConfigViaSerial(XElement groupElement, ConfigOperationModalViewModel configOperationModal, WarningModalViewModel warningModalViewModel)
        {
            var operation = await OperationFactory.Instance.WithConnectionInfo(_printerModel.ConnectionInfo).GetOperation();

            var skipCloseConnection = false;
            var skipEnsure = false;
            var getDeviceSchema = false;

            if (_comboBoxChangedSelectedValue.Any(c => c.Key.Name == "CommandLanguage"))
            {
                _isCommandLanguageChanged = true;

                await ApplyConfigurationAndReboot(operation, groupElement, configOperationModal);

                _dataFileOperation.WithDeviceId(_printerModel.ConnectionInfo.DeviceId).WriteFetchPrinterData(true);

                _printerModel.PrintSet = _fillXmlData
                    .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                    .Fill();

                _navigationStore.NavigateBack(1);
                _modalNavigationStore.CurrentViewModel = null;

                return;
            }

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_SetData;

            await operation.SetConfigAsync(new StringBuilder(groupElement.ToString()));

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_GetData;

            // The USB and serial paths wait one second between sending and refetching; the network
            // path does not.
            await Task.Delay(1000);

            if (CheckIsTimeFormatSettingsChanged())
            {
                getDeviceSchema = skipEnsure = skipCloseConnection = true;
            }

            await operation.GetConfigInfo(skipCloseConnection);

            if (getDeviceSchema)
            {
                await operation.GetDeviceSchema(CancellationToken.None, skipEnsure);
                _isDeviceSchemaUpdated = true;
            }

            CreateXMLFilesLocally();

            _printerModel.PrintSet = _fillXmlData
                .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                .Fill();
        }

        /// <summary>
        /// Writes the device files with connection details copied from the model for the current
        /// type, plus the device id; other types write nothing. Serial stop bits, parity and
        /// handshake are stored as their ToString names, and USB gets empty Cpu and VidPid. An
        /// XmlException becomes a ReadSchemaException with the cannot-get-settings message; other
        /// exceptions pass through unchanged.
        /// </summary>
        public void CreateXMLFilesLocally()
        {
            try
            {
                if (_printerModel.ConnectionInfo.Type == CommunicationType.TCP_IP)
                {
                    var fileNetworkConnectionInfo = new PrintSet6.Data.Object.File.FileNetworkConnectionInfo
                    {
                        IPAddress = _printerModel.ConnectionInfo.NetworkInfo.IPAddress,
                        Port = _printerModel.ConnectionInfo.NetworkInfo.Port,
                        Type = CommunicationType.TCP_IP,
                        Secure = _printerModel.ConnectionInfo.NetworkInfo.Secure
                    };

                    _dataFileOperation.WithNetworkInfo(fileNetworkConnectionInfo)
                        .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                        .Execute();
                }
                else if (_printerModel.ConnectionInfo.Type == CommunicationType.USB)
                {
                    var fileUsbInfo = new PrintSet6.Data.Object.File.FileUsbConnectionInfo
                    {
                        WindowsPrinterName = _printerModel.ConnectionInfo.UsbInfo.WindowsPrinterName,
                        Type = CommunicationType.USB,
                        Cpu = string.Empty,
                        VidPid = string.Empty
                    };

                    _dataFileOperation.WithUsbInfo(fileUsbInfo)
                        .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                        .Execute();
                }
                else if (_printerModel.ConnectionInfo.Type == CommunicationType.Serial_RTSCTS)
                {
                    var fileSerialConnectionInfo = new PrintSet6.Data.Object.File.FileSerialConnectionInfo
                    {
                        PortName = _printerModel.ConnectionInfo.SerialInfo.PortName,
                        BaudRate = _printerModel.ConnectionInfo.SerialInfo.BaudRate,
                        DataBits = _printerModel.ConnectionInfo.SerialInfo.DataBits,
                        StopBits = _printerModel.ConnectionInfo.SerialInfo.StopBits.ToString(),
                        Parity = _printerModel.ConnectionInfo.SerialInfo.Parity.ToString(),
                        Handshake = _printerModel.ConnectionInfo.SerialInfo.Handshake.ToString(),
                        Type = CommunicationType.Serial_RTSCTS
                    };

                    _dataFileOperation.WithSerialInfo(fileSerialConnectionInfo)
                        .WithDeviceId(_printerModel.ConnectionInfo.DeviceId)
                        .Execute();
                }
            }
            catch (XmlException ex)
            {
                _log.Error(ex);

                throw new ReadSchemaException(PrintSetResources.Printer_ReadSchema_Exception_CannotGetCurrentSettings);
            }
        }

        /// <summary>
        /// Reports whether the stored data has secure communication enabled. It takes the first
        /// Parameter under Config/Parameters whose comma-separated Name ends in the field's name
        /// preceded by 'Device Management'. It reads that parameter's first Value as a position and
        /// checks whether the enumeration item at that position is 'Enable'. Without the field node
        /// it returns false; any exception is logged and rethrown.
        /// </summary>
        public bool CheckIsConnectionSecureFromFile()
        {
            try
            {
                var fieldNode = _customTreeViewOperations.GetFieldNodeByName("Secure Communication", "Device Management", "Network Services");
                if (fieldNode is not null)
                {
                    string deviceSchemaPath = FileHelper.GetDeviceSchemaFilePath(_printerModel.ConnectionInfo.DeviceId, true);

                    string deviceDataPath = FileHelper.GetDeviceDataFilePath(_printerModel.ConnectionInfo.DeviceId, true);

                    // The schema document is loaded but not kept; a missing or unreadable schema
                    // file throws here before the data file is read.
                    XDocument.Load(deviceSchemaPath);

                    var valueElements = XDocument.Load(deviceDataPath)
                        .Descendants("Config")
                        .Descendants("Parameters")
                        .Descendants("Parameter")
                        .FirstOrDefault(parameter =>
                        {
                            // Only the last part is trimmed, and the part before it must equal
                            // 'Device Management' exactly. Example: 'Network,Device Management,
                            // Secure Communication' matches a field named 'Secure Communication'.
                            // A name with a single part is rejected.
                            var parts = parameter.Attribute("Name").Value.Split(',');
                            var name = parts.Last().Trim();
                            if (parts.Length < 2) return false;

                            return name == fieldNode.Name && "Device Management" == parts[parts.Length - 2];
                        })
                        .Descendants("Value");

                    List<string> values = valueElements?.Select(element => element.Value)?.ToList();

                    // Example: a stored '1' selects the enumeration item with Position 1, and the
                    // result is true only if that item's Value is 'Enable'.
                    int position = Convert.ToInt32(values[0]);

                    return fieldNode.Enumeration
                        .FirstOrDefault(x => x.Position == position).Value == "Enable";
                }

                return false;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                throw;
            }
        }

        /// <summary>
        /// Shows the credential modal and waits for it. A declined dialog returns two nulls, which
        /// callers treat as empty input: SetConfigViaNetwork throws OperationCanceledException and
        /// RetryConnection returns.
        /// </summary>
        public async Task<(string UserName, string Password)> PromptSecureCommunicationModal(ConnectionInfo connectionInfo)
        {
            var secureCommunicationModal = new SecureCommunicationModalViewModel(_modalNavigationStore, connectionInfo, _eventArgs);
            _modalNavigationStore.CurrentViewModel = secureCommunicationModal;

            bool isAccepted = await secureCommunicationModal.ShowDialogAsync();

            if (!isAccepted)
            {
                return (null!, null!);
            }

            return (secureCommunicationModal.UserName, secureCommunicationModal.Password);
        }

        /// <summary>
        /// Drops every pending edit and validation record, empties the grid and reloads the tree,
        /// leaving the roots unselected and expanded. No grid is shown until a node is selected
        /// again. A failed reload shows the cannot-get-settings warning.
        /// </summary>
        public void RefreshPrinterConfigurationSetting()
        {
            try
            {
                DynamicControlsPanel.Clear();

                IsDataChanged = false;

                AreThereChanges = false;

                IsTreeViewEnabled = true;

                _changedTextBoxValue.Clear();
                _comboBoxChangedSelectedValue.Clear();
                _changedPasswordBoxValue.Clear();
                ControlValidationStates.Clear();

                // This time LoadTree receives the existing RootNodes rather than null.
                RootNodes = _customTreeViewOperations.LoadTree(RootNodes, TreeViewItemSelectedCommand);

                foreach (var node in RootNodes)
                {
                    node.IsSelected = false;
                    node.IsExpanded = true;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                var warningModalViewModel = new WarningModalViewModel(_modalNavigationStore)
                {
                    WarningMessage = PrintSetResources.Printer_ReadSchema_Exception_CannotGetCurrentSettings
                };

                _modalNavigationStore.CurrentViewModel = warningModalViewModel;
            }
        }

        /// <summary>
        /// The new value is taken from the changed CommandLanguage combo box. The old value is the stored
        /// position under the command language parameter path, mapped through the schema's Command
        /// Language enumeration to its label. Either value can be empty or null when a lookup finds
        /// nothing.
        /// </summary>
        private (string newLanguageValue, string oldLanguageValue) GetLanguages()
        {
            try
            {
                // First throws when no CommandLanguage combo box is among the changes; the only
                // caller checks for one beforehand.
                var keyValuePair = _comboBoxChangedSelectedValue.First(c => c.Key.Name == "CommandLanguage");
                var newLanguageValue = (keyValuePair.Key.SelectedItem as EnumerationItem)?.Value;
                var oldLanguageValue = string.Empty;

                // Parameter names are full comma-separated paths, and this one must match exactly.
                string commandLanguageParameterName = "Printer Settings,System Settings,General,Command Language";

                var deviceDataParameterElement = XDocument.Load(
                        FileHelper.GetDeviceDataFilePath(_printerModel.ConnectionInfo.DeviceId, true))
                    ?.Descendants("Parameter")
                    .FirstOrDefault(x => (string)x.Attribute("Name") == commandLanguageParameterName);

                if (deviceDataParameterElement != null)
                {
                    oldLanguageValue = deviceDataParameterElement.Element("Value")?.Value;
                }

                var xDocumentDeviceSchema = XDocument.Load(FileHelper.GetDeviceSchemaFilePath(_printerModel.ConnectionInfo.DeviceId, true));
                var commandLanguageField = xDocumentDeviceSchema
                    ?.Descendants("Field")
                    .FirstOrDefault(x => (string)x.Attribute("Name") == "Command Language");

                var oldEnumeration = string.Empty;

                if (commandLanguageField != null)
                {
                    // The stored value is compared as text with each Position attribute. Example:
                    // a stored '2' picks the Enumeration whose Position is '2', and its Value
                    // label is then compared with the language constants.
                    var enumeration = commandLanguageField.Elements("Enumeration").FirstOrDefault(x => (string)x.Attribute("Position") == oldLanguageValue);
                    if (enumeration != null)
                    {
                        oldEnumeration = enumeration.Attribute("Value")?.Value;
                    }
                }

                return (newLanguageValue, oldEnumeration);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Decides whether a USB language change removes the device. Moving from Fingerprint,
        /// Direct Protocol, ZSim, DSim or Autosense to IPL, ESim or Smart Printing removes it. From
        /// IPL or ESim, any target other than the same language or ESim/ZSim removes it. Examples:
        /// ZSim to IPL gives true, IPL to ESim/ZSim false, ESim to IPL true, Fingerprint to ZSim
        /// false. An old label that matches none of the constants gives false.
        /// </summary>
        private bool IsLanguageChangeRequiresPrinterToBeRemoved(string oldLanguage, string newLanguage)
        {
            if (oldLanguage == printerLanguageFingerPrint || 
                oldLanguage == printerLanguageDirectProtocol ||
                oldLanguage == printerLanguageZSim ||
                oldLanguage == printerLanguageDSim ||
                oldLanguage == printerLanguageAutosense)
            {
                if (newLanguage == printerLanguageIPL ||
                    newLanguage == printerLanguageESim ||
                    newLanguage == printerLanguageSmartPrinting)
                {
                    return true;
                }
            }

            if(oldLanguage == printerLanguageIPL)
            {
                if (newLanguage != printerLanguageIPL && 
                    newLanguage != printerLanguageESimOrZSim)
                {
                    return true;
                }
            }

            if (oldLanguage == printerLanguageESim)
            {
                if (newLanguage != printerLanguageESim && 
                    newLanguage != printerLanguageESimOrZSim)
                {
                    return true;
                }
            }

            return false;
        }

        private bool CheckIsTimeFormatSettingsChanged()
        {
            // A changed combo box named TimeFormat triggers the schema refetch in each transport.
            return _comboBoxChangedSelectedValue.Any(c => c.Key.Name == "TimeFormat");
        }

        /// <summary>
        /// Shows the progress modal, sends the whole change group and then issues the reboot shell
        /// command with 60; the reboot result is ignored. Nothing is refetched here, so callers
        /// mark the data for refetch or remove the device afterwards.
        /// </summary>
        private async Task ApplyConfigurationAndReboot(IOperation operation, XElement groupElement, ConfigOperationModalViewModel configOperationModal)
        {
            _modalNavigationStore.CurrentViewModel = configOperationModal;

            configOperationModal.OperationStatus = PrintSetResources.Modal_PopUp_SetData;

            await operation.SetConfigAsync(new StringBuilder(groupElement.ToString()));

            configOperationModal.OperationStatus = PrintSetResources.printer_rebooting;

            await operation.ShellCommand("reboot", 60);
        }
    }
}
