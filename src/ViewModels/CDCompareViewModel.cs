/*
 * Lets the user pick a control definition file for a left and a right side, turns each into a tree
 * of display items, and marks and walks the differences between the two trees. A pick from the
 * open dialog or from a history list goes through MakeControlDefinition, then CreateXmlFiles, then
 * LoadFile. MakeControlDefinition either asks ChookInterop to extract a definition from a machine
 * file or lets the user choose one from a list. LoadFile parses the generated XML into the side's
 * root item, and once both sides are loaded in the same diffing mode it runs the diffing service,
 * keeps the pairs of differing items and copies expansion from the side just loaded onto the
 * other. Next and Previous move a wrapping index through those pairs, and file histories are kept
 * in hash sets and written to the application settings on a background worker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CD_Compare.Extensions;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.Services;
using CD_Compare.Views;
using Microsoft.Win32;
using Prism.Commands;
using static CD_Compare.Properties.Settings;
using static CD_Compare.Resources.Strings.Strings;
using Microsoft.Practices.Unity;

namespace CD_Compare.ViewModels
{
    /// <summary>
    /// The ICloseable part is the Close action, which the Ok and Cancel commands invoke.
    /// </summary>
    public class CDCompareViewModel : ViewModelBase, ICloseable
    {
        #region Attributes

        /// <summary>
        /// Names of control files loaded on the left; the set ignores repeats, and
        /// LoadFileHistories seeds it from the saved settings.
        /// </summary>
        private readonly HashSet<string> leftFileHistory;
        /// <summary>
        /// Same as the left history, for files loaded on the right.
        /// </summary>
        private readonly HashSet<string> rightFileHistory;
        private readonly IHelpBrowser helpBrowser;
        private readonly IMessageBoxService messageBoxService;
        /// <summary>
        /// Null until a file is first chosen; MakeControlDefinition receives this field by ref, so
        /// the selection code replaces it directly.
        /// </summary>
        private ControlDefinition leftControlDefinition;
        private ControlDefinition rightControlDefinition;
        private bool enablePostTextButton;
        private bool enableExpansionButtons;
        private bool enableNextButton;
        private bool enableDifferencesButton;
        private bool enablePreviousButton;
        private int differencesCount;
        /// <summary>
        /// Null means no difference has been visited since the last diff run; the
        /// CurrentDifferenceIndex property reads it as -1.
        /// </summary>
        private int? currentDifferenceIndex;
        /// <summary>
        /// Pairs of differing items from the last diff, left item first; either item of a pair may
        /// be null, which the expand and select helpers check for.
        /// </summary>
        private List<Tuple<IDisplayItem, IDisplayItem>> differences = new List<Tuple<IDisplayItem, IDisplayItem>>();
        /// <summary>
        /// Chooses which generated XML file LoadFile reads and the mode the parser and diffing
        /// service run in; the post text toggle sets it, and it is kept even while nothing is
        /// loaded.
        /// </summary>
        private bool inPostTextMode;

        #endregion

        #region Ctor

        /// <summary>
        /// Wires each command to its handler and loads the saved histories last, after both hash
        /// sets exist, since LoadFileHistories fills them.
        /// </summary>
        public CDCompareViewModel(IMessageBoxService messageBoxService, IUnityContainer container,
            IHelpBrowser helpBrowser)
        {
            DifferencesCount = 0;

            Unity = container;
            this.messageBoxService = messageBoxService;
            this.helpBrowser = helpBrowser;
            leftFileHistory = new HashSet<string>();
            rightFileHistory = new HashSet<string>();
            inPostTextMode = false;

            LeftFileOpenCommand = new DelegateCommand(LeftFileOpenCommandHandler);

            RightFileOpenCommand = new DelegateCommand(RightFileOpenCommandHandler);

            PostTextCommand = new DelegateCommand<object>(PostTextCommandHandler);

            ExpandAllCommand = new DelegateCommand(ExpandAllCommandHandler);

            ExpandDiffsCommand = new DelegateCommand(ExpandDiffsCommandHandler);

            CollapseCommand = new DelegateCommand(CollapseCommandHandler);

            NextCommand = new DelegateCommand(NextCommandHandler);

            PreviousCommand = new DelegateCommand(PreviousCommandHandler);

            ConfigurationCommand = new DelegateCommand(ConfigurationCommandHandler);

            CancelCommand = new DelegateCommand(CancelCommandHandler);

            OkCommand = new DelegateCommand(OkCommandHandler);

            HelpCommand = new DelegateCommand(HelpCommandHandler);

            LoadFileHistories();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// When nothing has been assigned, the Ok and Cancel commands do nothing.
        /// </summary>
        public Action Close { get; set; }

        /// <summary>
        /// Set from the size of the difference list after each successful diff run.
        /// </summary>
        public int DifferencesCount
        {
            get => differencesCount;
            private set => SetProperty(ref differencesCount, value);
        }

        public ControlDefinition LeftControlDefinition
        {
            get => leftControlDefinition;
            private set => SetProperty(ref leftControlDefinition, value);
        }

        public ControlDefinition RightControlDefinition
        {
            get => rightControlDefinition;
            private set => SetProperty(ref rightControlDefinition, value);
        }

        /// <summary>
        /// Falls back to the resource text while the left side has no definition or that definition
        /// has no file name.
        /// </summary>
        public string LeftFileToolTip => leftControlDefinition?.ControlFileName 
                                         ?? Resources.Strings.Strings.FileNameToolTip;

        public string RightFileToolTip => rightControlDefinition?.ControlFileName 
                                          ?? Resources.Strings.Strings.FileNameToolTip;

        /// <summary>
        /// Shows the left definition's PstName when one is set, else the resource text; the view is
        /// told of changes only after a successful load.
        /// </summary>
        public string LeftDefinitionToolTip
        {
            get 
            {
                if (leftControlDefinition != null && !string.IsNullOrEmpty(leftControlDefinition.PstName))
                {
                    return leftControlDefinition.PstName;
                }
                return Resources.Strings.Strings.DescriptionToolTip;
            }
        }

        public string RightDefinitionToolTip
        {
            get
            {
                if (rightControlDefinition != null && !string.IsNullOrEmpty(rightControlDefinition.PstName))
                {
                    return rightControlDefinition.PstName;
                }
                return Resources.Strings.Strings.DescriptionToolTip;
            }
        }

        /// <summary>
        /// Keeps only the last path segment of PstName and is null while the side has no
        /// definition.
        /// </summary>
        public string LeftPostFileName => Path.GetFileName(leftControlDefinition?.PstName);
        public string RightPostFileName => Path.GetFileName(rightControlDefinition?.PstName);
        public bool EnablePostTextButton
        {
            get => enablePostTextButton;
            private set => SetProperty(ref enablePostTextButton, value);
        }

        public bool EnableExpansionButtons
        {
            get => enableExpansionButtons;
            private set => SetProperty(ref enableExpansionButtons, value);
        }

        public bool EnableNextButton
        {
            get => enableNextButton;
            private set => SetProperty(ref enableNextButton, value);
        }

        public bool EnableDifferencesButton
        {
            get => enableDifferencesButton;
            private set => SetProperty(ref enableDifferencesButton, value);
        }

        public bool EnablePreviousButton
        {
            get => enablePreviousButton;
            private set => SetProperty(ref enablePreviousButton, value);
        }

        /// <summary>
        /// Each read builds a new collection from the set, so the view only sees changes when
        /// property-changed is raised for this name.
        /// </summary>
        public ObservableCollection<string> LeftFileHistory => new ObservableCollection<string>(leftFileHistory);

        public ObservableCollection<string> RightFileHistory => new ObservableCollection<string>(rightFileHistory);

        /// <summary>
        /// Setting a name, for example from the history list, loads that file; empty values and the
        /// name already loaded are ignored, so a binding that writes back the current name doesn't
        /// reload it.
        /// </summary>
        public string LeftSelectedFileName
        {
            get => leftControlDefinition?.ControlFileName;
            set
            {
                if (!string.IsNullOrEmpty(value) && value != leftControlDefinition?.ControlFileName)
                {
                    ProcessLeftFileSelected(value);
                }
            }
        }

        public string RightSelectedFileName
        {
            get => rightControlDefinition?.ControlFileName;
            set
            {
                if (!string.IsNullOrEmpty(value) && value != rightControlDefinition?.ControlFileName)
                {
                    ProcessRightFileSelected(value);
                }
            }
        }

        #endregion

        #region Commands

        public ICommand LeftFileOpenCommand { get; }

        public ICommand RightFileOpenCommand { get; }

        public ICommand ExpandAllCommand { get; }

        public ICommand ExpandDiffsCommand { get; }

        public ICommand CollapseCommand { get; }

        public ICommand NextCommand { get; }

        public ICommand PreviousCommand { get; }

        public ICommand ConfigurationCommand { get; }

        public DelegateCommand<object> PostTextCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand OkCommand { get; }
        public ICommand HelpCommand { get; }
  

        #endregion

        #region Private Properties

        /// <summary>
        /// Wraps the index: a value below zero becomes the last position and a value at or past the
        /// end becomes the first. With three differences, Previous from the unvisited state reads
        /// -1, writes -2 and lands on 2, while Next writes 0. With no differences a write stores -1
        /// or 0, and the bounds checks in the navigation methods then skip both.
        /// </summary>
        private int CurrentDifferenceIndex
        {
            get => currentDifferenceIndex ?? -1;
            set
            {
                if (value < 0)
                {
                    currentDifferenceIndex = differences.Count - 1;
                }
                else if (value >= differences.Count)
                {
                    currentDifferenceIndex = 0;
                }
                else
                {
                    currentDifferenceIndex = value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies expansion from the superordinate tree onto the subordinate tree, pairing children
        /// by position and stopping at the end of the shorter child list, so unmatched children
        /// keep their state. Nothing happens when either item is null or both are the same object;
        /// children are matched before the item itself is set.
        /// </summary>
        public static void SynchronizeExpansion(IDisplayItem superordinate, IDisplayItem subordinate)
        {
            if (superordinate != null && subordinate != null && !ReferenceEquals(superordinate, subordinate))
            {
                if (superordinate.Children != null && subordinate.Children != null)
                {
                    using (var supEnumerator = superordinate.Children.GetEnumerator())
                    using (var subEnumerator = subordinate.Children.GetEnumerator())
                    {
                        while (supEnumerator.MoveNext() && subEnumerator.MoveNext())
                        {
                            SynchronizeExpansion(supEnumerator.Current, subEnumerator.Current);
                        }
                    }
                }
                subordinate.IsExpanded = superordinate.IsExpanded;
            }
        }

        /// <summary>
        /// A display item that can be found in one tree does not necessary exist in the 
        /// other control definition's tree and needs to be located if it exists
        /// </summary>
        /// <param name="side">The side whose tree is searched</param>
        /// <param name="itemToFind">A child or descendant of a display item in a control definition's tree</param>
        /// <returns>The display item at the same location in the tree of the given side</returns>
        public IDisplayItem FindDisplayItem(ControlDefinitionSide side, IDisplayItem itemToFind)
        {
            // Returns null until both sides have a root; otherwise only the chosen side's tree is
            // searched, by path, through FindItem.
            if (leftControlDefinition?.RootObject != null && rightControlDefinition?.RootObject != null)
            {
                var itemToFindIn = side == ControlDefinitionSide.Left 
                    ? leftControlDefinition.RootObject : rightControlDefinition.RootObject;
                return FindItem(itemToFindIn, itemToFind);
            }
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the item and every descendant to the same state; the expand-all and collapse
        /// commands call it on each root.
        /// </summary>
        private static void ExpandProgeny(IDisplayItem displayItem, bool expand)
        {
            if (displayItem.Children != null)
            {
                foreach (var child in displayItem.Children)
                {
                    ExpandProgeny(child, expand);
                }
            }

            displayItem.IsExpanded = expand;
        }

        /// <summary>
        /// Sets the item and each ancestor up to the root, so expanding makes the item visible and
        /// collapsing also collapses the root.
        /// </summary>
        private static void ExpandAncestry(IDisplayItem displayItem, bool expand)
        {
            if (displayItem.Parent != null)
            {
                ExpandAncestry(displayItem.Parent, expand);
            }
            displayItem.IsExpanded = expand;
        }

        /// <summary>
        /// Adds every name in the history set to the settings collection, removes repeats once it
        /// holds more than one entry, and saves the settings even when the set is empty.
        /// </summary>
        private static void SaveFileHistory(StringCollection destination, IReadOnlyCollection<string> source)
        {
            if (source.Count > 0)
            {
                destination.AddRange(source.ToArray());

                if (destination.Count > 1)
                {
                    destination.RemoveDuplicates();
                }
            }

            Default.Save();
        }

        /// <summary>
        /// Used for difference navigation: true reveals and selects the item, false collapses its
        /// ancestry and deselects it; null items from one-sided differences are skipped.
        /// </summary>
        private static void SetItemExpandedAndSelected(IDisplayItem displayItem, bool setting)
        {
            if (displayItem != null)
            {
                ExpandAncestry(displayItem, setting);
                displayItem.IsSelected = setting;
            }
        }

        /// <summary>
        /// Starts in the left file's folder, else the right file's, else no set folder; a cancelled
        /// dialog returns an empty string, which MakeControlDefinition treats as no selection.
        /// </summary>
        private string FileOpen()
        {
            var ofd = new OpenFileDialog
            {
                Title = OpenFileDialogTitle,
                InitialDirectory = LeftControlDefinition != null 
                    ? Path.GetDirectoryName(LeftControlDefinition.ControlFileName) 
                    : RightControlDefinition != null 
                        ? Path.GetDirectoryName(RightControlDefinition.ControlFileName) : string.Empty,
                Multiselect = false,
                DefaultExt = ControlDefinition.MachineListExtension,
                Filter = $"{CtrlDefinition}|*." +
                         ControlDefinition.MachineListExtension + "|" +  
                         $"{CtrlTypeLathe}|*.MCAM-LMD" + "|"  + 
                         $"{CtrlTypeMill}|*.MCAM-MMD" + "|" + 
                         $"{CtrlTypeRouter}|*.MCAM-RMD" + "|" + 
                         $"{CtrlTypeWire}|*.MCAM-WMD"
            };

            return ofd.ShowDialog() == true ? ofd.FileName : string.Empty;
        }

        /// <summary>
        /// Handles a file with the machine list extension. The value from GetDefinitionsInFile
        /// picks the path: 1 reads the definition from the XML file, above 1 opens the list dialog,
        /// anything else fails. An exception from that call is shown to the user and reported as
        /// failure.
        /// </summary>
        private bool SelectCDFromList(ref ControlDefinition controlDefinition, string xmlFileName,
            string controlFile, ControlDefinitionSide side)
        {
            int returnValue;
            try
            {
                returnValue = ChookInterop.GetDefinitionsInFile(ControlDefinition.MachineListFileName, controlFile);
            }
            catch (Exception exception)
            {
                messageBoxService.Show(exception.Message, ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            switch (returnValue)
            {
                case 1:
                    controlDefinition = GetCDFromXmlFile(xmlFileName, controlFile, side);
                    break;
                case > 1:
                    // The other side's machine type goes to the list view model as its "type"
                    // argument, or MachineType.None while that side isn't loaded.
                    var machineType = MachineType.None;
                    switch (side)
                    {
                        case ControlDefinitionSide.Left:
                            if (rightControlDefinition != null && rightControlDefinition.IsLoaded)
                            {
                                machineType = rightControlDefinition.Type;
                            }

                            break;
                        case ControlDefinitionSide.Right:
                            if (leftControlDefinition != null && leftControlDefinition.IsLoaded)
                            {
                                machineType = leftControlDefinition.Type;
                            }

                            break;
                    }

                    var viewModel = Unity.Resolve<ControlDefinitionListViewModel>
                        (new ParameterOverride("type", machineType));
                    // Falls back to the machine list file when no XML file name is passed.
                    viewModel.XmlFileName = xmlFileName ?? ControlDefinition.MachineListFileName;
                    var controlDefinitionListView = Unity.Resolve<ControlDefinitionListView>();
                    controlDefinitionListView.DataContext = viewModel;
                    var dialogResult = controlDefinitionListView.ShowDialog();
                    // A confirmed choice builds a new definition with an empty root from the
                    // chosen item; LoadFile fills its tree later.
                    if (dialogResult == true && viewModel.SelectedControlDefinitionItem != null)
                    {
                        var controlDefinitionItem = viewModel.SelectedControlDefinitionItem;
                        var rootDisplayItem = new DisplayItemViewModel(null, NodeType.Root, Unity);
                        controlDefinition = new ControlDefinition(side, rootDisplayItem)
                        {
                            ControlFileName = controlFile, 
                            Type = viewModel.SelectedControlDefinitionItem.Type, 
                            PstName = controlDefinitionItem.PostProcessor
                        };
                    }
                    else
                    {
                        // On cancel or with nothing chosen the side keeps its current definition
                        // and the load stops here.
                        controlDefinition = side == ControlDefinitionSide.Left 
                            ? leftControlDefinition : rightControlDefinition;
                        return false;
                    }

                    break;
                default:
                    return false;
            }

            // Catches a null from GetCDFromXmlFile on the single-definition path.
            if (controlDefinition == null)
            {
                return false;
            }

            controlDefinition.DiffMode = DiffingMode.ControlDefinition;
            return true;
        }

        /// <summary>
        /// Handles any extension other than the machine list one: ChookInterop first extracts the
        /// definition from the machine file, then it is read from the XML file without a control
        /// file name, so the name comes from the CD_Name column. Only the two dll loading
        /// exceptions are caught here.
        /// </summary>
        private bool SelectCDFromMachDefFile(ref ControlDefinition controlDefinition, string xmlFileName,
            string machDefFile, ControlDefinitionSide side)
        {
            try
            {
                if (!ChookInterop.GetCDefFromMD(ControlDefinition.MachineListFileName, machDefFile))
                {
                    return false;
                }
                // May be null after a security error; the left and right process methods check the
                // field for null before loading.
                controlDefinition = GetCDFromXmlFile(xmlFileName, null, side);
            }
            catch (DllNotFoundException)
            {
                ChookInterop.ReportFatalChookDllProblem("Unable to load the required dll.");
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                ChookInterop.ReportFatalChookDllProblem("Unable to find entry point in the dll.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads only the first row of the CD table: CD_Name, used unless a control file name is
        /// passed, CD_Type converted through an int to MachineType, and PST. A security error is
        /// reported through ChookInterop and yields null; other read errors are not caught here.
        /// </summary>
        private ControlDefinition GetCDFromXmlFile(string xmlFileName, string controlFile, 
            ControlDefinitionSide side)
        {
            var rootDisplayItem = new DisplayItemViewModel(null, NodeType.Root, Unity);
            var controlDefinition = new ControlDefinition(side, rootDisplayItem);
            try
            {
                var dataset = new DataSet();
                dataset.ReadXml(xmlFileName);
                controlDefinition.ControlFileName = string.IsNullOrEmpty(controlFile) 
                    ? dataset.Tables["CD"].Rows[0]["CD_Name"].ToString() 
                    : controlFile;
                controlDefinition.Type = (MachineType)Convert.ToInt32(dataset.Tables["CD"].Rows[0]["CD_Type"].ToString());
                controlDefinition.PstName = dataset.Tables["CD"].Rows[0]["PST"].ToString();
            }
            catch (System.Security.SecurityException securityException)
            {
                controlDefinition = null;
                ChookInterop.ReportFatalChookDllProblem(securityException.Message);
            }

            return controlDefinition;
        }

        private bool MakeControlDefinition(ref ControlDefinition controlDefinition,
            ControlDefinitionSide side, string fileName = null)
        {
            // With no name given, the open file dialog supplies one.
            fileName ??= FileOpen();
            // A missing or nonexistent file fails before any interop call.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return false;
            }

            // The extension is compared without its dot and in upper case, so "plant.abc" gives
            // "ABC"; a match with the machine list extension goes to SelectCDFromList, anything
            // else to SelectCDFromMachDefFile.
            return Path.GetExtension(fileName).Replace(".", string.Empty).ToUpper() != 
                   ControlDefinition.MachineListExtension 
                ? SelectCDFromMachDefFile(ref controlDefinition, 
                    ControlDefinition.MachineListFileName, fileName, side) 
                : SelectCDFromList(ref controlDefinition, 
                    ControlDefinition.MachineListFileName, fileName, side);
        }

        /// <summary>
        /// Loads the XML file for the current mode, parses into the root item and marks the side
        /// loaded. The diff runs only when both sides are loaded with the same DiffMode, which
        /// PostTextCommandHandler depends on when it reloads the sides one after another.
        /// </summary>
        private bool LoadFile(ControlDefinition cd)
        {
            cd.DiffMode = inPostTextMode ? DiffingMode.PostText : DiffingMode.ControlDefinition;
            cd.XmlDocument.Load(inPostTextMode ? cd.PostTextDataFileName : cd.DataFileName);
            
            var parser = Unity.Resolve<IControlDefinitionXmlParser>(new ParameterOverride("parseForPostText", inPostTextMode));
            // The parser works on the document's second top-level node and fills cd.RootObject
            // from it.
            parser.ParseXml(cd.XmlDocument.ChildNodes[1], cd.RootObject);

            cd.IsLoaded = true;
            // The root starts expanded; when both sides are loaded, SynchronizeExpansion below
            // carries this onto the other tree.
            cd.RootObject.IsExpanded = true;
            EnableExpansionButtons = true;
            if (leftControlDefinition is { IsLoaded: true } 
                && rightControlDefinition is { IsLoaded: true } 
                && leftControlDefinition.DiffMode == rightControlDefinition.DiffMode)
            {
                EnablePostTextButton = true;

                try
                {
                    var diffingService = Unity.Resolve<IDiffingService>(
                        new ParameterOverride("diffForPostText", inPostTextMode));
                    diffingService.RunDiff(leftControlDefinition.RootObject, rightControlDefinition.RootObject);
                    differences = new List<Tuple<IDisplayItem, IDisplayItem>>(diffingService.DifferentItems);
                    // Clearing the index makes the first Next land on the first pair and the first
                    // Previous on the last.
                    currentDifferenceIndex = null;
                    DifferencesCount = differences.Count;
                    EnableDifferencesButton = DifferencesCount > 0;
                    EnableNextButton = DifferencesCount > 0;
                    EnablePreviousButton = DifferencesCount > 0;
                }
                catch (ArgumentOutOfRangeException aoore)
                {
                    // If the diff throws this, the error is shown and the earlier differences and
                    // button states stay, while expansion is still synchronized below.
                    messageBoxService.ShowError(aoore.Message);
                }

                // The side just loaded is the source of expansion and the other side follows it.
                var leftSide = cd.Side == ControlDefinitionSide.Left;
                SynchronizeExpansion(leftSide ? leftControlDefinition.RootObject : rightControlDefinition.RootObject,
                    leftSide ? rightControlDefinition.RootObject : leftControlDefinition.RootObject);
            }

            return true;
        }

        /// <summary>
        /// Needs an existing control file, a PstName and a data file name; otherwise an error
        /// naming all three is shown and nothing is generated. Interop logging is switched on first
        /// when the configuration asks for resource logging. An exception from the interop call is
        /// shown with the same text after its own message and leaves the result false.
        /// </summary>
        private bool CreateXmlFiles(ControlDefinition cd)
        {
            if (string.IsNullOrEmpty(cd.ControlFileName) 
                || !File.Exists(cd.ControlFileName) 
                || string.IsNullOrEmpty(cd.PstName)
                || string.IsNullOrEmpty(cd.DataFileName))
            {
                messageBoxService.Show(string.Format(ErrorCreatingXmlFile, 
                        cd.DataFileName, cd.ControlFileName, cd.PstName), ErrorTitle, MessageBoxButton.OK, 
                    MessageBoxImage.Error);
                return false;
            }

            var returnValue = false;
            try
            {
                if (ConfigData.ResourceLogging)
                {
                    ChookInterop.EnableLog(true);
                }

                returnValue = ChookInterop.CreateXmlFile(cd.ControlFileName, cd.PstName, 
                    (short)cd.Type, cd.DataFileName);
            }
            catch (Exception exception)
            {
                messageBoxService.Show(string.Format(exception.Message + "\n\n" + ErrorCreatingXmlFile,
                        cd.DataFileName, cd.ControlFileName, cd.PstName), ErrorTitle, MessageBoxButton.OK, 
                    MessageBoxImage.Error);
            }

            return returnValue;
        }

        /// <summary>
        /// Merges the saved names into the sets and raises property-changed so the bound lists
        /// rebuild from the new content.
        /// </summary>
        private void LoadFileHistories()
        {
            if (Default.LeftFileHistory?.Count > 0)
            {
                leftFileHistory.UnionWith(Default.LeftFileHistory.Cast<string>().ToArray());
                RaisePropertyChanged(nameof(LeftFileHistory));
            }

            if (Default.RightFileHistory?.Count > 0)
            {
                rightFileHistory.UnionWith(Default.RightFileHistory.Cast<string>().ToArray());
                RaisePropertyChanged(nameof(RightFileHistory));
            }
        }

        /// <summary>
        /// Runs the steps in order, generate XML, load, then record history, so a file enters the
        /// history only after it loads. The history update runs on a background worker, and true is
        /// returned before that worker finishes.
        /// </summary>
        private bool ControlFileSelectionChanged(ControlDefinition controlDefinition, 
            HashSet<string> fileHistory, StringCollection fileHistorySettings)
        {
            if (controlDefinition != null && CreateXmlFiles(controlDefinition))
            {
                if (LoadFile(controlDefinition))
                {
                    var historyWorker = new BackgroundWorker();
                    historyWorker.DoWork += (_, _) =>
                    {
                        // One worker at a time changes a history and saves the settings
                        lock (Default)
                        {
                            // A name already in the set is ignored; the whole set is then merged
                            // into the settings collection and saved.
                            fileHistory.Add(controlDefinition.ControlFileName);
                            RaisePropertyChanged(controlDefinition.Side == ControlDefinitionSide.Left 
                                ? nameof(LeftFileHistory) : nameof(RightFileHistory));
                            SaveFileHistory(fileHistorySettings, fileHistory);
                        }
                    };
                    historyWorker.RunWorkerAsync();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// After a new left definition is made, the right tree's state is cleared before the left
        /// side loads. Tooltips update only after a successful load, while the selected name,
        /// definition and post name update whenever a definition was made, including the
        /// single-definition path where loading fails later.
        /// </summary>
        private void ProcessLeftFileSelected(string fileName = null)
        {
            if (MakeControlDefinition(
                    ref leftControlDefinition, ControlDefinitionSide.Left, fileName))
            {
                rightControlDefinition?.ClearTreeState(rightControlDefinition.RootObject, true, 
                    true, true, true);
                if (leftControlDefinition != null
                    && ControlFileSelectionChanged(leftControlDefinition, leftFileHistory,
                        Default.LeftFileHistory))
                {
                    RaisePropertyChanged(nameof(LeftFileToolTip));
                    RaisePropertyChanged(nameof(LeftDefinitionToolTip));

                }

                RaisePropertyChanged(nameof(LeftSelectedFileName));
                RaisePropertyChanged(nameof(LeftControlDefinition));
                RaisePropertyChanged(nameof(LeftPostFileName));
            }
        }

        /// <summary>
        /// Same steps as ProcessLeftFileSelected with the sides swapped.
        /// </summary>
        private void ProcessRightFileSelected(string fileName = null)
        {
            if (MakeControlDefinition(
                    ref rightControlDefinition, ControlDefinitionSide.Right, fileName))
            {
                leftControlDefinition?.ClearTreeState(leftControlDefinition.RootObject, true, 
                    true, true, true);
                if (rightControlDefinition != null
                    && ControlFileSelectionChanged(rightControlDefinition, rightFileHistory,
                        Default.RightFileHistory))
                {
                    RaisePropertyChanged(nameof(RightFileToolTip));
                    RaisePropertyChanged(nameof(RightDefinitionToolTip));
                }

                RaisePropertyChanged(nameof(RightSelectedFileName));
                RaisePropertyChanged(nameof(RightControlDefinition));
                RaisePropertyChanged(nameof(RightPostFileName));
            }
        }

        /// <summary>
        /// The old pair is collapsed and deselected while the index still points at it, then the
        /// index moves, then the new pair is revealed and selected; moving first would leave the
        /// old pair open.
        /// </summary>
        private void NavigateDifference(Action incDecAction)
        {
            // close the (outdated) differences we are navigating away from
            ClosePastDifference();

            incDecAction();

            // navigate to the new current differences
            MoveToCurrentDifference();
        }

        /// <summary>
        /// Does nothing while the index is out of range, which covers the unvisited state and an
        /// empty difference list.
        /// </summary>
        private void MoveToCurrentDifference()
        {
            if (CurrentDifferenceIndex >= 0 && CurrentDifferenceIndex < differences.Count)
            {
                var (leftItem, rightItem) = differences[CurrentDifferenceIndex];
                SetItemExpandedAndSelected(leftItem, true);
                SetItemExpandedAndSelected(rightItem, true);

                EnablePreviousButton = CurrentDifferenceIndex >= 0;
                EnableNextButton = CurrentDifferenceIndex < differences.Count;
            }
        }

        private void ClosePastDifference()
        {
            // Out-of-range indexes, such as -1 before the first move, skip the collapse.
            if (CurrentDifferenceIndex >= 0 && CurrentDifferenceIndex < differences.Count)
            {
                var (leftItem, rightItem) = differences[CurrentDifferenceIndex];

                SetItemExpandedAndSelected(leftItem, false);
                SetItemExpandedAndSelected(rightItem, false);
            }
        }

        /// <summary>
        /// Depth-first search in child order that returns the first item whose path equals the
        /// target's path, or null when none does.
        /// </summary>
        private IDisplayItem FindItem(IDisplayItem item, IDisplayItem itemToFind)
        {
            IDisplayItem displayItem = null;
            if (item.PathEquals(itemToFind))
            {
                displayItem = item;
            }
            else if (item.Children != null)
            {
                foreach (var child in item.Children)
                {
                    displayItem = FindItem(child, itemToFind);
                    if (displayItem != null)
                        break;
                }
            }

            return displayItem;
        }

        // Handlers for Commands

        #endregion

        #region Handlers

        private void LeftFileOpenCommandHandler()
        {
            ProcessLeftFileSelected();
        }

        private void RightFileOpenCommandHandler()
        {
            ProcessRightFileSelected();
        }

        private void PostTextCommandHandler(object isChecked)
        {
            // The command parameter must be a bool. The mode is stored even when neither side is
            // loaded, so later loads use it.
            inPostTextMode = (bool)isChecked;
            if ((leftControlDefinition == null || !leftControlDefinition.IsLoaded)
                && (rightControlDefinition == null || !rightControlDefinition.IsLoaded))
            {
                return;
            }

            // Each loaded side is reset, the other tree's state is cleared and the side is
            // reloaded in the new mode. With both sides loaded, the diff inside LoadFile normally
            // runs only at the second reload, since only then do both DiffMode values match.
            if (leftControlDefinition is { IsLoaded: true })
            {
                leftControlDefinition.DiffMode = inPostTextMode
                    ? DiffingMode.PostText
                    : DiffingMode.ControlDefinition;
                leftControlDefinition?.Reset();

                rightControlDefinition?.ClearTreeState(rightControlDefinition.RootObject, true, 
                    true, true, true);

                RaisePropertyChanged(nameof(LeftControlDefinition));
                RaisePropertyChanged(nameof(RightControlDefinition));

                LoadFile(leftControlDefinition);
            }

            if (rightControlDefinition is { IsLoaded: true })
            {
                rightControlDefinition.DiffMode = inPostTextMode
                    ? DiffingMode.PostText
                    : DiffingMode.ControlDefinition;
                rightControlDefinition?.Reset();
                
                leftControlDefinition?.ClearTreeState(leftControlDefinition.RootObject, true, 
                    true, true, true);

                RaisePropertyChanged(nameof(RightControlDefinition));
                RaisePropertyChanged(nameof(LeftControlDefinition));
                LoadFile(rightControlDefinition);
            }
        }

        /// <summary>
        /// Expands every item of each side that has a root.
        /// </summary>
        private void ExpandAllCommandHandler()
        {
            if (leftControlDefinition?.RootObject != null)
            {
                ExpandProgeny(leftControlDefinition.RootObject, true);
            }
            if (rightControlDefinition?.RootObject != null)
            {
                ExpandProgeny(rightControlDefinition.RootObject, true);
            }
        }

        /// <summary>
        /// Starts from a fully collapsed state and then reveals each differing item on both sides;
        /// null items of one-sided differences are skipped.
        /// </summary>
        private void ExpandDiffsCommandHandler()
        {
            if (!(LeftControlDefinition is null && RightControlDefinition is null))
            {
                CollapseCommandHandler();

                // expand each of the different pairs since they get 
                // synchronized when loaded
                foreach (var (leftItem, rightItem) in differences)
                {
                    if (leftItem != null)
                    {
                        ExpandAncestry(leftItem, true);
                    }
                    if (rightItem != null)
                    {
                        ExpandAncestry(rightItem, true);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses every item in both trees, roots included.
        /// </summary>
        private void CollapseCommandHandler()
        {
            if (leftControlDefinition?.RootObject != null)
            {
                ExpandProgeny(leftControlDefinition.RootObject, false);
            }
            if (rightControlDefinition?.RootObject != null)
            {
                ExpandProgeny(rightControlDefinition.RootObject, false);
            }
        }

        private void NextCommandHandler()
        {
            // The increment hands the current value plus one to the wrapping setter, so Next after
            // the last pair returns to the first.
            NavigateDifference(() => CurrentDifferenceIndex++);
        }

        private void PreviousCommandHandler()
        {
            // The decrement wraps the same way, so Previous from the first pair goes to the last.
            NavigateDifference(() => CurrentDifferenceIndex--);
        }

        /// <summary>
        /// On a confirmed dialog the new configuration is saved and read back, then each tree's
        /// state is cleared with only the first flag set; a cancelled dialog changes nothing.
        /// </summary>
        private void ConfigurationCommandHandler()
        {
            var vm = Unity.Resolve<ConfigurationViewModel>();
            var cv = Unity.Resolve<ConfigurationView>();
            cv.DataContext = vm;
            var returnValue = cv.ShowDialog();
            if (returnValue == true)
            {
                vm.SaveConfig();
                
                ConfigReadWriteService.ReadConfig();
                
                LeftControlDefinition?.ClearTreeState(LeftControlDefinition?.RootObject, true, 
                    false, false, false);
                RightControlDefinition?.ClearTreeState(RightControlDefinition?.RootObject, true, 
                    false, false, false);
            }
        }

        /// <summary>
        /// Cancel and Ok both just close through the Close action.
        /// </summary>
        private void CancelCommandHandler()
        {
            Close?.Invoke();
        }

        private void OkCommandHandler()
        {
            Close?.Invoke();
        }

        /// <summary>
        /// Opens help at the main window's help id from the settings.
        /// </summary>
        private void HelpCommandHandler()
        {
            helpBrowser.Show(Default.MainWindowHelpId);
        }
        #endregion
    }
}
