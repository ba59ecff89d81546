/*
 * Provides the freehand panel-cutting control: the user picks points on the faces of one workpiece
 * panel, and the control shows them as spheres joined by a blue polyline, previews cutting planes
 * along that line, and then splits the panel. Choosing a workpiece fills the panel combo box, and
 * choosing a panel colors and frames it and caches its faces. Picks add points to the shared
 * points collection, stored in the first picked part's local frame; _points_Changed is subscribed
 * to that collection and keeps the list box (with a fixed "add point" entry at index 0) and the
 * indicators in step. The same button first previews and, once planes exist, applies, tracked by
 * isPreviewMode. ActivateControl subscribes to graphic picks and DeactivateControl must undo that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// The list box index and the points index differ by one throughout: list item n shows points[n
	/// - 1].
	/// </summary>
	public class UCFreehand : UCBase
	{
		/// <summary>
		/// Container for designer components, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label _targetPointsListLabel;
		private System.Windows.Forms.ListBox _pointsListCtrl;
		private System.Windows.Forms.Button _btnMoveUp;
		private System.Windows.Forms.Button _btnMoveDown;
		private System.Windows.Forms.Button _btnDelete;
		private System.Windows.Forms.CheckBox _isLoopCtrl;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label _lblPanelName;
		private System.Windows.Forms.ComboBox cbPanelList;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.Button _btnClear;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.ComboBox cbWorkpiece;
		private System.Windows.Forms.Label lbWorkpiece;
		private System.Windows.Forms.PictureBox pbWarning;
		private System.Windows.Forms.Label lblWarning;

		/// <summary>
		/// Temporary plane object to resize cutting plane
		/// </summary>
		private readonly string freehandPlaneName = "MeshModel_ClippingPlane";

		/// <summary>
		/// Faces of the selected panel's parts, set when a panel is chosen and used to accept or
		/// reject picked faces.
		/// </summary>
		private List<Face> faces;

		/// <summary>
		/// One sphere indicator per entry of points, in the same order; UpdateIndicator adds, moves
		/// and trims them to match.
		/// </summary>
		private readonly List<IndicatorObject> indicatorPoints = new List<IndicatorObject>();

		/// <summary>
		/// The blue polyline indicator; it is null whenever fewer than two points exist or
		/// indicators were removed.
		/// </summary>
		private IndicatorObject indicatorFeatureLine;

		/// <summary>
		/// Panel being cut; its Tag is cast to PaintPanel wherever its parts are needed.
		/// </summary>
		private NodePanel selectedPanel;

		/// <summary>
		/// Picked points in ReferencePart's local frame, so they follow the part if it moves.
		/// </summary>
		private readonly PointCollection points = new PointCollection();
		/// <summary>
		/// Color given back to the workpiece and panel parts after they were grayed or painted
		/// ivory.
		/// </summary>
		private Color defaultColor = Color.Gray;

		/// <summary>
		/// True while the apply button previews; Preview sets it false once the cutting-plane group
		/// exists, and SetPreviewMode(true) restores it.
		/// </summary>
		private bool isPreviewMode = true;

		/// <summary>
		/// Without a panel, the workpiece combo box falls back to its first item.
		/// </summary>
		public UCFreehand()
		{
			this.ReferencePart = null;
			InitializeComponent();
			InitializeUI();
		}


		/// <summary>
		/// The given panel is stored before InitializeUI so PopulateWorkpieces can preselect its
		/// workpiece.
		/// </summary>
		public UCFreehand(NodePanel panel)
		{
			this.ReferencePart = null;
			this.selectedPanel = panel;
			this.InitializeComponent();
			this.InitializeUI();
			
		}

		/// <summary>
		/// Returns the collection this control edits, so changes made through it reach the list box
		/// through the subscribed Changed handler.
		/// </summary>
		public PointCollection Points
		{
			get
			{
				return this.points;
			}
		}

		public bool IsLoop
		{
			get
			{
				return this._isLoopCtrl.Checked;
			}
			set
			{
				// Redraws only on a real change, so setting the same value is a no-op.
				if (this._isLoopCtrl.Checked != value)
				{
					this._isLoopCtrl.Checked = value;
					this.UpdateIndicator(true);
				}
			}
		}

		/// <summary>
		/// Part of the face picked when no points existed; every stored point is relative to its
		/// transform.
		/// </summary>
		public Part ReferencePart { get; private set; }

		/// <summary>
		/// Last polyline part built by UpdateIndicator; Preview adds it to the station.
		/// </summary>
		internal Part Polyline { get; private set; }
		
		#region Initialize UI

		/// <summary>
		/// Event handlers are already wired by InitializeComponent, so selections made here run the
		/// combo box handlers too.
		/// </summary>
		private void InitializeUI()
		{
			this.points.Changed += this._points_Changed;

			// Setting the workpiece selection raises cbWorkpiece_SelectedIndexChanged, which fills
			// the panel list and may select a panel, which in turn caches that panel's faces.
			this.PopulateWorkpieces();
			// Adds list item 0, which must exist before the list selection is set to 0.
			this.InitializeText();
			// Runs while the list has no selection, so it takes the "nothing selected" branch and
			// switches the active picker to face-loop picking; an active graphic control is
			// expected here.
			this.SetBtnStatus();
			// Starts on the "add point" entry so the first pick adds a point.
			_pointsListCtrl.SelectedIndex = 0;
			this.ControlHeaderText = ResManager.GetString("MSG_FREEHAND_HEADERTEXT");
			// Part, face-loop and body modes are accepted; any other mode shows a warning in the
			// notification area.
			switch (CommonFunctions.ModeSelection)
			{
				case SelectionModes.Part:
				case SelectionModes.FaceLoop:
				case SelectionModes.Body:
					break;
				default:
					this.ShowHideLabel(true, ResManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PARTBODYSURFACE"));
					break;
			}
		}

		/// <summary>
		/// Rebuilds the workpiece list, skipping any workpiece already listed, and then picks the
		/// current workpiece.
		/// </summary>
		private void PopulateWorkpieces()
		{
			cbWorkpiece.Items.Clear();

			foreach (PaintWorkpiece item in WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs)
			{
				if (!cbWorkpiece.Items.Contains(item))
				{
					cbWorkpiece.Items.Add(item);
				}
			}

			// A panel given to the constructor preselects its own workpiece when that workpiece is
			// listed.
			if (this.selectedPanel != null && this.selectedPanel.Parent is NodeWorkpiece)
			{
				// The panel's parent node holds the workpiece as its Component.
				NodeWorkpiece parentComponent = (NodeWorkpiece)this.selectedPanel.Parent;
				if (this.cbWorkpiece.Items.Contains(parentComponent.Component))
				{
					this.cbWorkpiece.SelectedItem = parentComponent.Component;
				}
				else if (this.cbWorkpiece.Items.Count > 0)
				{
					this.cbWorkpiece.SelectedIndex = 0;
				}
			}
			else if (this.cbWorkpiece.Items.Count > 0)
			{
				this.cbWorkpiece.SelectedIndex = 0;
			}
			// The first component's color is kept so the workpiece can be recolored after
			// highlighting.
			GraphicComponentGroup gcGroup = cbWorkpiece.SelectedItem as GraphicComponentGroup;
			// Only a workpiece that is a GraphicComponentGroup with at least one component
			// supplies the default color; otherwise gray stays.
			if (gcGroup != null && gcGroup.GraphicComponents.Count > 0)
			{
				this.defaultColor = gcGroup.GraphicComponents[0].Color;
			}
		}

		/// <summary>
		/// Unsubscribes from picks, clears the points and restores panel colors.
		/// </summary>
		public override void DeactivateControl()
		{
			this.DeInitializeEvents();
		}

		/// <summary>
		/// Switches the active picker, if any, to face-loop picking without snapping and starts
		/// listening for picks.
		/// </summary>
		public override void ActivateControl()
		{
			// Face-loop picking without snapping lets the user pick free points on a surface.
			if(GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null) 
			{
				GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.FaceLoop;
				GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
			}
			// DeactivateControl unsubscribes this handler; activating twice without deactivating
			// would subscribe it twice.
			GraphicPicker.GraphicPick += this.GraphicPicker_GraphicPick;
		}

		/// <summary>
		/// Rebuilds the panel list for the current workpiece.
		/// </summary>
		internal void ResetText(string text)
		{
			PopulatePanels();
		}
		
		/// <summary>
		/// Sets localized texts and icons, and adds the fixed "add point" entry as list item 0.
		/// </summary>
		private void InitializeText()
		{
			this._targetPointsListLabel.Text = ResManager.GetString("CustomizedPoints_FeatureLinePoints");
			this._pointsListCtrl.Items.Add(ResManager.GetString("CustomizedPoints_FeatureLineAddPoint"));
			this._btnClear.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
			this._isLoopCtrl.Text = ResManager.GetString("CustomizedPoints_IsLoop");

			this._btnMoveUp.Image = UI.Properties.RibbonImages.moveUp;
			this._btnMoveDown.Image = UI.Properties.RibbonImages.moveDown;
			this._btnDelete.Image = UI.Properties.RibbonImages.delete;
		}
		
		/// <summary>
		/// Finds all the faces of the different parts in the part collection
		/// </summary>
		private List<Face> GetAllValidFaces(PaintPanel partCollection)
		{
			List<Face> faces = null;
			// Walks part, body, shell and face in order; a COMException ends the walk, and the
			// faces gathered so far are returned in a non-null list.
			try
			{
				faces = new List<Face>();
				foreach (Part currPart in partCollection.PartRefs)
				{
					foreach (Body currBody in currPart.Bodies)
					{
						foreach (Shell currShell in currBody.Shells)
						{
							foreach (Face f in currShell.Faces)
							{
								faces.Add(f);
							}
						}
					}
				}
			}
			catch (COMException) { }
			return faces;
		}

		#endregion

		#region Function to display Indicators

		/// <summary>
		/// With true, brings the sphere indicators in line with points, colors the selected one,
		/// and rebuilds the polyline; with false, removes every indicator. ReferencePart must be
		/// set whenever points is non-empty.
		/// </summary>
		public void UpdateIndicator(bool enableControl)
		{
			if (enableControl)
			{
				if (this.points == null)
				{
					#region Remove all points indicator

					foreach (IndicatorObject pointIndicator in this.indicatorPoints)
					{
						pointIndicator.Remove();
					}
					this.indicatorPoints.Clear();

					#endregion
				}
				// Surplus sphere indicators are trimmed from the end before positions are
				// refreshed, so indicatorPoints never outgrows points.
				while (this.points != null && this.points.Count < this.indicatorPoints.Count)
				{
					#region Remove extra indicator

					this.indicatorPoints[this.indicatorPoints.Count - 1].Remove();
					this.indicatorPoints.RemoveAt(this.indicatorPoints.Count - 1);

					#endregion
				}

				// The feature-line indicator is always rebuilt from scratch because any point edit
				// or loop toggle can change its shape.
				if (indicatorFeatureLine != null)
				{
					indicatorFeatureLine.Remove();
					indicatorFeatureLine = null;
				}
				if (this.points != null)
				{
					for (int i = 0; i < this.points.Count; i++)
					{
						Vector3 pointPos = this.points[i];
						// Maps the stored local point back to world space through the reference
						// part's global matrix.
						Vector3 worldPos = pointPos.TransformPoint(ReferencePart.Transform.GlobalMatrix, Matrix4.Identity);
						
						// Existing indicators are moved rather than recreated, and only when the
						// position really changed, to avoid churning graphics on every refresh.
						if (this.indicatorPoints.Count >= i + 1)
						{
							#region If indicator points exists

							bool isSamePosition = false;
							if (this.indicatorPoints[i] != null)
							{
								Matrix4 pos = this.indicatorPoints[i].Position;
								Vector3 translation = pos.Translation;
								// Compares with tolerance, so tiny numeric drift does not move the
								// indicator.
								isSamePosition = translation.AlmostEquals(worldPos);
							}
							if (!isSamePosition)
							{
								Matrix4 indicatorPos1 = Matrix4.Identity;
								indicatorPos1.Translation = worldPos;
								IndicatorObject indicatorPoint = this.indicatorPoints[i];
								if (indicatorPoint != null)
								{
									indicatorPoint.Position = indicatorPos1;
								}
							}

							#endregion
						}
						else
						{
							#region Create new indicator

							Matrix4 indicatorPos = Matrix4.Identity;
							indicatorPos.Translation = worldPos;
							// Each new point gets a crosshair sphere at its world position.
							IndicatorObject newIndiPoint = IndicatorObject.CreateIndicator_Sphere(indicatorPos, 0.003);
							newIndiPoint.ShowCrossHair = true;
							this.indicatorPoints.Add(newIndiPoint);

							#endregion
						}

						// The list box holds the "add point" entry at index 0, so point i is list
						// item i + 1; the selected point is drawn dark green and the rest aqua.
						if (i == _pointsListCtrl.SelectedIndex - 1)
						{
							#region Set indicator color for selected point in the UI list box

							IndicatorObject indicatorPoint = this.indicatorPoints[i];
							if (indicatorPoint != null)
							{
								indicatorPoint.ObjectColor = Color.FromArgb(128, Color.DarkGreen);
							}

							#endregion
						}
						else
						{
							#region Set indicator color for unselected points in the UI list box

							IndicatorObject indicatorPoint = this.indicatorPoints[i];
							if (indicatorPoint != null)
							{
								indicatorPoint.ObjectColor = Color.FromArgb(128, Color.Aqua);
							}

							#endregion
						}
					}
				}

				// Fewer than two points yield no body, and Polyline keeps its last value rather
				// than being reset to null.
				Body line = CreateFeatureLine();
				// The polyline body is wrapped in a new part because the indicator is created from
				// a part.
				if (line != null)
				{
					Part featuredPart = new Part();
					featuredPart.Bodies.Add(line);
					
					featuredPart.Color = Color.Blue;
					indicatorFeatureLine = IndicatorObject.CreateIndicator_FromPart(featuredPart, 1.0);
					// Polyline is replaced on each rebuild, so it always matches the current
					// points and loop setting.
					Polyline = featuredPart;
				}
			}
			else
			{
				// Disabling removes both the spheres and the polyline.
				this.RemoveIndicator(true);
			}
		}
		#endregion

		#region Set Buttons Apply and Cancel Behavior on Click

		private void _btnPreview_Click(object sender, EventArgs e)
		{
			// One button serves both steps: the first press previews the cutting planes, and once
			// planes exist the next press applies the split.
			if (isPreviewMode)
				Preview();
			else
				ApplyFreehand();
		}

		/// <summary>
		/// Builds the preview inside one undo step: it adds the polyline part to the station and
		/// creates cutting planes from it. A license exception is only logged as a warning, other
		/// exceptions are logged and end the undo step, and the cursor and undo history are
		/// restored either way.
		/// </summary>
		private void Preview()
		{
			Cursor cursor = Cursor.Current;
			try
			{
				PPUndo.UndoStepStart("Freehand", false);
				// The picker leaves face-loop picking while the preview is built; SetBtnStatus
				// switches it back later.
				GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Part;
				GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;

				// Any polyline and cutting planes left from an earlier preview are removed first,
				// so the names looked up below resolve to the new ones.
				ClearExistingPolylinePart(Station.ActiveStation);
				// Leaves the panel's parts selected while the planes are created; the selection is
				// cleared afterwards.
				ReSelectPanel();
				if (Polyline != null)
				{
					// The attribute and name let ClearExistingPolylinePart find and remove this
					// part later.
					Polyline.Attributes.Add("PolylinePart", true);
					Polyline.Name = "PolylinePart";
					Station.ActiveStation.GraphicComponents.Add(Polyline);
					Cursor.Current = Cursors.WaitCursor;
					GraphicComponent gc = null;
					// The part is looked up again by name and the station's instance is passed on
					// for plane creation.
					if (Station.ActiveStation.GraphicComponents.TryGetGraphicComponent(Polyline.Name, out gc))
					{
						PartProcess.CreateCustomizedCuttingPlanes((gc as Part));

						// Apply mode is entered only if the cutting-plane group appears under its
						// fixed name; Apply is then enabled only when the group has members.
						if (Station.ActiveStation.GraphicComponents.Contains(freehandPlaneName))
						{
							GraphicComponent genericGC;
							Station.ActiveStation.GraphicComponents.TryGetGraphicComponent(freehandPlaneName, out genericGC);
							// From here the same button applies the split instead of previewing.
							SetPreviewMode(false);
							GraphicComponentGroup planeGroup = genericGC as GraphicComponentGroup;
							
							if (planeGroup != null)
							{
								btnApply.Enabled = planeGroup.GraphicComponents.Count > 0;
							}
						}
					}
				}
				Selection.SelectedObjects.Clear();

				PPUndo.UndoStepEnd();
			}
			catch (RobotStudioLicenseException ex)
			{
				Helper.OutputLog(LogMessageSeverity.Warning, ex.Message);
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
				PPUndo.UndoStepEnd();
			}
			finally
			{
				Cursor.Current = cursor;
				PPUndo.UndoStepClear();
			}
		}

		/// <summary>
		/// Keeps the button caption and isPreviewMode in step.
		/// </summary>
		private void SetPreviewMode(bool setPreview)
		{
			if (setPreview)
			{
				this.btnApply.Text = ResManager.GetString("BTN_PREVIEW");
				isPreviewMode = true;
			}
			else
			{
				this.btnApply.Text = ResManager.GetString("BTN_APPLY");
				isPreviewMode = false;
			}
		}
		/// <summary>
		/// Replaces the current selection with every part of the selected panel; with no panel the
		/// selection stays empty.
		/// </summary>
		private void ReSelectPanel()
		{
			Selection.SelectedObjects.Clear();
			if (selectedPanel != null)
			{
				foreach (Part part in (selectedPanel.Tag as PaintPanel).PartRefs)
				{
					Selection.SelectedObjects.Add(part);
				}
			}
		}

		/// <summary>
		/// Removes the polyline part and the cutting plane part from the station
		/// </summary>
		/// <param name="station"></param>
		private void ClearExistingPolylinePart(Station station)
		{
			GraphicComponent gc;
			// A component found by name is the only one removed; the attribute scan runs only when
			// the name lookup fails.
			if (station.GraphicComponents.TryGetGraphicComponent("PolylinePart", out gc))
			{
				if (gc != null)
				{
					station.GraphicComponents.Remove(gc);
				}
			}
			else
			{
				// Without a component named "PolylinePart", components tagged with that attribute
				// are removed instead.
				foreach (GraphicComponent part in station.GraphicComponents.ToArray())
				{
					if (part.Attributes.ContainsAttributeKey("PolylinePart"))
					{
						station.GraphicComponents.Remove(part);
					}
				}
			}

			// Removes the cutting-plane preview group together with the polyline.
			if (!string.IsNullOrEmpty(freehandPlaneName))
			{
				if (station.GraphicComponents.TryGetGraphicComponent(freehandPlaneName, out gc))
				{
					if (gc != null)
					{
						station.GraphicComponents.Remove(gc);
					}
				}
			}
			// Removal of preview objects is kept out of the undo history.
			PPUndo.UndoStepClear();
		}

		/// <summary>
		/// Wired to the Close button, so closing raises the close request without applying.
		/// </summary>
		private void _btnApply_Click(object sender, EventArgs e)
		{
			this.SendClosePressed();
		}

		/// <summary>
		/// Splits the selected panel with the previewed planes, then clears points and preview
		/// objects, stores panel information as attributes and closes; errors are logged and the
		/// control stays open.
		/// </summary>
		private void ApplyFreehand()
		{
			Cursor cursor = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ReSelectPanel();
				// Runs while the panel's parts are selected by ReSelectPanel.
				WorkPieceManager.Instance.SplitPanelByMechanism(this.selectedPanel);
				// Clear also removes the polyline and planes and returns the button to preview
				// mode.
				this.Clear();
				PanelXmlHelper.AddPanelInfoAsAttributes();
				SendClosePressed();
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
			finally
			{
				Cursor.Current = cursor;
				PPUndo.UndoStepClear();
			}
		}

		#endregion

		#region Events raised from UI

		/// <summary>
		/// Attached to the control and several child controls, so Escape works whichever of them
		/// has focus.
		/// </summary>
		private void Freehand_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Character 27 is Escape, which closes the control.
				if (e.KeyChar == (char)27)
				{
					this.SendClosePressed();
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Grays every workpiece, lists the panels of the workpiece whose name matches the selected
		/// one (ignoring case), then decides which panel, if any, stays selected.
		/// </summary>
		private void PopulatePanels()
		{
			// The selection is read before Items.Clear removes it.
			object selectedItem = this.cbPanelList.SelectedItem;
			this.cbPanelList.Items.Clear();
			// Panels are shown by their Text property.
			this.cbPanelList.DisplayMember = "Text";
			GraphicComponent selectedWorkpiece = this.cbWorkpiece.SelectedItem as GraphicComponent;
			if (selectedWorkpiece != null)
			{
				foreach (NodeWorkpiece item in NodeWorkpieces.Instance.Children)
				{
					GraphicComponentGroup gcGroup = item.Component as GraphicComponentGroup;
					if (gcGroup != null)
					{
						// Every workpiece is reset to gray before the list is rebuilt.
						gcGroup.Color = Color.Gray;
					}

					if (item.Component.Name.Equals(selectedWorkpiece.Name, StringComparison.InvariantCultureIgnoreCase))
					{
						foreach (NodePanel panel in item.Children)
						{
							this.cbPanelList.Items.Add(panel);
						}
					}
				}
				// The previous selection is kept only if it still belongs to the chosen workpiece;
				// otherwise the panel passed to the constructor is tried.
				if (selectedItem != null && this.cbPanelList.Items.Contains(selectedItem))
				{
					this.cbPanelList.SelectedItem = selectedItem;
				}
				else
				{
					selectedItem = this.selectedPanel;
				}
				this.selectedPanel = selectedItem as NodePanel;
			}
			// When the panel browser holds more than one panel, no panel is preselected and the
			// user must choose one explicitly.
			if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Count() > 1)
			{
				this.cbPanelList.SelectedIndex = -1;
				this.selectedPanel = null;
			}
			else if (this.selectedPanel == null && this.cbPanelList.Items.Count > 0)
			{
				// With no panel known and a single panel in the browser, the first listed panel is
				// taken.
				this.cbPanelList.SelectedIndex = 0;
			}
			else if (this.selectedPanel != null && !this.cbPanelList.Items.Contains(this.selectedPanel))
			{
				// A remembered panel that is no longer listed gives way to the last listed panel.
				if (this.cbPanelList.Items.Count > 0)
					this.cbPanelList.SelectedIndex = this.cbPanelList.Items.Count - 1;
			}
			else
			{
				// Selecting here raises SelectedIndexChanged, which runs
				// cbPanelList_SelectionChangeCommitted.
				this.cbPanelList.SelectedItem = this.selectedPanel;
			}
			// With no panels there is nothing to cut, so Apply is disabled.
			if (this.cbPanelList.Items.Count == 0)
			{
				this.btnApply.Enabled = false;
			}
		}

		/// <summary>
		/// Wired to SelectedIndexChanged, so it runs for selections made in code as well as by the
		/// user.
		/// </summary>
		private void cbPanelList_SelectionChangeCommitted(object sender, EventArgs e)
		{
			NodePanel selectedPanel = this.cbPanelList.SelectedItem as NodePanel;

			if (selectedPanel != null)
			{

				// The panel's workpiece gets back its original color, after PopulatePanels grayed
				// all workpieces.
				GraphicComponentGroup gcGroup = (((selectedPanel.Parent as NodeWorkpiece)?.Component) as GraphicComponentGroup);

				if (gcGroup != null)
				{
					gcGroup.Color = defaultColor;
				}
				
				this.selectedPanel = selectedPanel;
				
				Selection.SelectedObjects.Clear();
				// The panel's Tag is expected to be a PaintPanel.
				PaintPanel paintPanel = (this.selectedPanel.Tag as PaintPanel);
				// The last part is selected only so the examine command frames the panel, then the
				// selection is cleared again.
				Selection.SelectedObjects.Add(paintPanel.PartRefs.LastOrDefault());
				UIHelper.GetCmdBarViewExamine().Execute();
				Selection.SelectedObjects.Clear();
				
				// Parts of the chosen panel are painted ivory to mark them.
				foreach (Part currPart in paintPanel.PartRefs)
				{
					((Part)currPart).Color = Color.Ivory;
				}
				// The face list limits later picks to this panel.
				List<Face> faces = this.GetAllValidFaces(paintPanel);
				this.faces = faces;
				// Existing points are kept and redrawn for the new panel.
				this.UpdateIndicator(true);
				this.ShowHideLabel(false, string.Empty);
			}
		}

		/// <summary>
		/// Always hides the notification area first and, when asked, shows the message there in the
		/// graphic window; the inline warning picture and label are hidden in every case.
		/// </summary>
		private void ShowHideLabel(bool visible, string message)
		{
			UIEnvironment.HideNotificationArea();

			if (visible)
			{
				// The graphic window is found by its type name; if there is none, null is passed.
				DocumentWindow activeDocumentWindow = UIEnvironment.Windows.OfType<DocumentWindow>().FirstOrDefault(w => w.GetType().Name == "GraphicWindow");
				UIEnvironment.ShowNotificationArea(UI.Properties.RibbonImages.Warning, message, null, "UCFreehand", activeDocumentWindow);
			}

			this.pbWarning.Visible = false;
			this.pbWarning.Image = null;
			this.lblWarning.Visible = false;
			this.lblWarning.Text = string.Empty;
		}

		/// <summary>
		/// A declined pending preview stops the list from being refreshed on this click.
		/// </summary>
		private void cbPanelList_Click(object sender, EventArgs e)
		{
			if (this.ConfirmChanges())
			{
				return;
			}
			this.PopulatePanels();
		}

		/// <summary>
		/// Returns true when the user declined to keep a pending preview, and callers then abort;
		/// with no preview pending nothing is asked.
		/// </summary>
		private bool ConfirmChanges()
		{
			// A pending preview exists only after Preview left isPreviewMode false.
			if (!isPreviewMode)
			{
				DialogResult result = UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_APPLY_CHANGES"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				switch (result)
				{
					case DialogResult.Yes:
						// On Yes the split is applied and the caller carries on repopulating the
						// lists.
						ApplyFreehand();
						return false;
					default:
						// Any answer other than Yes drops the preview, points and planes.
						Clear();
						return true;

				}
			}
			return false;
		}

		/// <summary>
		/// Changing workpiece first settles any pending preview, then reloads its panels and hides
		/// the warning.
		/// </summary>
		private void cbWorkpiece_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.ConfirmChanges())
			{
				return;
			}
			this.PopulatePanels();
			this.ShowHideLabel(false, string.Empty);
		}

		/// <summary>
		/// Reloads the workpiece list on each click unless a pending preview was declined.
		/// </summary>
		private void cbWorkpiece_Click(object sender, EventArgs e)
		{
			if (this.ConfirmChanges())
			{
				return;
			}
			this.PopulateWorkpieces();
		}

		/// <summary>
		/// Rewrites list items 1 onward from points, rounded to two decimals, e.g. (0.126, 1.5, 2)
		/// shows as "Point (0.13 1.5 2)" with the current culture's decimal separator, then redraws
		/// the indicators and restores the selection.
		/// </summary>
		private void _points_Changed(object r, EventArgs e)
		{
			// Saved because adding, replacing or removing items can change the selection.
			int selectedIndex = this._pointsListCtrl.SelectedIndex;
			this._pointsListCtrl.SuspendLayout();

			for (int i = 0; i < this.points.Count; i++)
			{
				Vector3 point = this.points[i];
				if (this._pointsListCtrl.Items.Count < i + 2)
				{
					// List item 0 is the fixed "add point" entry, so point i is shown at item i +
					// 1 and the list always holds points.Count + 1 items.
					this._pointsListCtrl.Items.Add("Point (" + System.Math.Round(point.x, 2) + " " + System.Math.Round(point.y, 2) + " " + System.Math.Round(point.z, 2) + ")");
				}
				else
				{
					this._pointsListCtrl.Items[i + 1] = "Point (" + System.Math.Round(point.x, 2) + " " + System.Math.Round(point.y, 2) + " " + System.Math.Round(point.z, 2) + ")";
				}
			}
			// Trims list items beyond points.Count + 1 after points were removed.
			while (this._pointsListCtrl.Items.Count > this.points.Count + 1)
			{
				this._pointsListCtrl.Items.RemoveAt(this._pointsListCtrl.Items.Count - 1);
			}
			this._pointsListCtrl.ResumeLayout();
			UpdateIndicator(true);

			// Removing points can leave the old selection past the end; it then moves to the last
			// item.
			if (selectedIndex > this._pointsListCtrl.Items.Count - 1)
			{
				this._pointsListCtrl.SelectedIndex = this._pointsListCtrl.Items.Count - 1;
				return;
			}
			// The earlier selection is restored when it is still in range.
			this._pointsListCtrl.SelectedIndex = selectedIndex;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Called on deactivation; it stops pick handling before clearing so no pick lands in a
		/// half-reset state.
		/// </summary>
		private void DeInitializeEvents()
		{
			GraphicPicker.GraphicPick -= this.GraphicPicker_GraphicPick;
			Clear();

			// Restores the workpiece color on the selected panel's parts when the control is
			// closed.
			if(cbPanelList.SelectedItem is NodePanel) 
			{
				// Restores the workpiece color on the selected panel's parts.
				foreach (Part currPart in (this.selectedPanel.Tag as PaintPanel).PartRefs)
				{
					((Part)currPart).Color = defaultColor;
				}
			}	
		}

		/// <summary>
		/// Checks the selection mode and the picked object, takes the reference part from the first
		/// valid face, and adds a point only for faces of the chosen panel; undo history is cleared
		/// after every pick.
		/// </summary>
		private void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
		{
			try
			{
				SelectionModes mode = CommonFunctions.ModeSelection;
				this.ShowHideLabel(false, string.Empty);
				switch (mode)
				{
					case SelectionModes.Part:
					case SelectionModes.FaceLoop:
					case SelectionModes.Body:
						break;
					default:
						this.ShowHideLabel(true, ResManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PARTBODYSURFACE"));
						return;
				}
				// An empty pick shows the "panel not valid" warning and adds nothing.
				if (e.PickedObject == null)
				{
					this.ShowHideLabel(true, ResManager.GetString("MSG_PANELNOTVALID"));
					return;
				}
				else if (e.PickedObject is Face)
				{
					// A face's owning part is reached through its shell and body.
					Shell parentShell = e.PickedObject.Parent as Shell;
					Part pickedPart = null;
					if (parentShell != null)
					{
						pickedPart = parentShell.Body.Parent as Part;
					}

					NodePanel node = this.cbPanelList.SelectedItem as NodePanel;
					PaintPanel targetPanel = this.selectedPanel?.Tag as PaintPanel;


					// The panel check runs only when a panel is chosen and the part is known; a
					// face from another panel is refused with a warning.
					if (node != null && pickedPart != null && targetPanel != null)
					{
						if (!targetPanel.PartRefs.Contains(pickedPart))
						{
							ShowHideLabel(true, ResManager.GetString("MSG_SELECTIONNOTPARTOFPANEL"));
							return;
						}
					}
					// The part of the first point stays the reference, as stored points are in its frame.
					if (points.Count == 0)
					{
						this.ReferencePart = pickedPart;
					}
				}
				else
				{
					// A pick that is not a face is refused, and the point check below also
					// requires a face.
					this.ShowHideLabel(true, ResManager.GetString("MSG_PANELNOTVALID"));
				}

				// A point is added only while list item 0 (the "add point" entry) is selected;
				// with a real point selected, picks only refresh the warning and buttons.
				if (ReferencePart != null && this._pointsListCtrl.SelectedIndex == 0 && e.PickedObject is Face)
				{

					// Only faces of the panel chosen in cbPanelList count; before a panel is
					// chosen faces is null and every pick is ignored.
					if (faces == null || !faces.Any(face => face.Equals(e.PickedObject)))
					{
						return;
					}
					// Copies the picked world position before it is converted to the reference
					// frame.
					Vector3 pointToAdd = new Vector3(e.PickedPosition.x, e.PickedPosition.y, e.PickedPosition.z);
					// Points are stored in the reference part's local frame; UpdateIndicator maps
					// them back to world space with the same part's global matrix.
					pointToAdd = pointToAdd.TransformPoint(Matrix4.Identity, ReferencePart.Transform.GlobalMatrix);
					if (points.Count > 0)
					{
						Vector3 lastPoint = points[points.Count - 1];
						// A pick that lands on the last stored point is dropped, so double clicks
						// on one spot never add zero-length segments.
						if (!pointToAdd.AlmostEquals(lastPoint))
						{
							points.Add(pointToAdd);
							_pointsListCtrl.SelectedIndex = 0;
						}
					}
					else
					{
						points.Add(pointToAdd);
						_pointsListCtrl.SelectedIndex = 0;
					}
					UpdateIndicator(true);

				}

				// Refreshes buttons after every accepted or ignored pick.
				this.SetBtnStatus();
			}
			catch (COMException)
			{
			}
			finally
			{
				PPUndo.UndoStepClear();
			}
		}
		
		/// <summary>
		/// A selection change recolors the indicators and updates the move and delete buttons.
		/// </summary>
		private void _featureLinePointsListCtrl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetBtnStatus();
			this.UpdateIndicator(true);
		}

		private void _featureLinePointsListCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// IndexFromPoint returns -1 when the click is below the last item.
				int index = this._pointsListCtrl.IndexFromPoint(e.Location);
				// The menu is shown at the click position in screen coordinates.
				Point r1c2 = this._pointsListCtrl.PointToScreen(new Point(e.Location.X, e.Location.Y));

				// The context menu is offered only on real point items, never on the "add point"
				// entry.
				if (index != -1 && index > 0)
				{
					this._pointsListCtrl.SelectedIndex = index;
					ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
					ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem(ResManager.GetString("CustomizedPoints_MenuRemove"));
					toolStripMenuItem3.Click += this._RemoveMenuItem_Click;
					contextMenuStrip.Items.Add(toolStripMenuItem3);
					contextMenuStrip.Dock = DockStyle.Right;
					// The menu is disposed later through BeginInvoke, so disposal does not happen
					// inside its own Closed handler.
					contextMenuStrip.Closed += (s, a) => this.BeginInvoke((Action)contextMenuStrip.Dispose);
					contextMenuStrip.Show(r1c2);
				}
			}
		}

		/// <summary>
		/// The loop setting changes the polyline shape, so the indicators are rebuilt.
		/// </summary>
		private void _isLoopCtrl_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateIndicator(true);
		}

		/// <summary>
		/// Removes the selected point and returns the selection to the "add point" entry so the
		/// next pick adds a point.
		/// </summary>
		private void _RemoveMenuItem_Click(object sender, EventArgs e)
		{
			// Index 0 is the "add point" entry and cannot be removed.
			if (this._pointsListCtrl.SelectedIndex > 0)
			{
				this.points.RemoveAt(this._pointsListCtrl.SelectedIndex - 1);
				this._pointsListCtrl.SelectedIndex = 0;
				this.UpdateIndicator(true);
				this.SetBtnStatus();
			}
		}

		private void _btnMoveUp_Click(object sender, EventArgs e)
		{
			// Item 1 is the first point and cannot move up, e.g. with item 3 selected points[2]
			// moves to index 1 and item 2 becomes selected.
			if (this._pointsListCtrl.SelectedIndex > 1)
			{
				int selectedIndex = this._pointsListCtrl.SelectedIndex;
				// Point for list item n sits at points[n - 1]; moving up swaps it with the point
				// before, and the selection follows to item n - 1.
				Vector3 pt = this.points[selectedIndex - 1];
				this.points.RemoveAt(selectedIndex - 1);
				this.points.Insert(selectedIndex - 2, pt);
				this._pointsListCtrl.SelectedIndex = selectedIndex - 1;
				this.UpdateIndicator(true);
				this.SetBtnStatus();
			}
		}

		private void _btnMoveDown_Click(object sender, EventArgs e)
		{
			// Move down is allowed only for a real point that is not the last list item.
			if (this._pointsListCtrl.SelectedIndex > 0 && this._pointsListCtrl.SelectedIndex < this._pointsListCtrl.Items.Count - 1)
			{
				// E.g. with item 1 selected, points[0] is removed and reinserted at index 1, and
				// item 2 becomes selected.
				int selectedIndex = this._pointsListCtrl.SelectedIndex;
				// Removing at n - 1 and inserting at n swaps the point with its successor; the
				// selection follows to item n + 1.
				Vector3 pt = this.points[selectedIndex - 1];
				this.points.RemoveAt(selectedIndex - 1);
				this.points.Insert(selectedIndex, pt);
				this._pointsListCtrl.SelectedIndex = selectedIndex + 1;
				this.UpdateIndicator(true);
				this.SetBtnStatus();
			}
		}

		private void _btnDelete_Click(object sender, EventArgs e)
		{
			// Deletes the point for the selected item; the selection is left to the list box.
			if (this._pointsListCtrl.SelectedIndex > 0)
			{
				this.points.RemoveAt(this._pointsListCtrl.SelectedIndex - 1);
				this.UpdateIndicator(true);
				this.SetBtnStatus();
			}
		}

		private void _btnClearAllPoints_Click(object sender, EventArgs e)
		{
			Clear();
		}

		/// <summary>
		/// Empties the points, removes the polyline and cutting planes from the station, removes
		/// the indicators, returns to preview mode and re-marks the panel; errors are logged.
		/// </summary>
		private void Clear()
		{
			try
			{
				// Nothing is reset when no points exist, apart from hiding the warning.
				if (this.points.Count > 0)
				{
					this.points.Clear();

					ClearExistingPolylinePart(Station.ActiveStation);
					this._pointsListCtrl.SelectedIndex = 0;
					// False removes every sphere and the polyline at once.
					this.UpdateIndicator(false);
					this.SetBtnStatus();
					SetPreviewMode(true);
					// Panel parts are painted ivory again so the panel stays highlighted after
					// clearing.
					if (cbPanelList.SelectedItem is NodePanel)
					{
						foreach (Part currPart in (this.selectedPanel.Tag as PaintPanel).PartRefs)
						{
							((Part)currPart).Color = Color.Ivory;
						}
					}
					Selection.SelectedObjects.Clear();
					PPUndo.UndoStepClear();
				}
				this.ShowHideLabel(false, string.Empty);
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Sets move, delete, apply and clear buttons from the list selection and item count, e.g.
		/// with three points (four items) and item 3 selected, move up and delete are enabled and
		/// move down is not.
		/// </summary>
		private void SetBtnStatus()
		{
			// With the "add point" entry (or nothing) selected the picker is returned to face-loop
			// picking so the next click adds a point.
			if (this._pointsListCtrl.SelectedIndex <= 0)
			{
				GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.FaceLoop;
				GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
				this._btnMoveUp.Enabled = false;
				this._btnMoveDown.Enabled = false;
				this._btnDelete.Enabled = false;
			}
			else if (this._pointsListCtrl.SelectedIndex == 1 && this._pointsListCtrl.Items.Count > 2)
			{
				this._btnMoveUp.Enabled = false;
				this._btnMoveDown.Enabled = true;
				this._btnDelete.Enabled = true;
			}
			else if (this._pointsListCtrl.SelectedIndex == 1 && this._pointsListCtrl.Items.Count == 2)
			{
				this._btnMoveUp.Enabled = false;
				this._btnMoveDown.Enabled = false;
				this._btnDelete.Enabled = true;
			}
			else if (this._pointsListCtrl.SelectedIndex == this._pointsListCtrl.Items.Count - 1)
			{
				this._btnMoveUp.Enabled = true;
				this._btnMoveDown.Enabled = false;
				this._btnDelete.Enabled = true;
			}
			else
			{
				this._btnMoveUp.Enabled = true;
				this._btnMoveDown.Enabled = true;
				this._btnDelete.Enabled = true;
			}
			// A list holding only the "add point" entry has no point to move.
			if (this._pointsListCtrl.Items.Count <= 1)
			{
				this._btnMoveUp.Enabled = false;
				this._btnMoveDown.Enabled = false;
			}
			//Enable/disable preview & clear button
			btnApply.Enabled = _pointsListCtrl.Items.Count > 2;
			// Clear needs at least one point; Apply needs at least two, since a polyline needs two
			// points.
			_btnClear.Enabled = _pointsListCtrl.Items.Count > 1;
			// With fewer than two points any pending apply state is dropped back to preview.
			if (_pointsListCtrl.Items.Count < 3)
				SetPreviewMode(true);
		}

		/// <summary>
		/// Removes the spheres only when asked, and the polyline indicator in every case.
		/// </summary>
		private void RemoveIndicator(bool removePoints)
		{
			if (removePoints)
			{
				foreach (IndicatorObject pointIndicator in this.indicatorPoints)
				{
					pointIndicator.Remove();
				}
				this.indicatorPoints.Clear();
			}
			if (this.indicatorFeatureLine != null)
			{
				this.indicatorFeatureLine.Remove();
				this.indicatorFeatureLine = null;
			}
		}

		/// <summary>
		/// Builds a polyline body from the stored points and gives it the reference part's global
		/// matrix, so points kept in local coordinates are drawn in the right place; returns null
		/// for fewer than two points.
		/// </summary>
		private Body CreateFeatureLine()
		{
			Body body = null;
			try
			{
				// Any failure while building the polyline is swallowed and reported as a null
				// body, so the indicator simply stays hidden.
				if (this.points != null && this.points.Count > 1)
				{
					if (this.IsLoop)
					{
						List<Vector3> loopPoints = new List<Vector3>();
						loopPoints.AddRange(this.Points.ToList());
						// Closing the loop repeats the first point at the end, e.g. A,B,C becomes
						// A,B,C,A.
						loopPoints.Add(this.points[0]);
						body = Body.CreatePolyLine(loopPoints.ToArray());
						body.Transform.GlobalMatrix = ReferencePart.Transform.GlobalMatrix;
					}
					else
					{
						List<Vector3> polylinePoints = new List<Vector3>();
						polylinePoints.AddRange(this.Points.ToList());
						body = Body.CreatePolyLine(polylinePoints.ToArray());
						body.Transform.GlobalMatrix = ReferencePart.Transform.GlobalMatrix;
					}
				}
			}
			catch
			{
				body = null;
			}
			return body;
		}
		
		#endregion

		/// <summary>
		/// Releases designer components before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Creates and lays out the child controls and wires their events: the apply button calls
		/// _btnPreview_Click, Close calls _btnApply_Click, and the panel combo box's
		/// SelectedIndexChanged calls cbPanelList_SelectionChangeCommitted.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblPanelName = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._btnMoveUp = new System.Windows.Forms.Button();
			this._btnMoveDown = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._isLoopCtrl = new System.Windows.Forms.CheckBox();
			this._pointsListCtrl = new System.Windows.Forms.ListBox();
			this._targetPointsListLabel = new System.Windows.Forms.Label();
			this.cbPanelList = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._btnClose = new System.Windows.Forms.Button();
			this._btnClear = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.cbWorkpiece = new System.Windows.Forms.ComboBox();
			this.lbWorkpiece = new System.Windows.Forms.Label();
			this.pbWarning = new System.Windows.Forms.PictureBox();
			this.lblWarning = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// _lblPanelName
			// 
			this._lblPanelName.AutoSize = true;
			this._lblPanelName.Location = new System.Drawing.Point(8, 58);
			this._lblPanelName.Name = "_lblPanelName";
			this._lblPanelName.Size = new System.Drawing.Size(34, 13);
			this._lblPanelName.TabIndex = 23;
			this._lblPanelName.Text = "Panel";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80.5F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._isLoopCtrl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._pointsListCtrl, 0, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 132);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(271, 218);
			this.tableLayoutPanel1.TabIndex = 20;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this._btnMoveUp, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this._btnMoveDown, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this._btnDelete, 0, 2);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(233, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(35, 87);
			this.tableLayoutPanel2.TabIndex = 21;
			// 
			// _btnMoveUp
			// 
			this._btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnMoveUp.BackColor = System.Drawing.SystemColors.ControlLight;
			this._btnMoveUp.Location = new System.Drawing.Point(4, 3);
			this._btnMoveUp.Name = "_btnMoveUp";
			this._btnMoveUp.Size = new System.Drawing.Size(26, 23);
			this._btnMoveUp.TabIndex = 10;
			this._btnMoveUp.UseVisualStyleBackColor = false;
			this._btnMoveUp.Click += new System.EventHandler(this._btnMoveUp_Click);
			this._btnMoveUp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			// 
			// _btnMoveDown
			// 
			this._btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnMoveDown.BackColor = System.Drawing.SystemColors.ControlLight;
			this._btnMoveDown.Location = new System.Drawing.Point(4, 32);
			this._btnMoveDown.Name = "_btnMoveDown";
			this._btnMoveDown.Size = new System.Drawing.Size(26, 23);
			this._btnMoveDown.TabIndex = 11;
			this._btnMoveDown.UseVisualStyleBackColor = false;
			this._btnMoveDown.Click += new System.EventHandler(this._btnMoveDown_Click);
			this._btnMoveDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			// 
			// _btnDelete
			// 
			this._btnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnDelete.BackColor = System.Drawing.SystemColors.ControlLight;
			this._btnDelete.Location = new System.Drawing.Point(4, 61);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(26, 23);
			this._btnDelete.TabIndex = 12;
			this._btnDelete.UseVisualStyleBackColor = false;
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			this._btnDelete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			// 
			// _isLoopCtrl
			// 
			this._isLoopCtrl.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this._isLoopCtrl, 2);
			this._isLoopCtrl.Location = new System.Drawing.Point(3, 195);
			this._isLoopCtrl.Name = "_isLoopCtrl";
			this._isLoopCtrl.Size = new System.Drawing.Size(67, 17);
			this._isLoopCtrl.TabIndex = 18;
			this._isLoopCtrl.Text = "Is Loop?";
			this._isLoopCtrl.UseVisualStyleBackColor = true;
			this._isLoopCtrl.CheckedChanged += new System.EventHandler(this._isLoopCtrl_CheckedChanged);
			this._isLoopCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			// 
			// _pointsListCtrl
			// 
			this._pointsListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._pointsListCtrl.FormattingEnabled = true;
			this._pointsListCtrl.HorizontalScrollbar = true;
			this._pointsListCtrl.Location = new System.Drawing.Point(3, 3);
			this._pointsListCtrl.Name = "_pointsListCtrl";
			this._pointsListCtrl.Size = new System.Drawing.Size(224, 186);
			this._pointsListCtrl.TabIndex = 7;
			this._pointsListCtrl.SelectedIndexChanged += new System.EventHandler(this._featureLinePointsListCtrl_SelectedIndexChanged);
			this._pointsListCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			this._pointsListCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this._featureLinePointsListCtrl_MouseUp);
			// 
			// _targetPointsListLabel
			// 
			this._targetPointsListLabel.AutoSize = true;
			this._targetPointsListLabel.Location = new System.Drawing.Point(6, 112);
			this._targetPointsListLabel.Name = "_targetPointsListLabel";
			this._targetPointsListLabel.Size = new System.Drawing.Size(114, 13);
			this._targetPointsListLabel.TabIndex = 8;
			this._targetPointsListLabel.Text = "Feature Line point  List";
			// 
			// cbPanelList
			// 
			this.cbPanelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbPanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPanelList.FormattingEnabled = true;
			this.cbPanelList.Location = new System.Drawing.Point(9, 78);
			this.cbPanelList.Name = "cbPanelList";
			this.cbPanelList.Size = new System.Drawing.Size(268, 21);
			this.cbPanelList.TabIndex = 24;
			this.cbPanelList.SelectedIndexChanged += new System.EventHandler(this.cbPanelList_SelectionChangeCommitted);
			this.cbPanelList.Click += new System.EventHandler(this.cbPanelList_Click);
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel3.ColumnCount = 3;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
			this.tableLayoutPanel3.Controls.Add(this._btnClose, 2, 1);
			this.tableLayoutPanel3.Controls.Add(this._btnClear, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.btnApply, 1, 1);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(34, 361);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(243, 29);
			this.tableLayoutPanel3.TabIndex = 25;
			// 
			// _btnClose
			// 
			this._btnClose.BackColor = System.Drawing.SystemColors.Control;
			this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
			this._btnClose.Location = new System.Drawing.Point(165, 3);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(75, 23);
			this._btnClose.TabIndex = 43;
			this._btnClose.Text = "Close";
			this._btnClose.UseVisualStyleBackColor = true;
			this._btnClose.Click += new System.EventHandler(this._btnApply_Click);
			// 
			// _btnClear
			// 
			this._btnClear.BackColor = System.Drawing.SystemColors.Control;
			this._btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
			this._btnClear.Location = new System.Drawing.Point(3, 3);
			this._btnClear.Name = "_btnClear";
			this._btnClear.Size = new System.Drawing.Size(75, 23);
			this._btnClear.TabIndex = 53;
			this._btnClear.Text = "Clear";
			this._btnClear.UseVisualStyleBackColor = true;
			this._btnClear.Click += new System.EventHandler(this._btnClearAllPoints_Click);
			// 
			// btnApply
			// 
			this.btnApply.BackColor = System.Drawing.SystemColors.Control;
			this.btnApply.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnApply.Location = new System.Drawing.Point(84, 3);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 42;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this._btnPreview_Click);
			// 
			// cbWorkpiece
			// 
			this.cbWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbWorkpiece.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWorkpiece.FormattingEnabled = true;
			this.cbWorkpiece.Location = new System.Drawing.Point(9, 29);
			this.cbWorkpiece.Name = "cbWorkpiece";
			this.cbWorkpiece.Size = new System.Drawing.Size(268, 21);
			this.cbWorkpiece.TabIndex = 47;
			this.cbWorkpiece.SelectedIndexChanged += new System.EventHandler(this.cbWorkpiece_SelectedIndexChanged);
			this.cbWorkpiece.Click += new System.EventHandler(this.cbWorkpiece_Click);
			// 
			// lbWorkpiece
			// 
			this.lbWorkpiece.AutoSize = true;
			this.lbWorkpiece.Location = new System.Drawing.Point(8, 11);
			this.lbWorkpiece.Name = "lbWorkpiece";
			this.lbWorkpiece.Size = new System.Drawing.Size(59, 13);
			this.lbWorkpiece.TabIndex = 48;
			this.lbWorkpiece.Text = "Workpiece";
			// 
			// pbWarning
			// 
			this.pbWarning.Location = new System.Drawing.Point(9, 401);
			this.pbWarning.Name = "pbWarning";
			this.pbWarning.Size = new System.Drawing.Size(28, 18);
			this.pbWarning.TabIndex = 63;
			this.pbWarning.TabStop = false;
			// 
			// lblWarning
			// 
			this.lblWarning.AutoSize = true;
			this.lblWarning.Location = new System.Drawing.Point(34, 404);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(0, 13);
			this.lblWarning.TabIndex = 62;
			// 
			// UCFreehand
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.pbWarning);
			this.Controls.Add(this.lblWarning);
			this.Controls.Add(this.cbWorkpiece);
			this.Controls.Add(this.lbWorkpiece);
			this.Controls.Add(this.tableLayoutPanel3);
			this.Controls.Add(this.cbPanelList);
			this.Controls.Add(this._lblPanelName);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._targetPointsListLabel);
			this.MinimumSize = new System.Drawing.Size(171, 339);
			this.Name = "UCFreehand";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(283, 437);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
