/*
 * Edits the poses of the selected paint targets and their SetBrush events live. The editor can
 * also take back those edits. When the editor is built or updated, it snapshots each target's
 * global matrix into initialTargets, keyed by its tree node. It also snapshots each SetBrush
 * event's position and major axis into initialBrushEvents, keyed by UID. Every control change
 * computes the increment since the values in the prev_ fields, moves the snapshot's targets by
 * that increment, and then repositions the brush events. Apply makes the current poses the new
 * snapshot and ends the undo step. Cancel writes the snapshot back. Close restores the snapshot
 * when edits are unapplied and rolls back the open undo step.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio.UI;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
	//This class is used only for the propertyWindow
	public class AdjustPositionandOrientation : SettingEditor
	{
		/// <summary>
		/// Non-null while an undo step opened by this editor is open. Apply and Close end the step
		/// and set this to null. The next value change sees null and opens a fresh step.
		/// </summary>
		internal static string undoAdjustPosOrientastionStepName = null;
		#region Fields

		private LgTask lgtask;
		TreeNode currentNode = new TreeNode();
		List<TreeNode> currentNodes = new List<TreeNode>();
		/// <summary>
		/// Static flag. The constructor and Update set it to false. Any value change, Apply or
		/// Close sets it to true.
		/// </summary>
		public static bool closeAdjustPosOrientation;
		Station stn = Project.ActiveProject as Station;
		string nodeText = string.Empty;
		RsTask currentTask;
		string title;
		ErrorProvider errorProvider1;
		ErrorProvider errorProvider2;
		ErrorProvider errorProvider3;

		/// <summary>
		/// Maps each PaintInstructionNode to the global Matrix4 of its target at the last snapshot.
		/// Its keys also decide which targets a value change moves.
		/// </summary>
		private Hashtable initialTargets;
		/// <summary>
		/// Maps a SetBrush node UID string to a SetBrushInfo holding the event position and its
		/// major axis letter "X", "Y" or "Z".
		/// </summary>
		private Hashtable initialBrushEvents;

		// previous dondition values ////////////////
		double prev_dx;
		double prev_dy;
		double prev_dz;
		double prev_dRx;
		double prev_dRy;
		double prev_dRz;

		/// <summary>
		/// While false, the ValueChanged handlers still update the prev_ fields but move nothing.
		/// This lets the controls be zeroed without touching the targets.
		/// </summary>
		private bool applyChanges = true; // if set to false then the UI won't appply the translation/rotation                                                                      

		private IContainer components;
		private NumericTextBox dzUpDown;
		private NumericTextBox dxUpDown;
		private NumericTextBox dyUpDown;
		private Label lblX;
		private ReferenceComboBox m_RefCoordSystem;
		private Label lblReference;
		private GroupBox gbTranslate;
		private Label lblGlobalAxis;
		private TableLayoutPanel translationPanel;
		private TableLayoutPanel tlpBtn;
		private Button btnCancel;
		private Button btnClose;
		private Button btnApply;
		private GroupBox gbRotate;
		private RadioButton rbZAxis;
		private RadioButton rbYAxis;
		private RadioButton rbXAxis;
		private DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx dRXRYRZ;
		private Label lblAboutLocalAxis;
		private Panel panel1;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds only the controls and theme handling. It opens no undo step and creates no
        /// snapshot tables; the constructor that takes the selection does that.
        /// </summary>
        public AdjustPositionandOrientation()
		{
			this.InitializeComponent();
			this.SetButtonsVisibility(visible: false);
            dxUpDown.Select();
            // initialise the prev_the values
            prev_dx = 0;
            prev_dy = 0;
            prev_dz = 0;
            prev_dRx = 0;
            prev_dRy = 0;
            prev_dRz = 0;
			this.BackColor = UIHelper.GetRSBackGroundColor();
			// Close removes this subscription again.
			UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
		}
		private void VisualStyle_ThemeChanged(object sender, System.EventArgs e)
		{
			this.BackColor = UIHelper.GetRSBackGroundColor();
		}
		/// <summary>
		/// Opens the undo step before any edit, so that every live move falls inside it and Close
		/// can roll it back. It then snapshots the selected nodes.
		/// </summary>
		public AdjustPositionandOrientation(List<TreeNode> currentSelectedNodes, string selectedNode, SettingCtrl settingCtrl, LgTask task)
			: base(settingCtrl)
		{

			// start the undo-able step
			undoAdjustPosOrientastionStepName = "Adjust Position Orientation";
			PaintAddin.UndoStepStart(AdjustPositionandOrientation.undoAdjustPosOrientastionStepName, false);

			lgtask = task;
            Helper.SyncValidActiveTask(lgtask);
			closeAdjustPosOrientation = false;
			InitializeComponent();
			this.SetButtonsVisibility(visible: false);
			// initialise the previous values
			prev_dx = 0;
			prev_dy = 0;
			prev_dz = 0;
			prev_dRx = 0;
			prev_dRy = 0;
			prev_dRz = 0;
			((DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox)dzUpDown).Controls[1].BackColor = System.Drawing.Color.FromArgb(192, 192, 255);  // Color.Blue;
			((DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox)dxUpDown).Controls[1].BackColor = System.Drawing.Color.MistyRose; //Color.Red;
			((DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox)dyUpDown).Controls[1].BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			currentNodes = currentSelectedNodes;
			currentTask = task.Task;
            nodeText = selectedNode;
			// Both tables must exist before the snapshot call below fills them.
			initialTargets = new Hashtable();
			initialBrushEvents = new Hashtable();
            try
			{
				// backup the global positions of the selected targets
				this.StoreIntialValuesOfTargets_SetBrushEvents();
			}
			catch (System.Exception ex)
			{
              PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Runs even if the snapshot failed, so the X box always starts with focus.
                this.dxUpDown.Select();
                this.dxUpDown.Focus();
            }
			this.BackColor = UIHelper.GetRSBackGroundColor();
        }
		#endregion

		#region Properties
		/// <summary>
		/// With more than one selected node the title ends in ":Multiple Targets"; otherwise it
		/// ends in the stored node text.
		/// </summary>
		public override string Title
		{
			get
			{
				if (currentNodes.Count > 1)
				{
					return DRAVEVIO.Robotics.Paint.RSPaintPP.ResManager.GetString("TW_TITLE_ADJUST_POS_ORIENTATION") + ":Multiple Targets";
				}
				else
				{
					return DRAVEVIO.Robotics.Paint.RSPaintPP.ResManager.GetString("TW_TITLE_ADJUST_POS_ORIENTATION") + ":" + this.nodeText;
				}
            }
			set
			{
				title = value;
			}
		}
		#endregion


		/// <summary>
		/// Reuses the open editor for a new selection. Any unapplied edits on the old selection are
		/// first undone from the old snapshot. Then the new nodes are snapshotted and every control
		/// is zeroed.
		/// </summary>
		public void Update(List<System.Windows.Forms.TreeNode> currentSelectedNodes, string selectedNode, SettingCtrl settingCtrl, RsTask task)
		{

			try
			{
				closeAdjustPosOrientation = false;

				try
				{



					// Must run before the store call, because the store call clears the tables
					// that hold the old selection's positions.
					RestoreIntialValuesOfTargets_BrushEvents();
					currentNodes = currentSelectedNodes;
					currentTask = task;
					nodeText = selectedNode;
					// backup the global positions of the selected targets
					this.StoreIntialValuesOfTargets_SetBrushEvents();


					// set the previous values and current values to zero
					prev_dx = 0;
					prev_dy = 0;
					prev_dz = 0;
					prev_dRx = 0;
					prev_dRy = 0;
					prev_dRz = 0;

					// sent applyChanges to false to avoid an unneeded recalculation of the targets when the values are reset to zero
					applyChanges = false;

					// These assignments may raise ValueChanged. That re-enables Apply and Cancel,
					// which is why the buttons are disabled again only after the zeroing.
					dxUpDown.Value = 0;
					dyUpDown.Value = 0;
					dzUpDown.Value = 0;
					dRXRYRZ.Value = 0;

					// restablish the value of applyChanges to start applying changes
					applyChanges = true;

					this.SetButtonsVisibility(visible: false);

				}
				catch (System.Exception ex)
				{
					PaintAddin.ErrorLog(ex);
				}
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		void ApplyPositionOrientationModification()
		{
			try
			{
				// Restart the undostep since close of the UI should remove our undo-step
				var isInUndoStep = Project.UndoContext.IsInUndoStep;
				// Apply ends the step and clears the name. The first edit after an Apply therefore
				// opens a new step here, so that a later Close can still roll it back.
				if (undoAdjustPosOrientastionStepName == null && !isInUndoStep)
				{
					undoAdjustPosOrientastionStepName = "Adjust Position Orientation";
					PaintAddin.UndoStepStart(AdjustPositionandOrientation.undoAdjustPosOrientastionStepName, false);
				}


				// The prev_ fields hold the values already applied, so each event moves the
				// targets only by the change. For example, if prev_dx is 5 and the box now reads
				// 8, dx is 3 mm and prev_dx becomes 8.
				double dx = (double)dxUpDown.Value - prev_dx;
				double dy = (double)dyUpDown.Value - prev_dy;
				double dz = (double)dzUpDown.Value - prev_dz;
				double dRx = 0;
				double dRy = 0;
				double dRz = 0;
				// The one slider serves all three axes, with a separate prev_ value per axis. Only
				// the checked axis gets an increment. For example, with X checked, a slider at 30
				// and prev_dRx at 10 give dRx 20.
				if (rbXAxis.Checked)
					dRx = dRXRYRZ.Value - prev_dRx;
				else if (rbYAxis.Checked)
					dRy = dRXRYRZ.Value - prev_dRy;
				else if (rbZAxis.Checked)
					dRz = dRXRYRZ.Value - prev_dRz;


				// Update the previous values
				prev_dx = (double)dxUpDown.Value;
				prev_dy = (double)dyUpDown.Value;
				prev_dz = (double)dzUpDown.Value;
				if (rbXAxis.Checked)
					prev_dRx = dRXRYRZ.Value;
				else if (rbYAxis.Checked)
					prev_dRy = dRXRYRZ.Value;
				else if (rbZAxis.Checked)
					prev_dRz = dRXRYRZ.Value;


				try
				{
					// The prev_ values were updated above regardless, so a reset done while this
					// is false leaves a zero baseline.
					if (applyChanges)
					{

						// Targets move first, then the events. With exactly one target in the
						// snapshot, its associated events go through the helper. Otherwise every
						// stored event is shifted by the translation only, since
						// RepositionSetBrushEvents takes no rotation.
						this.ModifyPositionOrientation_CurrentNodes(dx, dy, dz, dRx, dRy, dRz);
						ArrayList theInstructionNodes = new ArrayList(this.initialTargets.Keys);

						if (theInstructionNodes.Count == 1)
						{
							RsInstruction instruction = Helper.GetRsInstruction(theInstructionNodes[0] as PaintInstructionNode);
							RepositionSetBrushEvents_SingleInstruction(instruction);
						}
						else
						{
							RepositionSetBrushEvents(dx, dy, dz);
						}
					}
				}
				catch (System.Exception ex)
				{
					PaintAddin.ErrorLog(ex);
				}


			}
			catch (System.Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}


		/// <summary>
		/// Rebuilds both snapshot tables from currentNodes. A procedure expands to its strokes, and
		/// a stroke expands to its sub-nodes. A PaintL node stores its target, and a SetBrush node
		/// stores its event. If exactly one target results, all SetBrush instructions tied to that
		/// instruction are also stored.
		/// </summary>
		private void StoreIntialValuesOfTargets_SetBrushEvents()
		{
			try
			{

				try
				{
					initialTargets.Clear();

					initialBrushEvents.Clear();


					foreach (TreeNode node in currentNodes)
					{
						if (node is NodeProcedure)
						{
							var ps = Helper.GetPaintStrokes(node);
							if (ps.Count > 0)
							{
								foreach (TreeNode pstroke in ps)
								{
									StoreIntialValuesOfTargets_SetBrushEvents_PaintStroke(pstroke as NodeStroke);

								}
							}
						}
						else if (node is NodeStroke)
						{
							StoreIntialValuesOfTargets_SetBrushEvents_PaintStroke(node as NodeStroke);

						}
						else if (node is NodePaintL)
						{
							StoreIntialValuesOfTargets_Target(node as NodePaintL);

						}
						else if (node is NodeSetBrush)
						{
							// Add the setBrush information, we need to store the major axis exits as well.

							NodeSetBrush setNode = node as NodeSetBrush;
							// Hashtable.Add throws on a duplicate key. The same event can be
							// reached both directly and through a stroke, so any old entry is
							// removed first.
							if (initialBrushEvents.Contains(setNode.UID))
							{
								initialBrushEvents.Remove(setNode.UID);
							}

							Matrix4 initalSetEventPos = setNode.EventPosition;

							// The major axis comes from the fourth space-separated word of the
							// node text. A word starting with Y or Z picks that axis; anything
							// else keeps X.
							String[] text = setNode.Text.Split(' ');
							String majorAxis = "X";
							if (text.Length > 3 && text[3].ToString().StartsWith("Y"))
								majorAxis = "Y";
							else if (text.Length > 3 && text[3].ToString().StartsWith("Z"))
								majorAxis = "Z";


							SetBrushInfo info = new SetBrushInfo(initalSetEventPos, majorAxis);
							initialBrushEvents.Add(setNode.UID, info);

						}
					}
				}
				catch (System.Exception ex)
				{
					PaintAddin.ErrorLog(ex);
				}

				// Also save the events corresponding to the selected instruction when of only one instruction is selected.

				if (initialTargets.Count == 1)
				{
					ArrayList theInstructionNodes = new ArrayList(this.initialTargets.Keys);
					RsInstruction instruction = Helper.GetRsInstruction(theInstructionNodes[0] as PaintInstructionNode);
					if (instruction != null)
					{
						ArrayList allAssociatedEvents = Helper.GetAllAssociatedSetBrusheInstructions(instruction);

						if (allAssociatedEvents != null)
						{
							foreach (RsActionInstruction actInstr in allAssociatedEvents)
							{
								// Events are found through their instruction's UniqueId. An event
								// with no tree node is skipped.
								NodeSetBrush setNode = (NodeSetBrush)Helper.GetNodeFromUniqueId(actInstr.UniqueId);
								if (setNode != null)
								{
									if (initialBrushEvents.Contains(setNode.UID))
									{
										initialBrushEvents.Remove(setNode.UID);
									}

									Matrix4 initalSetEventPos = setNode.EventPosition;

									String[] text = setNode.Text.Split(' ');
									String majorAxis = "X";
									if (text.Length > 3 && text[3].ToString().StartsWith("Y"))
										majorAxis = "Y";
									else if (text.Length > 3 && text[3].ToString().StartsWith("Z"))
										majorAxis = "Z";


									SetBrushInfo info = new SetBrushInfo(initalSetEventPos, majorAxis);
									initialBrushEvents.Add(setNode.UID, info);

								}
							}
						}
					}
				}

			}
			catch (System.Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}


		/// <summary>
		/// Stores every PaintL target and SetBrush event among the stroke's sub-nodes. Other
		/// sub-node types are ignored.
		/// </summary>
		private void StoreIntialValuesOfTargets_SetBrushEvents_PaintStroke(NodeStroke selectedNode)
		{

			try
			{
				try
				{
					ArrayList nodeDrawsAndStations = null;
					nodeDrawsAndStations = Helper.GetSubNodes(selectedNode);
					if (nodeDrawsAndStations.Count > 0)
					{
						foreach (TreeNode nodeDraw in nodeDrawsAndStations)
						{

							if (nodeDraw is NodePaintL)
							{
								StoreIntialValuesOfTargets_Target(nodeDraw as NodePaintL);
							}
							else if (nodeDraw is NodeSetBrush)
							{
								NodeSetBrush setNode = nodeDraw as NodeSetBrush;
								if (initialBrushEvents.Contains(setNode.UID))
								{
									initialBrushEvents.Remove(setNode.UID);
								}

								Matrix4 initalSetEventPos = setNode.EventPosition;

                                String[] text= setNode.Text.Split(' ');
                                String majorAxis = "X";
                                if(text.Length > 3 && text[3].ToString().StartsWith("Y"))
                                    majorAxis = "Y";
                                else if (text.Length > 3 && text[3].ToString().StartsWith("Z"))
                                    majorAxis = "Z";


                                SetBrushInfo info = new SetBrushInfo(initalSetEventPos, majorAxis);
                                initialBrushEvents.Add(setNode.UID, info);
                                
							}
						}
					}


				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}
		
		/// <summary>
		/// Stores the target's global matrix only when the node resolves to an instruction and that
		/// instruction to a target. Nodes that fail either step are left out, so they are never
		/// moved or restored.
		/// </summary>
		private void StoreIntialValuesOfTargets_Target(NodePaintL node)
		{

			try
			{
				try
				{
					if (node != null)
					{
						NodePaintL theNode = node;

						{
							if (theNode.UID != "") // It's not a target
							{
								RsInstruction instruction = Helper.GetRsInstruction(theNode);
								if (instruction != null)
								{

									RsTarget t = Helper.GetTargetFromInstruction((RsMoveInstruction)instruction);
									if (t != null)
									{

										if (initialTargets.Contains(theNode))
										{
											initialTargets.Remove(theNode);
										}
										// The global matrix is stored, so a restore writes back
										// the same world pose whatever work object the target
										// uses.
										Matrix4 initialPos = t.Transform.GlobalMatrix;
										initialTargets.Add(theNode, initialPos);

									}
								}
							}
						}
					}

				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}



			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Called on Apply. It overwrites each stored target matrix and event position with the
		/// current value, so later Cancel or Close restore the applied pose instead of the
		/// original. The key set stays the same; entries that no longer resolve keep their old
		/// value.
		/// </summary>
		private void UpdateIntialValuesOfTargets_BrushEvents()
		{

			try
			{
				try
				{
					{
						// The keys are copied first because changing a Hashtable while enumerating
						// it throws InvalidOperationException.
						ArrayList theInstructioNode = new ArrayList(this.initialTargets.Keys);


						if (initialTargets.Count > 0)
						{
							foreach (PaintInstructionNode instNode in theInstructioNode)
							{
								RsInstruction instruction = Helper.GetRsInstruction(instNode);
								if (instruction != null)
								{
									RsTarget t = Helper.GetTargetFromInstruction((RsMoveInstruction)instruction);
									if (t != null)
									{
										Matrix4 modifiedMatrix = t.Transform.GlobalMatrix;
										if (initialTargets.Contains(instNode))
										{
											initialTargets.Remove(instNode);
										}
										initialTargets.Add(instNode, modifiedMatrix);
									}
								}
							}
						}
					}
				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}
				try
				{

					ArrayList theEventNode = new ArrayList(this.initialBrushEvents.Keys);
					if (initialBrushEvents.Count > 0)
					{
						foreach (String eventID in theEventNode)
						{
							String strNodeUID = eventID;
							NodeSetBrush theNode = (NodeSetBrush)Helper.GetNodeFromUniqueId(strNodeUID);
							if (theNode != null)
							{

								if (initialBrushEvents.Contains(strNodeUID))
								{
									initialBrushEvents.Remove(strNodeUID);
								}

								Matrix4 eventPos = theNode.EventPosition;

                                String[] text = theNode.Text.Split(' ');
                                String majorAxis = "X";
                                if (text.Length > 3 && text[3].ToString().StartsWith("Y"))
                                    majorAxis = "Y";
                                else if (text.Length > 3 && text[3].ToString().StartsWith("Z"))
                                    majorAxis = "Z";

                                SetBrushInfo info = new SetBrushInfo(eventPos, majorAxis);
                                initialBrushEvents.Add(theNode.UID, info);
				


							}
						}
					}
				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}


			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Writes the snapshot back. Each target gets its stored global matrix. Each event gets its
		/// stored position, its major-axis argument is rewritten in millimetres and the other two
		/// axis arguments are blanked. For example, a stored x of 0.12345 m gives XMajorAxis 123.45
		/// and argument 1 "123.45".
		/// </summary>
		internal void RestoreIntialValuesOfTargets_BrushEvents()
		{

			try
			{
				try
				{

					if (initialTargets.Count > 0)
					{

						IDictionaryEnumerator tdictEnum = initialTargets.GetEnumerator();
						// "Traverse the enumerator using the Reset and MoveNext methods."

						tdictEnum.Reset();
						// The Count check above guarantees a first entry, so a do-while after one
						// MoveNext visits every entry once.
						tdictEnum.MoveNext();


						do
						{
							RsInstruction instruction = Helper.GetRsInstruction(tdictEnum.Key as PaintInstructionNode);
							if (instruction != null)
							{
								RsTarget t = Helper.GetTargetFromInstruction((RsMoveInstruction)instruction);
								if (t != null)
								{
									t.Transform.GlobalMatrix = (Matrix4)initialTargets[tdictEnum.Key];

								}
							}
						}
						while (tdictEnum.MoveNext());
					}


				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}
				try
				{


					if (initialBrushEvents.Count > 0)
					{
						new ArrayList(this.initialTargets.Keys);

						IDictionaryEnumerator edictEnum = initialBrushEvents.GetEnumerator();
						// "Traverse the enumerator using the Reset and MoveNext methods."

						edictEnum.Reset();
						edictEnum.MoveNext();


						do
						{

							String eventID = (String)edictEnum.Key;
							NodeSetBrush theNode = (NodeSetBrush)Helper.GetNodeFromUniqueId(eventID);

							if (theNode != null)
							{
								RsActionInstruction actionInstr = (RsActionInstruction)Helper.GetRsInstruction(theNode);
								if (actionInstr != null)
								{
									if (initialBrushEvents.Contains(eventID))
									{
										SetBrushInfo info = (SetBrushInfo)initialBrushEvents[eventID];
										theNode.EventPosition = info.eventPosition;
										String majorAxis = info.majorAxix;
										if (majorAxis == "X")
										{
											// Positions are in metres and the arguments in
											// millimetres, hence the factor of 1000 before
											// rounding to two decimals.
											theNode.XMajorAxis = (decimal)theNode.EventPosition.Translation.x * 1000;
											actionInstr.InstructionArguments[1].Value = System.Math.Round(theNode.XMajorAxis, 2).ToString();
											actionInstr.InstructionArguments[2].Value = "";
											actionInstr.InstructionArguments[3].Value = "";

											theNode.Text = actionInstr.DisplayName;

										}
										if (majorAxis == "Y")
										{
											theNode.YMajorAxis = (decimal)theNode.EventPosition.Translation.y * 1000;
											actionInstr.InstructionArguments[1].Value = "";
											actionInstr.InstructionArguments[2].Value = System.Math.Round(theNode.YMajorAxis, 2).ToString();
											actionInstr.InstructionArguments[3].Value = "";

											theNode.Text = actionInstr.DisplayName;

										}
										if (majorAxis == "Z")
										{
											theNode.ZMajorAxis = (decimal)theNode.EventPosition.Translation.z * 1000;
											actionInstr.InstructionArguments[1].Value = "";
											actionInstr.InstructionArguments[2].Value = "";
											actionInstr.InstructionArguments[3].Value = System.Math.Round(theNode.ZMajorAxis, 2).ToString();

											theNode.Text = actionInstr.DisplayName;
										}
									}
								}
							}




						}
						while (edictEnum.MoveNext());
					}


				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Commits the edits made so far. It makes the current poses the new snapshot and zeroes
		/// the controls without moving anything. The finally block ends the undo step whenever one
		/// is open, so the edits since the last Apply become one undoable step.
		/// </summary>
		private void BtnApply_Click(object sender, System.EventArgs e)
		{
		    try{
			string projectName = string.Empty;
            try
            {
                projectName = lgtask.Task.Parent.ToString();
                Helper.SyncValidActiveTask(this.lgtask);
            }
			catch(Exception ex){
				 PaintAddin.ErrorLog(ex);
			}
            // Apply goes ahead only when the first child control of all three number boxes holds
            // text; otherwise an error is logged.
            if (this.dxUpDown.Controls[0].Text != string.Empty && this.dyUpDown.Controls[0].Text != string.Empty && this.dzUpDown.Controls[0].Text != string.Empty )
			{
				if (lgtask != null)
				{
					try
					{
						//update local dictionary for selected targets with new values
						this.UpdateIntialValuesOfTargets_BrushEvents();

						// set the previous values start over
						prev_dx = 0;
						prev_dy = 0;
						prev_dz = 0;
						prev_dRx = 0;
						prev_dRy = 0;
						prev_dRz = 0;

						// sent applyChanges to false to avoid an unneeded recalculation of the targets when the values are reset to zero
						applyChanges = false;

						dxUpDown.Value = 0;
						dyUpDown.Value = 0;
						dzUpDown.Value = 0;
						dRXRYRZ.Value = 0;

						// restablish the value of applyChanges to start applying changes
						applyChanges = true;

						this.SetButtonsVisibility(visible: false);
						PaintAddin.OutputLog(LogMessageSeverity.Information, projectName, DRAVEVIO.Robotics.Paint.RSPaintPP.ResManager.GetString("MSG_POSE_MODIFIED"));
					}
					catch (System.Exception ex)
					{
						PaintAddin.ErrorLog(ex);
					}
					AdjustPositionandOrientation.closeAdjustPosOrientation = true;
				}
			}
			else
			{
				PaintAddin.OutputLog(LogMessageSeverity.Error, projectName, "Please enter a valid value");
			}

			}
			catch (System.Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			finally
			{
				if (undoAdjustPosOrientastionStepName != null)
				{
					PaintAddin.UndoStepEnd();
					undoAdjustPosOrientastionStepName = null;
				}
			}
		}

		private void BtnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// If edits are unapplied, it restores the snapshot, closes the property editor and clears
		/// the open flags. In finally, it rolls back and ends the open undo step and unsubscribes
		/// from theme changes.
		/// </summary>
		public void Close()
		{
			try
			{
				try
				{
					try
					{
						// Any value change enables Apply, while Apply, Cancel and Update disable
						// it. An enabled button therefore means there are edits not yet applied.
						if (btnApply.Enabled)
						{
							// Restore the values to the previous state
							RestoreIntialValuesOfTargets_BrushEvents();
						}
						PaintAddin.browserWindow.ClosePropertiesSettingEditor();
						AdjustPositionandOrientation.closeAdjustPosOrientation = true;
						if (DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.isAdjustPosOrientationOpen)
						{
							DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.isAdjustPosOrientationOpen = false;
						}
					}
					catch (System.Exception ex)
					{
						PaintAddin.ErrorLog(ex);
					}
				}
				finally
				{
					if (undoAdjustPosOrientastionStepName != null)
					{
						// The step holds only the changes since the last Apply, because Apply ends
						// its step. The rollback therefore discards just the unapplied work.
						if (Project.UndoContext.IsInUndoStep)
						{
							PaintAddin.UndoStepRollback();
							PaintAddin.UndoStepEnd();
							undoAdjustPosOrientastionStepName = null;
						}
					}
				}
				UIEnvironment.VisualStyle.ThemeChanged -= VisualStyle_ThemeChanged;
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}

		}

		/// <summary>
		/// Puts the targets and events back to the snapshot and zeroes the controls with
		/// applyChanges off. The undo step stays open, so Close can still roll it back.
		/// </summary>
		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Restore the values to the previous state
				RestoreIntialValuesOfTargets_BrushEvents();


				// set the previous values start over
				prev_dx = 0;
				prev_dy = 0;
				prev_dz = 0;
				prev_dRx = 0;
				prev_dRy = 0;
				prev_dRz = 0;

				// sent applyChanges to false to avoid an unneeded recalculation of the targets when the values are reset to zero
				applyChanges = false;

				dxUpDown.Value = 0;
				dyUpDown.Value = 0;
				dzUpDown.Value = 0;
				dRXRYRZ.Value = 0;
                dRXRYRZ.Value = 0;
                dRXRYRZ.Value = 0;
				btnClose.Focus();
                dxUpDown.ErrorProviderControl.Dispose();
                dyUpDown.ErrorProviderControl.Dispose();
                dzUpDown.ErrorProviderControl.Dispose();
				// restablish the value of applyChanges to start applying changes
				applyChanges = true;

				this.SetButtonsVisibility(visible: false);
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// All four ValueChanged handlers do the same thing: apply the increment, enable Apply and
		/// Cancel, and set the static flag.
		/// </summary>
		private void dxUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				ApplyPositionOrientationModification();
				this.SetButtonsVisibility(visible: true);
				closeAdjustPosOrientation = true;
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Switches Enabled, not Visible. Close reads btnApply.Enabled to decide whether to
		/// restore.
		/// </summary>
		private void SetButtonsVisibility(bool visible)
		{
			this.btnApply.Enabled = visible;
			this.btnCancel.Enabled = visible;
		}

		private void dyUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.ApplyPositionOrientationModification();
				this.SetButtonsVisibility(visible: true);
				closeAdjustPosOrientation = true;
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		private void dzUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				ApplyPositionOrientationModification();
				this.SetButtonsVisibility(true);
				closeAdjustPosOrientation = true;
			}
			catch (System.Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}
		private void dRXRYRZ_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				ApplyPositionOrientationModification();
				this.SetButtonsVisibility(visible: true);
				closeAdjustPosOrientation = true;
			}
			catch (System.Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Iterates the snapshot's keys, not currentNodes, so exactly the targets that were stored
		/// get moved. Instructions that no longer resolve are skipped.
		/// </summary>
		public void ModifyPositionOrientation_CurrentNodes(double dx, double dy, double dz, double dRx, double dRy, double dRz)
		{
			try
			{

				try
				{
					ArrayList theInstructioNode = new ArrayList(this.initialTargets.Keys);

					if (theInstructioNode.Count > 0)
					{
						foreach (PaintInstructionNode instNode in theInstructioNode)
						{

							RsInstruction instruction = Helper.GetRsInstruction(instNode);
							if (instruction != null)
							{
								RsTarget t = Helper.GetTargetFromInstruction((RsMoveInstruction)instruction);
								this.ModifyPositionOrientation_Target(t, instruction, currentTask, dx, dy, dz, dRx, dRy, dRz);

							}
						}
					}
				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}

			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}


		}

		/// <summary>
		/// Applies each nonzero rotation through the helper in the order X, Y, Z, and then the
		/// translation. Offsets arrive in millimetres and are scaled to metres, so dx 5 becomes
		/// 0.005. From the live path only one rotation is ever nonzero at a time.
		/// </summary>
		public void ModifyPositionOrientation_Target(RsTarget target, RsInstruction instr, RsTask currentTask, double dx, double dy, double dz, double dRx, double dRy, double dRz)
		{

			try
			{
				if (target != null && instr != null)
				{

					// To rotate
					if (dRx != 0)
						Helper.RotateAroundX(target, dRx);
					if (dRy != 0)
						Helper.RotateAroundY(target, dRy);
					if (dRz != 0)
						Helper.RotateAroundZ(target, dRz);



					// To translate
					Matrix4 m = target.Transform.GlobalMatrix;
					m.Translate(dx * 0.001, dy * 0.001, dz * 0.001);
					target.Transform.GlobalMatrix = m;

				}
			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Moves every stored event by the translation in global axes. The work object used is the
		/// one belonging to the target of the next PaintL instruction after the event. Events
		/// without such an instruction or target are left where they are.
		/// </summary>
		public void RepositionSetBrushEvents(double dx, double dy, double dz)
		{

			try
			{
				try
				{
					ArrayList theEventNode = new ArrayList(initialBrushEvents.Keys);
					if (theEventNode.Count > 0)
					{
						foreach (String eventID in theEventNode)
						{
							String eventNode = eventID;
							Project pr = Project.ActiveProject;
							NodeSetBrush theEventNode1 = (NodeSetBrush)Helper.GetNodeFromUniqueId(eventNode);
							RsActionInstruction actionInstr = (RsActionInstruction)Helper.GetRsInstruction(theEventNode1);

							if (theEventNode1 != null && actionInstr != null)
							{
								RsInstruction pInstr = Helper.GetNextPaintLInstruction(actionInstr);
								if (pInstr != null)
								{
									NodePaintL pNode = (NodePaintL)Helper.GetNodeFromUniqueId(pInstr.UniqueId);
									if (pNode != null)
									{
										RsInstruction pInstr1 = Helper.GetRsInstruction(pNode);
										if (pInstr1 != null)
										{
											RsTarget target = Helper.GetTargetFromInstruction((RsMoveInstruction)pInstr1);
											if (target != null)
											{
												Matrix4 robwobjMatrix = target.WorkObject.ObjectFrame.GlobalMatrix;
												// The event position is in the work object frame
												Matrix4 eventPosi = theEventNode1.EventPosition;
												// The event position is relative to the work object,
												// so it is first multiplied into global coordinates
												// before the global offsets are added. For example,
												// with an identity work object, x 0.1 plus dx 20 mm
												// gives 0.12.
												eventPosi = robwobjMatrix * eventPosi;
												Vector3 eventPosiVec = new Vector3(eventPosi.Translation.x + (dx * 0.001), eventPosi.Translation.y + (dy * 0.001), eventPosi.Translation.z + (dz * 0.001));
												Matrix4 eventMatrix = new Matrix4(eventPosiVec);
												eventPosi = eventMatrix;
												// Inverting the work object's global matrix turns
												// the product back into work object coordinates.
												// With the example above, x 0.12 becomes XMajorAxis
												// 120 and argument 1 becomes "120".
												robwobjMatrix.InvertRigid();
												Matrix4 pRobEvenMatrix = robwobjMatrix * eventPosi;
												theEventNode1.EventPosition = pRobEvenMatrix;
                                                String[] text = theEventNode1.Text.Split(' ');
                                                if (text.Length > 3 && text[3].ToString().StartsWith("X"))
                                                {
                                                    theEventNode1.XMajorAxis = (decimal)pRobEvenMatrix.Translation.x * 1000;
                                                    actionInstr.InstructionArguments[1].Value = System.Math.Round(theEventNode1.XMajorAxis, 2).ToString();
                                                }
                                                if (text.Length > 3 && text[3].ToString().StartsWith("Y"))
                                                {
                                                    theEventNode1.YMajorAxis = (decimal)pRobEvenMatrix.Translation.y * 1000;
                                                    actionInstr.InstructionArguments[2].Value = System.Math.Round(theEventNode1.YMajorAxis, 2).ToString();
                                                }
                                                 if (text.Length > 3 && text[3].ToString().StartsWith("Z"))
                                                {
                                                    theEventNode1.ZMajorAxis = (decimal)pRobEvenMatrix.Translation.z * 1000;
                                                    actionInstr.InstructionArguments[3].Value = System.Math.Round(theEventNode1.ZMajorAxis, 2).ToString();
                                                }

												// The tree text is refreshed from the instruction's
												// display name after its arguments change.
												theEventNode1.Text = actionInstr.DisplayName;

											}
										}
									}
								}
							}
						}
					}
				}
				catch (System.Exception ex)
				{

					PaintAddin.ErrorLog(ex);
				}


			}
			catch (System.Exception ex)
			{

				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Only the first associated SetBrush instruction is passed to Helper.EventPositioning.
		/// When there are none, nothing happens.
		/// </summary>
		public void RepositionSetBrushEvents_SingleInstruction(RsInstruction instr)
		{
			ArrayList assocRsInstr = Helper.GetAllAssociatedSetBrusheInstructions(instr);
			if (assocRsInstr != null)
				if (assocRsInstr.Count > 0)
					Helper.EventPositioning((RsActionInstruction)assocRsInstr[0],true);

		}

		private void grbTarget_Enter(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Enter runs Apply when the Apply button is enabled. Escape asks the browser window to
		/// close the settings editor.
		/// </summary>
		private void AdjustPositionandOrientation_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (btnApply.Enabled)
				{
					this.BtnApply_Click(sender, e);
				}
			}

			else if (e.KeyChar == (char)Keys.Escape)
			{
				PaintAddin.browserWindow.ClosePropertiesSettingEditor();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The three offset boxes accept -1e9 to 1e9 in steps of 1. The slider runs from -180 to
		/// 180 degrees. X is checked at start, so rotation begins about X.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
			this.dzUpDown = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.dxUpDown = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
			this.dyUpDown = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
			this.lblX = new System.Windows.Forms.Label();
			this.m_RefCoordSystem = new DRAVEVIO.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
			this.lblReference = new System.Windows.Forms.Label();
			this.gbTranslate = new System.Windows.Forms.GroupBox();
			this.lblGlobalAxis = new System.Windows.Forms.Label();
			this.translationPanel = new System.Windows.Forms.TableLayoutPanel();
			this.tlpBtn = new System.Windows.Forms.TableLayoutPanel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.gbRotate = new System.Windows.Forms.GroupBox();
			this.rbZAxis = new System.Windows.Forms.RadioButton();
			this.rbYAxis = new System.Windows.Forms.RadioButton();
			this.rbXAxis = new System.Windows.Forms.RadioButton();
			this.dRXRYRZ = new DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx();
			this.lblAboutLocalAxis = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
			this.gbTranslate.SuspendLayout();
			this.translationPanel.SuspendLayout();
			this.tlpBtn.SuspendLayout();
			this.gbRotate.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProvider3
			// 
			this.errorProvider3.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider3.ContainerControl = this;
			// 
			// dzUpDown
			// 
			this.dzUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.dzUpDown.BackColor = System.Drawing.SystemColors.Control;
			this.dzUpDown.ErrorProviderControl = this.errorProvider3;
			this.dzUpDown.ExpressionErrorString = "Bad Expression";
			this.dzUpDown.LabelText = null;
			this.dzUpDown.Location = new System.Drawing.Point(161, 5);
			this.dzUpDown.MaxValue = 1000000000D;
			this.dzUpDown.MaxValueErrorString = "Value exceeds maximum";
			this.dzUpDown.MinValue = -1000000000D;
			this.dzUpDown.MinValueErrorString = "Value is below minimum";
			this.dzUpDown.Name = "dzUpDown";
			this.dzUpDown.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
			this.dzUpDown.ReadOnly = false;
			this.dzUpDown.ShowLabel = false;
			this.dzUpDown.Size = new System.Drawing.Size(73, 20);
			this.dzUpDown.StepSize = 1D;
			this.dzUpDown.TabIndex = 5;
			this.dzUpDown.UserEdited = false;
			this.dzUpDown.Value = 0D;
			this.dzUpDown.ValueChanged += new System.EventHandler(this.dzUpDown_ValueChanged);
			this.dzUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdjustPositionandOrientation_KeyPress);
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider1.ContainerControl = this;
			// 
			// dxUpDown
			// 
			this.dxUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.dxUpDown.BackColor = System.Drawing.SystemColors.Control;
			this.dxUpDown.ErrorProviderControl = this.errorProvider1;
			this.dxUpDown.ExpressionErrorString = "Bad Expression";
			this.dxUpDown.LabelText = null;
			this.dxUpDown.Location = new System.Drawing.Point(3, 5);
			this.dxUpDown.MaxValue = 1000000000D;
			this.dxUpDown.MaxValueErrorString = "Value exceeds maximum";
			this.dxUpDown.MinValue = -1000000000D;
			this.dxUpDown.MinValueErrorString = "Value is below minimum";
			this.dxUpDown.Name = "dxUpDown";
			this.dxUpDown.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
			this.dxUpDown.ReadOnly = false;
			this.dxUpDown.ShowLabel = false;
			this.dxUpDown.Size = new System.Drawing.Size(73, 20);
			this.dxUpDown.StepSize = 1D;
			this.dxUpDown.TabIndex = 3;
			this.dxUpDown.UserEdited = false;
			this.dxUpDown.Value = 0D;
			this.dxUpDown.ValueChanged += new System.EventHandler(this.dxUpDown_ValueChanged);
			this.dxUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdjustPositionandOrientation_KeyPress);
			// 
			// errorProvider2
			// 
			this.errorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider2.ContainerControl = this;
			// 
			// dyUpDown
			// 
			this.dyUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.dyUpDown.BackColor = System.Drawing.SystemColors.Control;
			this.dyUpDown.ErrorProviderControl = this.errorProvider2;
			this.dyUpDown.ExpressionErrorString = "Bad Expression";
			this.dyUpDown.LabelText = null;
			this.dyUpDown.Location = new System.Drawing.Point(82, 5);
			this.dyUpDown.MaxValue = 1000000000D;
			this.dyUpDown.MaxValueErrorString = "Value exceeds maximum";
			this.dyUpDown.MinValue = -1000000000D;
			this.dyUpDown.MinValueErrorString = "Value is below minimum";
			this.dyUpDown.Name = "dyUpDown";
			this.dyUpDown.Quantity = DRAVEVIO.Robotics.RobotStudio.BuiltinQuantity.None;
			this.dyUpDown.ReadOnly = false;
			this.dyUpDown.ShowLabel = false;
			this.dyUpDown.Size = new System.Drawing.Size(73, 20);
			this.dyUpDown.StepSize = 1D;
			this.dyUpDown.TabIndex = 4;
			this.dyUpDown.UserEdited = false;
			this.dyUpDown.Value = 0D;
			this.dyUpDown.ValueChanged += new System.EventHandler(this.dyUpDown_ValueChanged);
			this.dyUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdjustPositionandOrientation_KeyPress);
			// 
			// lblX
			// 
			this.lblX.AutoSize = true;
			this.lblX.Location = new System.Drawing.Point(-2, 345);
			this.lblX.Name = "lblX";
			this.lblX.Size = new System.Drawing.Size(14, 13);
			this.lblX.TabIndex = 32;
			this.lblX.Text = "X";
			// 
			// m_RefCoordSystem
			// 
			this.m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_RefCoordSystem.GraphicalFrameSize = 0.25D;
			this.m_RefCoordSystem.GraphicalFrameWidth = 5;
			this.m_RefCoordSystem.Location = new System.Drawing.Point(15, 35);
			this.m_RefCoordSystem.Name = "m_RefCoordSystem";
			this.m_RefCoordSystem.RefCoordSys = null;
			this.m_RefCoordSystem.ShowGraphicalFrame = true;
			this.m_RefCoordSystem.Size = new System.Drawing.Size(18, 21);
			this.m_RefCoordSystem.TabIndex = 37;
			this.m_RefCoordSystem.Visible = false;
			// 
			// lblReference
			// 
			this.lblReference.AutoSize = true;
			this.lblReference.Location = new System.Drawing.Point(17, 18);
			this.lblReference.Name = "lblReference";
			this.lblReference.Size = new System.Drawing.Size(57, 13);
			this.lblReference.TabIndex = 0;
			this.lblReference.Text = "Reference";
			this.lblReference.Visible = false;
			// 
			// gbTranslate
			// 
			this.gbTranslate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTranslate.Controls.Add(this.lblGlobalAxis);
			this.gbTranslate.Controls.Add(this.translationPanel);
			this.gbTranslate.Location = new System.Drawing.Point(9, 8);
			this.gbTranslate.MinimumSize = new System.Drawing.Size(228, 74);
			this.gbTranslate.Name = "gbTranslate";
			this.gbTranslate.Size = new System.Drawing.Size(246, 81);
			this.gbTranslate.TabIndex = 35;
			this.gbTranslate.TabStop = false;
			this.gbTranslate.Text = "Translate (mm)";
			// 
			// lblGlobalAxis
			// 
			this.lblGlobalAxis.AutoSize = true;
			this.lblGlobalAxis.Location = new System.Drawing.Point(6, 21);
			this.lblGlobalAxis.Name = "lblGlobalAxis";
			this.lblGlobalAxis.Size = new System.Drawing.Size(98, 13);
			this.lblGlobalAxis.TabIndex = 0;
			this.lblGlobalAxis.Text = "About Global X,Y,Z";
			// 
			// translationPanel
			// 
			this.translationPanel.AllowDrop = true;
			this.translationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.translationPanel.ColumnCount = 3;
			this.translationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.translationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.translationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.translationPanel.Controls.Add(this.dzUpDown, 2, 1);
			this.translationPanel.Controls.Add(this.dxUpDown, 0, 1);
			this.translationPanel.Controls.Add(this.dyUpDown, 1, 1);
			this.translationPanel.Location = new System.Drawing.Point(6, 38);
			this.translationPanel.Name = "translationPanel";
			this.translationPanel.RowCount = 2;
			this.translationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.translationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.translationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.translationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.translationPanel.Size = new System.Drawing.Size(237, 30);
			this.translationPanel.TabIndex = 2;
			// 
			// tlpBtn
			// 
			this.tlpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpBtn.ColumnCount = 3;
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBtn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBtn.Controls.Add(this.btnCancel, 0, 0);
			this.tlpBtn.Controls.Add(this.btnClose, 2, 0);
			this.tlpBtn.Controls.Add(this.btnApply, 1, 0);
			this.tlpBtn.Location = new System.Drawing.Point(13, 178);
			this.tlpBtn.Name = "tlpBtn";
			this.tlpBtn.RowCount = 1;
			this.tlpBtn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBtn.Size = new System.Drawing.Size(243, 33);
			this.tlpBtn.TabIndex = 9;
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnCancel.Location = new System.Drawing.Point(3, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(165, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnApply.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnApply.Location = new System.Drawing.Point(84, 3);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 10;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
			// 
			// gbRotate
			// 
			this.gbRotate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbRotate.Controls.Add(this.rbZAxis);
			this.gbRotate.Controls.Add(this.rbYAxis);
			this.gbRotate.Controls.Add(this.rbXAxis);
			this.gbRotate.Controls.Add(this.dRXRYRZ);
			this.gbRotate.Controls.Add(this.lblAboutLocalAxis);
			this.gbRotate.Location = new System.Drawing.Point(9, 82);
			this.gbRotate.MinimumSize = new System.Drawing.Size(228, 88);
			this.gbRotate.Name = "gbRotate";
			this.gbRotate.Size = new System.Drawing.Size(246, 90);
			this.gbRotate.TabIndex = 36;
			this.gbRotate.TabStop = false;
			this.gbRotate.Text = "Rotate (deg)";
			// 
			// rbZAxis
			// 
			this.rbZAxis.AutoSize = true;
			this.rbZAxis.Location = new System.Drawing.Point(85, 37);
			this.rbZAxis.Name = "rbZAxis";
			this.rbZAxis.Size = new System.Drawing.Size(32, 17);
			this.rbZAxis.TabIndex = 3;
			this.rbZAxis.Text = "Z";
			this.rbZAxis.UseVisualStyleBackColor = true;
			// 
			// rbYAxis
			// 
			this.rbYAxis.AutoSize = true;
			this.rbYAxis.Location = new System.Drawing.Point(47, 37);
			this.rbYAxis.Name = "rbYAxis";
			this.rbYAxis.Size = new System.Drawing.Size(32, 17);
			this.rbYAxis.TabIndex = 2;
			this.rbYAxis.Text = "Y";
			this.rbYAxis.UseVisualStyleBackColor = true;
			// 
			// rbXAxis
			// 
			this.rbXAxis.AutoSize = true;
			this.rbXAxis.Checked = true;
			this.rbXAxis.Location = new System.Drawing.Point(7, 37);
			this.rbXAxis.Name = "rbXAxis";
			this.rbXAxis.Size = new System.Drawing.Size(32, 17);
			this.rbXAxis.TabIndex = 1;
			this.rbXAxis.TabStop = true;
			this.rbXAxis.Text = "X";
			this.rbXAxis.UseVisualStyleBackColor = true;
			// 
			// dRXRYRZ
			// 
			this.dRXRYRZ.AllowEdit = true;
			this.dRXRYRZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dRXRYRZ.BackColor = System.Drawing.Color.LightGray;
			this.dRXRYRZ.FineTune = false;
			this.dRXRYRZ.FineTuneDelta = 1D;
			this.dRXRYRZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.dRXRYRZ.InnerMaxLimit = 180D;
			this.dRXRYRZ.InnerMinLimit = -180D;
			this.dRXRYRZ.IsExtAxis = false;
			this.dRXRYRZ.LargeDelta = 10D;
			this.dRXRYRZ.Location = new System.Drawing.Point(7, 60);
			this.dRXRYRZ.Name = "dRXRYRZ";
			this.dRXRYRZ.OuterMaxLimit = 180D;
			this.dRXRYRZ.OuterMinLimit = -180D;
			this.dRXRYRZ.RubberBandMode = false;
			this.dRXRYRZ.ShowButtons = false;
			this.dRXRYRZ.ShowLimits = true;
			this.dRXRYRZ.ShowSliderValue = true;
			this.dRXRYRZ.Size = new System.Drawing.Size(233, 18);
			this.dRXRYRZ.SmallDelta = 1D;
			this.dRXRYRZ.TabIndex = 6;
			this.dRXRYRZ.Text = "sliderEx1";
			this.dRXRYRZ.Value = 0D;
			this.dRXRYRZ.ValueChanged += new System.EventHandler(this.dRXRYRZ_ValueChanged);
			this.dRXRYRZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdjustPositionandOrientation_KeyPress);
			// 
			// lblAboutLocalAxis
			// 
			this.lblAboutLocalAxis.AutoSize = true;
			this.lblAboutLocalAxis.Location = new System.Drawing.Point(6, 20);
			this.lblAboutLocalAxis.Name = "lblAboutLocalAxis";
			this.lblAboutLocalAxis.Size = new System.Drawing.Size(86, 13);
			this.lblAboutLocalAxis.TabIndex = 0;
			this.lblAboutLocalAxis.Text = "About Local Axis";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbRotate);
			this.panel1.Controls.Add(this.tlpBtn);
			this.panel1.Controls.Add(this.gbTranslate);
			this.panel1.Controls.Add(this.lblReference);
			this.panel1.Controls.Add(this.m_RefCoordSystem);
			this.panel1.Controls.Add(this.lblX);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 214);
			this.panel1.TabIndex = 0;
			// 
			// AdjustPositionandOrientation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(236, 205);
			this.Controls.Add(this.panel1);
			this.Name = "AdjustPositionandOrientation";
			this.Size = new System.Drawing.Size(264, 214);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdjustPositionandOrientation_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
			this.gbTranslate.ResumeLayout(false);
			this.gbTranslate.PerformLayout();
			this.translationPanel.ResumeLayout(false);
			this.tlpBtn.ResumeLayout(false);
			this.gbRotate.ResumeLayout(false);
			this.gbRotate.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
