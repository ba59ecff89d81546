/*
 * Lets the user pick a panel from a combo box, collect bodies that belong to that panel's parts by
 * clicking them in the 3D view, and split those bodies into new parts that form a new panel under
 * the same workpiece. The constructor builds the controls, clears the viewer selection, switches
 * picking to bodies, hooks key presses, and through SetMode subscribes the global selection
 * events. Selection_ObjectAdded filters clicked bodies into selectedFaceList, the shared state
 * that SelectionChanged, ExtractPart, ResetGUI and Clear all read or empty. Enter starts
 * extraction, Escape closes the editor, and Dispose restores body colours and detaches every
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    public partial class ExtractBodies : SettingEditor
    {
        public static string undoExtractPart;
        /// <summary>
        /// Panel whose parts' bodies may be collected; while it is null, Selection_ObjectAdded and
        /// SelectionChanged do nothing and Title reports that there is no panel.
        /// </summary>
        private NodePanel _selectedNode;
        Station stn = Project.ActiveProject as Station;
        /// <summary>
        /// Bodies chosen for extraction, in click order; each member is coloured blue while held
        /// and set back to gray when it leaves.
        /// </summary>
        private IList<ProjectObject> selectedFaceList = new List<ProjectObject>();
        /// <summary>
        /// InitializeComponent must run first because the later calls touch the controls, and
        /// PopulatePanels must fill the combo before an item can be selected in it. Only a node of
        /// type Panel is adopted; any other node leaves _selectedNode null.
        /// </summary>
        public ExtractBodies(PntPanel selectedNode)
        {
            InitializeComponent();
            InitializeEdit();
            PopulatePanels();
            this.BackColor = UIHelper.GetRSBackGroundColor();
            if (selectedNode != null)
            {
                if (selectedNode.Type == PntPanel.PanelNodeType.Panel)
                {
                    _selectedNode = selectedNode as NodePanel;
                    cbPanelList.SelectedItem = selectedNode;
                }
            }
        }

        /// <summary>
        /// Removes the key-press and selection handlers attached in InitializeEdit and SetMode;
        /// failures are only logged, so Dispose still reaches base.Dispose.
        /// </summary>
        internal void DeInitalizes()
        {
            try
            {
                // The graphics control can be gone by the time the editor is disposed, so the key
                // handler is detached only when one is active.
                if (GraphicControl.ActiveGraphicControl != null)
                {
                    ((Control)GraphicControl.ActiveGraphicControl).KeyPress -= new KeyPressEventHandler(ActiveGraphicControl_KeyPress);
                }

                Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
                Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }

        }
       
        /// <summary>
        /// Sets up the editing session: clears the viewer selection, switches picking to whole
        /// bodies, hooks key presses in the 3D view, then hands over to SetMode.
        /// </summary>
        private void InitializeEdit()
        {
            try
            {
                Selection.SelectedObjects.Clear();

                Common.Helper.SetSelectionMode(SelectionModes.Body);
                ((Control)GraphicControl.ActiveGraphicControl).KeyPress -= new KeyPressEventHandler(ActiveGraphicControl_KeyPress);
                ((Control)GraphicControl.ActiveGraphicControl).KeyPress += new KeyPressEventHandler(ActiveGraphicControl_KeyPress);
                
                // SetMode subscribes the selection events and calls ResetGUI, which leaves the
                // Extract button disabled until a body is collected.
                SetMode(FunctionMode.ExtractPart);
                
                this.txtSelectedSurfaces.Focus();
                this.txtSelectedSurfaces.Select();
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
        }
        private void ActiveGraphicControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                ExtractSurface_KeyPress(sender, e);
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// The heading depends only on whether a panel has been chosen, either at construction or
        /// from the combo box.
        /// </summary>
        public override string Title
        {
            get
            {
                if (_selectedNode != null)
                {
                    return ResManager.GetString("CMENU_EXTRACTSURFACE");
                }
                return "No Panel to Extract";
            }
        }
        /// <summary>
        /// Runs only when at least one body is collected and the selection mode is Body. After the
        /// user confirms, PartProcess.ExtractPart fills newListPart through the ref argument and
        /// reports success; the new parts then become a new panel.
        /// </summary>
        private void ExtractPart(PntPanel selectedPanel)
        {
            try
            {
                if (selectedFaceList.Count > 0 && CommonFunctions.ModeSelection == SelectionModes.Body)
                {
                    string msg = string.Empty;
                    string strBodyorFaces = "";

                    if (selectedFaceList.Count == 1)
                    {
                        strBodyorFaces = "Body";
                    }
                    else
                    {
                        strBodyorFaces = "Bodies";
                    }

                    // For example, three collected bodies give "The selected 3 Bodies will be
                    // extracted."
                    msg = "The selected " + selectedFaceList.Count + " " + strBodyorFaces + " will be extracted. \n\nClick 'Yes' to continue or click 'No' to cancel.";
                    
					if (MessageBox.Show(msg, ResManager.GetString("TXT_PaintPath") + ": Extract Panel", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        var _selectedList = selectedFaceList;
                        List<Part> newListPart = null;
                        if (PartProcess.ExtractPart(_selectedList, out newListPart))
                        {
                            ResetGUI();
                            CommonFunctions.ModeSelection = SelectionModes.Body;
                            var newParts = "";
                            // Each pass clears the selection before adding, so only the last new
                            // part stays selected in the view.
                            foreach (var item in newListPart)
                            {
                                Selection.SelectedObjects.Clear();
                                Selection.SelectedObjects.Add(item);
                                newParts += " " + item.Name;
                            }
                            // A new panel is created only when the extraction returned at least
                            // one part.
                            if (newListPart.Count > 0)
                            {
                                ExtractNewPanelBasedonSelectedPanel(selectedPanel, newListPart);
                            }
                        }
                        else
                        {
						    MessageBox.Show(ResManager.GetString("MSG_PANEL_EXTRACT_FAILED"));							
                        }
                    }
                    else
                    {
                        // Answering No also drops every collected body, so the user has to pick
                        // them again.
                        ResetGUI();
                    }

                }
            }
            catch (RobotStudioLicenseException ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Warning, ex.Message);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Runs after success, failure or cancel alike, so neither the extraction nor the
                // undo steps recorded while selecting can be undone afterwards.
                Project.UndoContext.Clear();
            }
        }

        /// <summary>
        /// Creates a sibling panel under the selected panel's parent workpiece, named by
        /// GetValidPanelName, wraps each new part in a PaintPart, and then calls
        /// UpdatePanelInfoAsAttributes to store the workpiece's panel information as attributes.
        /// </summary>
        private static void ExtractNewPanelBasedonSelectedPanel(PntPanel selectedPanel, List<Part> newListPart)
        {
            if (selectedPanel != null && selectedPanel.Parent != null && newListPart.Count > 0)
            {
                NodeWorkpiece newWorkpiece = selectedPanel.Parent as NodeWorkpiece;
                NodePanel newPanel = new NodePanel((PntPanel)newWorkpiece, newWorkpiece.GetValidPanelName());
                foreach (var part in newListPart)
                {
                    newPanel.PartCollection.Add(new PaintPart(part));
                }

                newWorkpiece.UpdatePanelInfoAsAttributes();
                PaintAddin.OutputLog(LogMessageSeverity.Information,
                    newPanel.Text + " extracted");
                return;
            }
            // Reached when there is no panel, the panel has no parent, or no parts were produced.
            PaintAddin.OutputLog(LogMessageSeverity.Warning,  ResManager.GetString("MSG_PANEL_EXTRACT_FAILED"));
            
        }

        /// <summary>
        /// Undoes the highlight of every collected item and empties the list, but unlike Clear it
        /// leaves the viewer selection and the Clear button as they are.
        /// </summary>
        private void ResetGUI()
        {
            try
            {
                btnExtractPart.Enabled = false;
                foreach (var item in selectedFaceList)
                {
                    if (item is Face)
                    {
                        (item as Face).Color = Color.Gray;

                    }
                    else if (item is Body)
                    {
                        (item as Body).Color = Color.Gray;
                    }
                }

                selectedFaceList.Clear();
                txtSelectedSurfaces.Text = String.Empty;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Works as a toggle. Clicking body B of one of the panel's parts colours it blue, adds it
        /// to the list and refreshes the count to 1; clicking B again colours it gray, removes it
        /// from the list and from the viewer selection, and that removal calls SelectionChanged
        /// through Selection_ObjectRemoved, which shows an empty count again.
        /// </summary>
        private void Selection_ObjectAdded(object sender, SelectionEventArgs e)
        {
            if (_selectedNode == null)
            {
                return;
            }
           
            var extractedBody = false;
            // The exact type check means parts and other objects put into the selection pass
            // through untouched, including the parts that cbPanelList_SelectionChangeCommitted
            // selects.
            if (e.SelectionObject.GetType() == typeof(Body))
            {
                for (int partIndex = 0; partIndex < _selectedNode.PartCollection.Count; partIndex++)
                {
                    if (_selectedNode.PartCollection[partIndex].RsPart.Bodies.Contains(e.SelectionObject as Body))
                    {
                        var body = e.SelectionObject as Body;
                        if (selectedFaceList.Contains(body))
                        {
                            body.Color = Color.Gray;
                            selectedFaceList.Remove(body);
                            Selection.SelectedObjects.Remove(body);
                        }
                        else
                        {
                            body.Color = Color.Blue;
                            selectedFaceList.Add(body);
                            SelectionChanged();
                        }
                        extractedBody = true;
                        // Returning on the first matching part means the code below runs only when
                        // no part of the panel owns the body.
                        return;
                    }
                }
                if (!extractedBody)
                {
                    // A body from outside the panel is taken out of the viewer selection at once
                    // and a warning naming the panel is logged.
                    Selection.SelectedObjects.Remove(e.SelectionObject as Body);
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_EXTRACT_BODIES", "Selected " + e.SelectionObject + " is not part of "+ _selectedNode.Text));
                }

            }
        }

        /// <summary>
        /// Keeps the count text and the Extract and Clear buttons in line with selectedFaceList;
        /// the work is wrapped in an undo step that is rolled back if an exception occurs.
        /// </summary>
        private void SelectionChanged()
        {
            if (_selectedNode == null)
            {
                return;
            }
            Project.UndoContext.BeginUndoStep("SelectionChanged");
            try
            {
                Station station = Project.ActiveProject as Station;
                if (station == null)
                {
                    return;
                }

                bool blnModeSelection = CommonFunctions.ModeSelection == SelectionModes.Body;

                if (selectedFaceList.Count > 0)
                {
                        // The count appears as text, for example "2" after two bodies have been
                        // collected.
                        this.txtSelectedSurfaces.Text = selectedFaceList.Count.ToString();
                        this.txtSelectedSurfaces.SelectAll();
                        btnExtractPart.Enabled = true;
                }
                else
                {
                    this.txtSelectedSurfaces.Text = "";
                    btnExtractPart.Enabled = false;
                }
                btnClear.Enabled = selectedFaceList.Count > 0;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.Rollback);
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
            }
        }
        /// <summary>
        /// Shared by the 3D view, the text box and the control itself: Enter (character 13) follows
        /// the same path as the Extract button and Escape (character 27) closes the editor.
        /// </summary>
        private void ExtractSurface_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == 13)//ENTER
                {
                    this.btnExtractPart_Click(sender, e);
                }
                else if (e.KeyChar == (int)27)//ESC
                {
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        /// <summary>
        /// The wait cursor is restored in finally, and body picking is switched on again whether
        /// extraction succeeded, failed or was cancelled.
        /// </summary>
        private void btnExtractPart_Click(object sender, EventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.ExtractPart(this._selectedNode);
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
            finally
            {
                Cursor.Current = currentCursor;
                Common.Helper.SetSelectionMode(SelectionModes.Body);
            }
        }

        private void txtSelectedSurfaces_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                ExtractSurface_KeyPress(sender, e);
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        /// <summary>
        /// When the picker is not already in Body mode, only CommonFunctions.ModeSelection is set
        /// and the change is logged. Each handler is removed before it is added, so calling this
        /// again never subscribes it twice.
        /// </summary>
        private void SetMode(FunctionMode mode)
        {
            try
            {
                Selection.SelectedObjects.Clear();
                if (mode == FunctionMode.ExtractPart)
                {
                     if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode != SelectionModes.Body)                            {
                        CommonFunctions.AddLog("Selection mode changed to Body");
                        CommonFunctions.ModeSelection = SelectionModes.Body;
                    }
                    
                }
                Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(Selection_ObjectAdded);
                Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(Selection_ObjectAdded);
                Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
                Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(Selection_ObjectRemoved);

                ResetGUI();
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        /// <summary>
        /// Removals only refresh the count and buttons; selectedFaceList changes only in
        /// Selection_ObjectAdded, ResetGUI and Clear.
        /// </summary>
        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            SelectionChanged();
        }

        /// <summary>
        /// Rebuilds the combo from every panel of every workpiece and reselects the previously
        /// chosen item by reference. Each child of a workpiece is cast to NodePanel by the foreach,
        /// so a child of another type would throw InvalidCastException.
        /// </summary>
        private void PopulatePanels()
        {
            //backup of selection
            object selectedBackUp = cbPanelList.SelectedItem;


            //clear review combo
            this.cbPanelList.Items.Clear();
            this.cbPanelList.DisplayMember = "Name";


            //one by one add panels of each workpiece to the combo
            foreach (NodeWorkpiece cell in NodeWorkpieces.Instance.Nodes)
            {
                foreach (NodePanel item in cell.Nodes)
                {
                    cbPanelList.Items.Add(item);                    
                }
            }


            //restore selection
            this.cbPanelList.SelectedItem = selectedBackUp;
        }

        /// <summary>
        /// Choosing a panel drops any collected bodies, then selects all of the new panel's parts
        /// so the user can see them; those parts are not bodies, so Selection_ObjectAdded ignores
        /// them.
        /// </summary>
        private void cbPanelList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Clear();
            Selection.SelectedObjects.Clear();
            this._selectedNode = cbPanelList.SelectedItem as NodePanel;
            foreach (var paintPart in this._selectedNode.PartCollection)
            {
                Selection.SelectedObjects.Add(paintPart.RsPart);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Like ResetGUI it restores gray colours and empties the list, but it also clears the
        /// viewer selection and leaves the button states to SelectionChanged.
        /// </summary>
        private void Clear()
        {
            foreach (var item in selectedFaceList)
            {
                if (item is Face)
                {
                    (item as Face).Color = Color.Gray;

                }
                else if (item is Body)
                {
                    (item as Body).Color = Color.Gray;
                }
            }
            selectedFaceList.Clear();
            Selection.SelectedObjects.Clear();
            txtSelectedSurfaces.Text = String.Empty;
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }

        /// <summary>
        /// Refreshes the list on every click, so panels created since the editor opened, including
        /// ones made by an extraction, are offered.
        /// </summary>
        private void cbPanelList_Click(object sender, EventArgs e)
        {
            PopulatePanels();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Clears the highlights and detaches the global selection and key handlers before the
            // base dispose; without this the disposed control would still receive selection
            // events.
            Clear();
            DeInitalizes();
            base.Dispose(disposing);
        }
    }
}
