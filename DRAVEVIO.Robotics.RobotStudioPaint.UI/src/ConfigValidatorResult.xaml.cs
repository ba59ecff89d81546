/*
 * Lists the SetBrush action instructions found under the current selection, together with their
 * trigger-validation icon and message. The constructor captures the selection once, validates each
 * qualifying instruction into dicTrigErrors, and optionally filters the entries by
 * lookupBrushNumber. It then refills the ObservableCollection bound to lvUsers. Project changes
 * that touch SetBrush instructions, their arguments or parentless procedures rebuild the
 * dictionary and the list. The handlers hang on the class-level ProjectObjectChanged event, which
 * keeps the control referenced until UnSubscribeEvents runs. Picking a row puts its instruction
 * into the global selection, and double-clicking row content calls StationHelper.Examine.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using UserControl = System.Windows.Controls.UserControl;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Interaction logic for ConfigValidatorResult.xaml
    /// </summary>
    public partial class ConfigValidatorResult : UserControl
    {
        /// <summary>
        /// One instance for the control's whole lifetime: ListSetBrushInstructions clears and
        /// refills it instead of replacing it, so the ItemsSource binding keeps pointing at live
        /// data.
        /// </summary>
        private readonly ObservableCollection<ListViewItemsData> listViewItemsCollections = new ObservableCollection<ListViewItemsData>();

        public ObservableCollection<ListViewItemsData> ListViewItemsCollections => listViewItemsCollections;

        /// <summary>
        /// Maps each validated instruction to its localized error text. UpdateUI and ClearObjects
        /// replace it with an empty dictionary, because CheckTrigErrors only ever adds entries and
        /// never removes them.
        /// </summary>
        private Dictionary<PaintActionInstruction, string> dicTrigErrors = new Dictionary<PaintActionInstruction, string>();
        /// <summary>
        /// Filled only by UpdateSelectedObjects from the constructor, so each refresh revalidates
        /// the objects captured at creation, not the current selection.
        /// </summary>
        internal List<ProjectObject> selectedObjects = new List<ProjectObject>();

        /// <summary>
        /// Pack URIs of icons built into the UI assembly; SetMessages picks one per row from the
        /// TrigValidity flags.
        /// </summary>
        private const string URI_WARNING = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png";
        private const string URI_CHECK = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/OK.png";
        private const string URI_ERROR = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Error.png";

        /// <summary>
        /// Empty or null means no filter. Setting it takes effect only on the next call to
        /// SearchSetbrushBasedOnBrushNumber.
        /// </summary>
        internal string lookupBrushNumber = string.Empty;

        /// <summary>
        /// .ctor.
        /// </summary>
        public ConfigValidatorResult()
        {
            // Must run before InitUI, because ListSetBrushInstructions assigns
            // lvUsers.ItemsSource.
            InitializeComponent();
            InitUI();
        }
        /// <summary>
        /// Method to Load UI.
        /// </summary>
        private void InitUI()
        {
            // The order matters: the selection is captured before validation, and validation fills
            // dicTrigErrors before the brush search reads it.
            UpdateSelectedObjects();
            //Check the Validation error.  
            ValidateEvent();

            //Brush search 
            SearchSetbrushBasedOnBrushNumber();

            //Event Initiliza
            SubscribeEvents();

            //Set the BackGround Color
            Background = UIHelper.GetRSBackGroundColor();
        }
        /// <summary>
        /// Visual Style Theme Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            Background = UIHelper.GetRSBackGroundColor();
        }
        /// <summary>
        /// Method to update selected objects.
        /// </summary>
        private void UpdateSelectedObjects()
        {
            // Only a uniform selection is taken: all tasks, all path procedures or all
            // instructions. A mixed selection, such as one task plus one instruction, matches no
            // branch and leaves selectedObjects empty, so the code falls through to the active
            // task.
            if(Selection.SelectedObjects.Count > 0)
            {
                // Example: with two RsTask objects selected, the OfType count is 2, which equals
                // the selection count of 2, so both are added.
                if (Selection.SelectedObjects.OfType<RsTask>().Count() == Selection.SelectedObjects.Count)
                {
                    selectedObjects.AddRange(Selection.SelectedObjects.OfType<ProjectObject>());
                }
                else if(Selection.SelectedObjects.OfType<RsPathProcedure>().Count() == Selection.SelectedObjects.Count)
                {
                    selectedObjects.AddRange(Selection.SelectedObjects.OfType<ProjectObject>());
                }
                else if (Selection.SelectedObjects.OfType<RsInstruction>().Count() == Selection.SelectedObjects.Count)
                {
                    selectedObjects.AddRange(Selection.SelectedObjects.OfType<ProjectObject>());
                }
                if(selectedObjects.Count > 0)
                {
                    return;
                }
            }
          
            // Reached on an empty or mixed selection; this relies on
            // PaintStation.Instance.ActiveTask being set.
            selectedObjects.Add(PaintStation.Instance.ActiveTask.Task);
        }
        /// <summary>
        /// Method to Subscribe Events.
        /// </summary>
        private void SubscribeEvents()
        {
            ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged;
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
        }
        /// <summary>
        /// Method to UnSubscribe Events.
        /// </summary>
        public void UnSubscribeEvents()
        {
            ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged;
            UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
        }

        /// <summary>
        /// Method to Handle Project Object Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            // Only three kinds of changed object trigger a refresh; every other change is ignored.
            if (e.ChangedObject != null)
            {
                switch (e.ChangedObject)
                {
                    case RsActionInstruction _:
                        if (e.ChangedObject.DisplayName.StartsWith("SetBrush"))
                        {
                            UpdateUI();
                        }

                        break;
                    // A procedure triggers a refresh only when its Parent is null; changes to
                    // procedures that still have a parent do not.
                    case RsPathProcedure _:
                        if (e.ChangedObject.Parent == null)
                        {
                            UpdateUI();
                        }

                        break;
                    // An argument change counts only when the argument's parent instruction is a
                    // SetBrush. A parentless argument returns early, before its Parent is
                    // dereferenced.
                    case RsInstructionArgument _:
                        if (e.ChangedObject.Parent == null)
                        {
                            return;
                        }

                        if (e.ChangedObject.Parent.DisplayName.StartsWith("SetBrush"))
                        {
                            UpdateUI();
                        }

                        break;
                }
            }
        }
        /// <summary>
        /// Method To Update UI.
        /// </summary>
        private void UpdateUI()
        {
            // Starting from a fresh dictionary drops entries for instructions that no longer
            // qualify, since validation only adds.
            dicTrigErrors = new Dictionary<PaintActionInstruction, string>();
            //Check the Validation error.
            ValidateEvent();
            //Brush search 
            SearchSetbrushBasedOnBrushNumber();
        }
        /// <summary>
        /// Method To Set Customized Messages.
        /// </summary>
        /// <param name="allMessages"></param>
        public void SetMessages(IDictionary<PaintActionInstruction, string> allMessages)
        {
            // Appends to the collection without clearing it; callers clear it first. The
            // dictionary's message values go unused here, because the tooltip is rebuilt from the
            // instruction itself.
            foreach (var item in allMessages)
            {
                var itemData = new ListViewItemsData();
                var paintActionInstruction = item.Key;

                string displayName;

                // Cuts the name before "App", or else before "Cond", and also drops the character
                // just before it. Example: for "SetBrush 5 AppX", IndexOf returns 11, and
                // Substring(0, 10) gives "SetBrush 5". "App" is checked first, so a name
                // containing both is cut at "App".
                if (paintActionInstruction.ActionInstruction.DisplayName.Contains("App"))
                {
                    displayName = paintActionInstruction.ActionInstruction.DisplayName.Substring(0, paintActionInstruction.ActionInstruction.DisplayName.IndexOf("App", StringComparison.Ordinal) - 1);
                }
                else if (paintActionInstruction.ActionInstruction.DisplayName.Contains("Cond"))
                {
                    displayName = paintActionInstruction.ActionInstruction.DisplayName.Substring(0, paintActionInstruction.ActionInstruction.DisplayName.IndexOf("Cond", StringComparison.Ordinal) - 1);
                }
                else
                {
                    displayName = paintActionInstruction.ActionInstruction.DisplayName;
                }

                itemData.InfoText = displayName;

                // ProcedureText stays null when the instruction has no parent.
                if (paintActionInstruction.ActionInstruction.Parent != null)
                {
                    itemData.ProcedureText = paintActionInstruction.ActionInstruction.Parent.Name;
                }
                
                // Icons go by precedence, worst case first: an invalid or missing track ID shows
                // the error icon, invalid resource names show the warning icon, and Valid shows
                // the check icon. If none of these flags is set, the row has no icon.
                var trigValidity = paintActionInstruction.ActionInstruction.TrigValidity;

                if (trigValidity.HasFlag(TrigValidity.TrackIDInvalid) || trigValidity.HasFlag(TrigValidity.TrackIDNotPresent))
                {
                    itemData.MyImageSource = UIHelper.GetImage(URI_ERROR);
                }
                else if (trigValidity.HasFlag(TrigValidity.ResourceNamesInvalid))
                {
                    itemData.MyImageSource = UIHelper.GetImage(URI_WARNING);
                }
                else if (trigValidity.HasFlag(TrigValidity.Valid))
                {
                    itemData.MyImageSource = UIHelper.GetImage(URI_CHECK);
                }

                itemData.TooltipText = GetToolTipText(paintActionInstruction);

                // Lets UpdateSelections map the row back to its station instruction.
                itemData.Tag = paintActionInstruction.ActionInstruction;

                ListViewItemsCollections.Add(itemData);
            }
        }
        /// <summary>
        /// Method To Get Tool Text.
        /// </summary>
        /// <param name="actionInst"></param>
        /// <returns></returns>
        public string GetToolTipText(PaintActionInstruction actionInst)
        {
            // The first line of the message is kept as it is, apart from trimming. Each later line
            // is trimmed and looked up as a ResManager key, and the results are joined with
            // Environment.NewLine. Example: "A\nK1" becomes "A" + NewLine + GetString("K1"). A
            // single-line message is returned untrimmed.
            string ret = actionInst.GetTrigValidtityMessage();
            List<string> messages = ret.Split('\n').ToList();
            if (messages.Count > 1)
            {
                // Modification done to diplay the tooltip correctly
                // It shouldn't create new lines when passed a string to the translator which has
                // already been translated
                ret = messages[0].Trim();
                for (int i = 1; i < messages.Count; i++)
                {
                    ret = ret + System.Environment.NewLine + ResManager.GetString(messages[i].Trim());
                }
            }
            return ret;
        }
        /// <summary>
        /// Method To Handle Selection Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both SelectionChanged and MouseUp route here. MouseUp also covers clicking a row
            // that is already selected, which raises no SelectionChanged.
            UpdateSelections(sender);

        }/// <summary>
        /// Update Selections Method.
        /// </summary>
        /// <param name="sender"></param>
        private static void UpdateSelections(object sender)
        {
            // Assumes the sender is a ListView, and only the first selected row is used. The
            // global selection is cleared even when Tag is not an RsActionInstruction, which
            // leaves nothing selected.
            var selector = (ListView)sender;
         
            if (selector.SelectedItems.Count > 0)
            {
                var selectedItem = selector.SelectedItems[0] as ListViewItemsData;
                if (selectedItem != null)
                {
                    var rsInst = selectedItem.Tag as RsActionInstruction;

                    Selection.SelectedObjects.Clear();
                    if (rsInst != null)
                    {
                        Selection.SelectedObjects.Add(rsInst);
                    }
                   
                }
            }

        }
        ///<summary>
        /// Press to Validate Events.
        /// </summary>
        private void ValidateEvent()
        {
            // Each path procedure contributes every instruction it holds, each instruction
            // contributes itself, and each task contributes all of its procedures. Everything
            // accumulates in the shared dicTrigErrors.
            foreach (var obj in selectedObjects)
            {
                if (obj is RsPathProcedure pathProc)
                {
                    foreach (RsInstruction instruction in pathProc.Instructions)
                    {
                        CheckTrigErrors(ref dicTrigErrors, instruction);
                    }
                    continue;
                }

                if (obj is RsInstruction instruction1)
                {
                    CheckTrigErrors(ref dicTrigErrors, instruction1);
                }
                else if (obj is RsTask task)
                {
                    // The return value is ignored; the passed dictionary is filled in place.
                    CheckTrigErrForTask(dicTrigErrors, task);
                }
            }
        }
        /// <summary>
        /// Check TrigError For Task.
        /// </summary>
        /// <param name="dicTrigErrors"></param>
        /// <param name="task"></param>
        /// <returns></returns>
        private static Dictionary<PaintActionInstruction, string> CheckTrigErrForTask(Dictionary<PaintActionInstruction, string> dicTrigErrors, RsTask task)
        {
            var pathProcedures = task.PathProcedures;
            foreach (RsPathProcedure pathProcedure in pathProcedures)
            {
                foreach (RsInstruction instruction in pathProcedure.Instructions)
                {
                    CheckTrigErrors(ref dicTrigErrors, instruction);
                }
            }

            return dicTrigErrors;
        }
        /// <summary>
        /// Check TrigError Method.
        /// </summary>
        /// <param name="dicTrigErrors"></param>
        /// <param name="instruction"></param>
        private static void CheckTrigErrors(ref Dictionary<PaintActionInstruction, string> dicTrigErrors, RsInstruction instruction)
        {
            // Qualifying instructions are action instructions that have both a parent and a
            // grandparent and that pass Helper.IsValidSetbrush. The ref parameter is never
            // reassigned, so the additions land in the caller's dictionary.
            if (!(instruction is RsActionInstruction))
            {
                return;
            }

            if (instruction.Parent == null)
            {
                return;
            }

            if (instruction.Parent.Parent == null)
            {
                return;
            }

            if (Helper.IsValidSetbrush(instruction) == false)
            {
                return;
            }

            PaintActionInstruction paintInst = new PaintActionInstruction((RsActionInstruction)instruction);
            // Must run before ErrorCode is read below.
            paintInst.ValidateEvent();

            // Computed for every instruction, but used only in the missing-PT-source message,
            // where the axis's string form is appended.
            Axis majorAxis = paintInst.GetComputedMajorAxis(paintInst.ActionInstruction);
            
            // Uses PaintActionInstruction's equality, and the first entry wins; the message is
            // looked up with the ErrorCode enum name as its resource key.
            if(!dicTrigErrors.Keys.Contains(paintInst))
            {
                if(paintInst.ErrorCode == ErrorCodes.ProcessApplicationAttNotHavePTSource)
                {
                    dicTrigErrors.Add(paintInst, ResManager.GetString(paintInst.ErrorCode.ToString()) +
                        majorAxis);
                }
                else
                {
                    dicTrigErrors.Add(paintInst, ResManager.GetString(paintInst.ErrorCode.ToString()));
                }
            }
        }
        /// <summary>
        /// Method to handle OnMouseDouble Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvUsers_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only double-clicks whose original source is a Border, TextBlock or Image call
            // Examine; any other source is ignored.
            if (e.OriginalSource is Border || e.OriginalSource is TextBlock || e.OriginalSource is Image)
            {
                StationHelper.Examine();
            }
        }
        /// <summary>
        /// Method To Search Set brush.
        /// </summary>
        internal void SearchSetbrushBasedOnBrushNumber()
        {
            // With no lookup value, every validated entry is listed.
            if(string.IsNullOrEmpty(lookupBrushNumber))
            {
                ListSetBrushInstructions(dicTrigErrors);
                return;
            }
            Dictionary<PaintActionInstruction, string> searchBrush = new Dictionary<PaintActionInstruction, string>();
            
            foreach(var key in dicTrigErrors.Keys)
            {
                // Both sides are trimmed and then compared exactly, so a lookup of " 5" matches a
                // brush number of "5 ", but the comparison is case-sensitive.
                if(key.GetBrushNumber().Trim() == lookupBrushNumber.Trim())
                {
                    searchBrush.Add(key, dicTrigErrors[key]);
                }
            }
            ListSetBrushInstructions(searchBrush);
        }
        /// <summary>
        /// Method To List Set Brush Instructions.
        /// </summary>
        /// <param name="dicTrigErrors"></param>
        private void ListSetBrushInstructions(Dictionary<PaintActionInstruction, string> dicTrigErrors)
        {
            // The clear must come first, because SetMessages appends.
            ListViewItemsCollections.Clear();
            SetMessages(dicTrigErrors);
            lvUsers.ItemsSource = ListViewItemsCollections;
        }
        /// <summary>
        /// Method to handle mouse up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvUsers_MouseUp(object sender, MouseButtonEventArgs e)
        {
            UpdateSelections(sender);
        }
        /// <summary>
        /// Method to clear Objects.
        /// </summary>
        internal void ClearObjects()
        {
            // The list view is not cleared here. Until selectedObjects is refilled, a later
            // UpdateUI validates nothing and shows an empty list.
            selectedObjects.Clear();
            dicTrigErrors = new Dictionary<PaintActionInstruction, string>();
        }
    }
}
