/*
 * Lets the user pick points on the faces of one chosen panel, shows them as spheres joined by a
 * polyline, and turns that polyline into cutting planes that can then split the panel. Face picks
 * arrive through a global pick event and are stored in the point collection in the reference
 * part's frame. Every change to the points flows through _points_Changed into the list box and
 * through UpdateIndicator into the 3D markers. The list box keeps a fixed first row for adding
 * points, so each point sits one row below its index. One button toggles between a preview step,
 * which adds the polyline and planes to the station, and an apply step, which splits the panel;
 * clearing or disposing removes the preview objects again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality
{
    /// <summary>
    /// While EnableControl is true this editor listens to every graphic pick in the station;
    /// Dispose is what unsubscribes it.
    /// </summary>
    public class Freehand : SettingEditor
    {
        /// <summary>
        /// Last polyline part built by UpdateIndicator; Preview adds this same object to the
        /// station.
        /// </summary>
        Part _polyLinePart;
        /// <summary>
        /// Name of the component group that holds the generated cutting planes; Preview and
        /// ClearExistingPolylinePart find the group by this name, so it is loaded once for all
        /// instances.
        /// </summary>
        static string _freehandPlaneName;
        static Freehand()
        {
            _freehandPlaneName = ResManager.GetString("MeshModel_ClippingPlane");
        }
        /// <summary>
        /// Station taken from the project active when the editor is created; later previews and
        /// cleanups use it even if the active project changes.
        /// </summary>
        Station station = Project.ActiveProject as Station;
        /// <summary>
        /// True while the main button shows Preview, false after planes were generated and the
        /// button shows Apply.
        /// </summary>
        bool isPreviewMode = true;
        /// <summary>
        /// Picked points in the reference part's local frame; its Changed event keeps the list box
        /// rows in sync.
        /// </summary>
        PointCollection _points = new PointCollection();
        double _splineTolerance = 0.001;
        private PntPanel _selectedPanel;
        private Panel1 partsCollection;
        /// <summary>
        /// Part owning the face of the first picked point; its global matrix converts stored points to world
        /// positions for display and places the polyline.
        /// </summary>
        private Part _referencePart;
        /// <summary>
        /// Every face of the panel's parts; a pick only adds a point when the picked face is in
        /// this list.
        /// </summary>
        private List<Face> _faces;
        /// <summary>
        /// One sphere per point, index-aligned with _points.
        /// </summary>
        List<IndicatorObject> _indicatorPoints = new List<IndicatorObject>();
        IndicatorObject _indicatorFeatureLine;
        
        /// <summary>
        /// Starts false so the constructor's assignment to true runs the setter and subscribes to
        /// picks.
        /// </summary>
        bool _enableControl = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _btnClearAllPoints;
        private System.Windows.Forms.Label _targetPointsListLabel;
        private System.Windows.Forms.ListBox _pointsListCtrl;
        private System.Windows.Forms.Button _btnMoveUp;
        private System.Windows.Forms.Button _btnMoveDown;
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.CheckBox _isLoopCtrl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button _btnPreview;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Label _lblPanelName;
        private System.Windows.Forms.ComboBox cbPanelList;

        /// <summary>
        /// Order matters: the controls must exist before the panel list is filled, and the fixed
        /// add row must be in the list before SetSelectedPanel selects row 0, since selecting an
        /// index in an empty ListBox throws.
        /// </summary>
        public Freehand(PntPanel selectedNode)
        {
            InitializeComponent();
            PopulatePanels();
            InitializeGUiText();
            EnableControl = true;
            _points.Changed += new PointCollection.ChangedHandler(_points_Changed);
            BackColor = UIHelper.GetRSBackGroundColor();
            // With a null node the editor has no panel, and picks are ignored until one is chosen
            // in the combo box.
            if(null != selectedNode) {
                SetSelectedPanel(selectedNode);
            }
            SetBtnStatus();
        }

        /// <summary>
        /// Only nodes of the Panel type are taken; anything else leaves the current panel
        /// untouched. Points of the previous panel are cleared first, then faces are gathered from
        /// the panel's parts and the add row is selected.
        /// </summary>
        private void SetSelectedPanel(PntPanel selectedNode)
        {
            if (null != selectedNode && selectedNode.Type == DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel.PanelNodeType.Panel)
            {
                Clear();
                _selectedPanel = selectedNode;
                cbPanelList.SelectedItem = selectedNode;
                if (((NodePanel)selectedNode).PartCollection != null)
                {
                    partsCollection = ((NodePanel)selectedNode).PartCollection;
                }
                List<Face> _list = this.GetAllValidFaces(partsCollection);
                _faces = _list;
                SetBtnStatus();
                _pointsListCtrl.SelectedIndex = 0;
            }
        }

        void InitializeGUiText()
        {
            _targetPointsListLabel.Text = ResManager.GetString("CustomizedPoints_FeatureLinePoints");
            // This row stays at index 0 for the editor's lifetime; index arithmetic elsewhere
            // subtracts one from a row to reach its point.
            _pointsListCtrl.Items.Add(ResManager.GetString("CustomizedPoints_FeatureLineAddPoint"));
            _btnClearAllPoints.Text = ResManager.GetString("CustomizedPoints_ClearAllPoints");
            _isLoopCtrl.Text = ResManager.GetString("CustomizedPoints_IsLoop");
            _btnMoveUp.Image = Properties.RibbonImages.ArrowUp;
            _btnMoveDown.Image = Properties.RibbonImages.ArrowDown;
            _btnDelete.Image = Properties.RibbonImages.Delete;
        }

        internal Part Polyline
        {
            get { return _polyLinePart; }
        }
        /// <summary>
        /// Rebuilds the panel combo box from the workpiece tree, keeping the current selection; the
        /// text argument is not used.
        /// </summary>
        internal void ResetText(string text)
        {
            PopulatePanels();
        }
        /// <summary>
        /// Flattens parts, bodies, shells and faces into one list. A COM exception stops the walk
        /// and returns the faces gathered so far, so a part that fails to enumerate limits which
        /// faces accept picks.
        /// </summary>
        private List<Face> GetAllValidFaces(Panel1 partsCollection)
        {
            List<Face> _list = null;
            try
            {
                if (_list == null)
                {
                    _list = new List<Face>();                  
                }
                foreach (PaintPart _paintPart in partsCollection)
                {
                    foreach (Body _brepBody in _paintPart.RsPart.Bodies)
                    {
                        foreach (Shell _shell in _brepBody.Shells)
                        {
                            foreach (Face _face in _shell.Faces)
                            {
                                _list.Add(_face);
                            }
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {            	            
            }
            return _list;
        }
        public PointCollection Points
        {
            get
            {
                return _points;
            }
        }
        public override string Title
        {
            get
            {
                return ResManager.GetString("TW_TITLE_FREEHAND");
            }
        }
        /// <summary>
        /// The setter only redraws when the value actually changes; the checkbox's own
        /// CheckedChanged handler also redraws.
        /// </summary>
        public bool IsLoop
        {
            get
            {
                return _isLoopCtrl.Checked;
            }
            set
            {
                if (_isLoopCtrl.Checked != value)
                {
                    _isLoopCtrl.Checked = value;
                    UpdateIndicator();
                }
            }
        }
        public double SplineTolerance
        {
            get
            {
                return _splineTolerance;
            }
            set
            {
                _splineTolerance = value;
            }
        }
        /// <summary>
        /// Turning this on sets the active picker to face selection without snapping and subscribes
        /// to the static pick event; turning it off unsubscribes. The change check keeps the
        /// handler from being added twice.
        /// </summary>
        public bool EnableControl
        {
            get
            {
                return _enableControl;
            }
            set
            {
                if (_enableControl != value)
                {
                    _enableControl = value;
                    if (_enableControl)
                    {
                        if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
                        {
                            GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Face;
                            GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
                        }
                        GraphicPicker.GraphicPick += new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                    }
                    else
                    {
                        GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
                    }
                    UpdateIndicator();
                }
            }
        }
        public Part ReferencePart
        {
            get
            {
                return _referencePart;
            }
        }
        /// <summary>
        /// Brings the 3D markers in line with _points: excess spheres are removed from the end,
        /// existing ones are moved only when their position differs, missing ones are created, and
        /// the polyline is always rebuilt. When disabled, all markers are removed.
        /// </summary>
        public void UpdateIndicator()
        {
            if (_enableControl)
            {
                    if (_points == null)
                    {
                        foreach (IndicatorObject _indicatorPoint in _indicatorPoints)
                        {
                            _indicatorPoint.Remove();
                        }
                        _indicatorPoints.Clear();
                    }
                    else
                    {
                        // Trimming from the end keeps sphere i paired with point i; for example 5
                        // spheres and 3 points removes spheres 4 and 3.
                        while (_points.Count < _indicatorPoints.Count)
                        {
                            _indicatorPoints[_indicatorPoints.Count - 1].Remove();
                            _indicatorPoints.RemoveAt(_indicatorPoints.Count - 1);
                        }
                    }
                if (_indicatorFeatureLine != null)
                {
                    _indicatorFeatureLine.Remove();
                    _indicatorFeatureLine = null;
                }
                if (_points != null)
                {
                    for (int i = 0; i < _points.Count; i++)
                    {
                        Vector3 _pnt = (Vector3)_points[i];
                        // Stored points are in the reference part's frame, so they are converted
                        // to world coordinates before placing spheres.
                        Vector3 _globalPnt = _pnt.TransformPoint(_referencePart.Transform.GlobalMatrix, Matrix4.Identity);
                        if (_indicatorPoints.Count >= i + 1)
                        {
                            if (_indicatorPoints[i] == null || !_indicatorPoints[i].Position.Translation.AlmostEquals(_globalPnt))
                            {
                                Matrix4 _m = Matrix4.Identity;
                                _m.Translation = _globalPnt;
                                _indicatorPoints[i].Position = _m;
                            }
                        }
                        else
                        {
                            Matrix4 _m = Matrix4.Identity;
                            _m.Translation = _globalPnt;
                            IndicatorObject _indicatorPoint = IndicatorObject.CreateIndicator_Sphere(_m, 0.003);
                            _indicatorPoint.ShowCrossHair = true;
                            _indicatorPoints.Add(_indicatorPoint);
                        }                        
                        // Row i+1 in the list shows point i, so the sphere matching the selected
                        // row is green and the rest aqua, both half transparent. Selecting the add
                        // row leaves every sphere aqua.
                        if (i == _pointsListCtrl.SelectedIndex - 1)
                        {
                            _indicatorPoints[i].ObjectColor = System.Drawing.Color.FromArgb(128, System.Drawing.Color.DarkGreen);
                        }
                        else
                        {
                            _indicatorPoints[i].ObjectColor = System.Drawing.Color.FromArgb(128, System.Drawing.Color.Aqua);
                        }
                    }
                }
                // The previous feature line indicator was removed above, so exactly one polyline
                // indicator exists afterwards. The built part is also kept for Preview, which adds
                // it to the station.
                Body _featureLine = CreateFeatureLine();
                if (_featureLine != null)
                {
                    Part _part = new Part();
                    _part.Bodies.Add(_featureLine);
                    _part.Color = System.Drawing.Color.Blue;
                    _indicatorFeatureLine = IndicatorObject.CreateIndicator_FromPart(_part, 1);
                    _polyLinePart = _part;
                }
            }
            else
            {
                RemoveIndicator(true);
            }
        }

        /// <summary>
        /// Rewrites rows 1 to N with coordinates rounded to two decimals, adds rows for new points
        /// and removes rows past N+1, so the add row is never touched. The previous selection is
        /// restored, clamped to the last row; for example row 4 selected and the points dropping to
        /// 2 leaves 3 rows and selects row 2.
        /// </summary>
        void _points_Changed(object r, EventArgs e)
        {
            int _selectedIndex = _pointsListCtrl.SelectedIndex;
            _pointsListCtrl.SuspendLayout();
            for (int i = 0; i < _points.Count; i++)
            {
                Vector3 _pnt = (Vector3)_points[i];
                if (_pointsListCtrl.Items.Count < i + 2)
                {
                    _pointsListCtrl.Items.Add("Point ("
                        + System.Math.Round(_pnt.x, 2) + " "
                        + System.Math.Round(_pnt.y, 2) + " "
                        + System.Math.Round(_pnt.z, 2) + ")");
                }
                else
                {
                    _pointsListCtrl.Items[i + 1] = "Point ("
                        + System.Math.Round(_pnt.x, 2) + " "
                        + System.Math.Round(_pnt.y, 2) + " "
                        + System.Math.Round(_pnt.z, 2) + ")";
                }
            }
            while (_pointsListCtrl.Items.Count > _points.Count + 1)
            {
                _pointsListCtrl.Items.RemoveAt(_pointsListCtrl.Items.Count - 1);
            }
            _pointsListCtrl.ResumeLayout();
            UpdateIndicator();
            if (_selectedIndex > _pointsListCtrl.Items.Count - 1)
            {
                _pointsListCtrl.SelectedIndex = _pointsListCtrl.Items.Count - 1;
            }
            else
            {
                _pointsListCtrl.SelectedIndex = _selectedIndex;
            }
        }
        void DeInitializeEvents()
        {
            GraphicPicker.GraphicPick -= new GraphicPickEventHandler(GraphicPicker_GraphicPick);
            Clear();
        }
        /// <summary>
        /// Handles every pick in the station. A point is added only when a panel is set, the add
        /// row is selected, the control is enabled and the picked face belongs to both the panel's
        /// parts and the gathered face list.
        /// </summary>
        void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            if (_selectedPanel == null)
            {
                return;
            }

            try
            {
                if (e.PickedObject is Face)
                {
                    // The face's shell leads to its body and then the owning part; picks on parts
                    // outside the panel return here.
                    Part _pickedPart = ((Shell)e.PickedObject.Parent).Body.Parent as Part;
                    if (!partsCollection.Contains(_pickedPart))
                    {
                        return;
                    }
                    if (_points.Count == 0)
                    {
                        _referencePart = _pickedPart;
                    }
                }
                if (_referencePart != null && _pointsListCtrl.SelectedIndex == 0 && _enableControl && e.PickedObject is Face)
                {
                    bool _flag = false;
                    foreach (Face _face in _faces)
                    {
                        if (_face.Equals(e.PickedObject))
                        {
                            _flag = true;
                            break;
                        }
                    }
                    if (!_flag) return;
                    Vector3 _pnt = new Vector3(e.PickedPosition.x, e.PickedPosition.y, e.PickedPosition.z);
                    // The world pick position is converted into the reference part's frame, with
                    // the matrix arguments in the reverse order of the conversion in
                    // UpdateIndicator.
                    _pnt = _pnt.TransformPoint(Matrix4.Identity, _referencePart.Transform.GlobalMatrix);
                    if (_points.Count > 0)
                    {
                        Vector3 _lastPoint = (Vector3)_points[_points.Count - 1];
                        // A pick that lands almost on the last point is dropped, so a repeated
                        // click does not create a zero-length segment.
                        if (!_pnt.AlmostEquals(_lastPoint))
                        {
                            _points.Add(_pnt);
                            // Reselecting the add row keeps the editor ready for the next pick.
                            _pointsListCtrl.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        _points.Add(_pnt);
                        _pointsListCtrl.SelectedIndex = 0;
                    }
                    ValidateClearButtonVisibility();
                    UpdateIndicator();
                }
                SetBtnStatus();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            finally
            {
                // Runs for every pick, whether or not a point was added.
                PaintAddin.UndoStepCLear();
            }
        }

        void ValidateClearButtonVisibility()
        {
        }

        void _featureLinePointsListCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetBtnStatus();
            UpdateIndicator();
        }

        /// <summary>
        /// A right click on a point row, never the add row, selects it and opens a one-item menu
        /// whose Remove entry deletes that point.
        /// </summary>
        private void _featureLinePointsListCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int i = _pointsListCtrl.IndexFromPoint(e.Location);
                System.Drawing.Point _pnt = new System.Drawing.Point();
                _pnt = _pointsListCtrl.PointToScreen(e.Location);
                if (i != -1 && i > 0)
                {
                    _pointsListCtrl.SelectedIndex = i;
                    ContextMenuStrip _contextMenuStrip = new ContextMenuStrip();
                    ToolStripMenuItem _removeItem = new ToolStripMenuItem(ResManager.GetString("CustomizedPoints_MenuRemove"));
                    _removeItem.Click += new EventHandler(_RemoveMenuItem_Click);
                    _contextMenuStrip.Items.Add(_removeItem);
                    _contextMenuStrip.Dock = DockStyle.Right;
                    _contextMenuStrip.Closed += (s, a) => this.BeginInvoke((Action)_contextMenuStrip.Dispose);
                    _contextMenuStrip.Show(_pnt);
                }
            }
        }

        private void _isSplineCtrl_CheckedChanged(object sender, EventArgs e)
        {
            UpdateIndicator();
        }

        private void _isLoopCtrl_CheckedChanged(object sender, EventArgs e)
        {
            UpdateIndicator();
        }

        /// <summary>
        /// Removes the point under the selected row and returns to the add row.
        /// </summary>
        void _RemoveMenuItem_Click(object sender, EventArgs e)
        {
            if (_pointsListCtrl.SelectedIndex > 0)
            {
                _points.RemoveAt(_pointsListCtrl.SelectedIndex - 1);
                _pointsListCtrl.SelectedIndex = 0;
                UpdateIndicator();
                SetBtnStatus();
            }
        }

        /// <summary>
        /// Swaps the selected point with the one above. With row 3 selected, point 2 is taken out
        /// and reinserted at index 1, and row 2 is selected so the selection follows the point.
        /// </summary>
        void _btnMoveUp_Click(object sender, EventArgs e)
        {
            if (_pointsListCtrl.SelectedIndex > 1)
            {
                int _selectedIndex = _pointsListCtrl.SelectedIndex;
                Vector3 _pnt = _points[_selectedIndex - 1];
                _points.RemoveAt(_selectedIndex - 1);
                _points.Insert(_selectedIndex - 2, _pnt);
                _pointsListCtrl.SelectedIndex = _selectedIndex - 1;
                UpdateIndicator();
                SetBtnStatus();
            }
        }

        /// <summary>
        /// Swaps the selected point with the one below; the last row is excluded. With 3 points and
        /// row 1 selected, point 0 is removed leaving p1, p2, reinserted at index 1 giving p1, p0,
        /// p2, and row 2 is selected.
        /// </summary>
        void _btnMoveDown_Click(object sender, EventArgs e)
        {
            if (_pointsListCtrl.SelectedIndex > 0 && _pointsListCtrl.SelectedIndex < _pointsListCtrl.Items.Count - 1)
            {
                int _selectedIndex = _pointsListCtrl.SelectedIndex;
                Vector3 _pnt = _points[_selectedIndex - 1];
                _points.RemoveAt(_selectedIndex - 1);
                _points.Insert(_selectedIndex, _pnt);
                _pointsListCtrl.SelectedIndex = _selectedIndex + 1;
                UpdateIndicator();
                SetBtnStatus();
            }
        }

        /// <summary>
        /// Deletes the selected point; _points_Changed then clamps the selection if it pointed past
        /// the new last row.
        /// </summary>
        void _btnDelete_Click(object sender, EventArgs e)
        {
            if (_pointsListCtrl.SelectedIndex > 0)
            {
                _points.RemoveAt(_pointsListCtrl.SelectedIndex - 1);
                UpdateIndicator();
                SetBtnStatus();
                ValidateClearButtonVisibility();
                ValidateSplitButtonVisibility();
            }
        }

        void _btnClearAllPoints_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Acts only when points exist. It empties the points, removes the polyline and plane group
        /// from the station, returns to the add row and resets the button to Preview. Exceptions
        /// are logged, not raised.
        /// </summary>
        private void Clear()
        {
            try
            {
                if (_points.Count > 0)
                {
                    _points.Clear();
                    
                    ClearExistingPolylinePart(station);
                    _pointsListCtrl.SelectedIndex = 0;
                    UpdateIndicator();
                    SetBtnStatus();
                    ValidateClearButtonVisibility();
                    ValidateSplitButtonVisibility();
                    SetPreviewMode(true);
                    PaintAddin.UndoStepCLear();
                }
            }
            catch(Exception _e)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Freehand:Clear", _e.Message);
            }
        }

        void ValidateSplitButtonVisibility()
        {
        }

        /// <summary>
        /// Enables the move and delete buttons from the selected row and the row count, where the
        /// count is points plus one. Row 0 also resets the picker to face selection so points can
        /// be added. Example: 3 points give 4 rows; row 1 enables down and delete, row 3 enables up
        /// and delete, row 2 enables all three.
        /// </summary>
        void SetBtnStatus()
        {
            if (_pointsListCtrl.SelectedIndex <= 0)
            {
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Face;
                GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
                _btnMoveUp.Enabled = false;
                _btnMoveDown.Enabled = false;
                _btnDelete.Enabled = false;
            }
            else
            {
                if (_pointsListCtrl.SelectedIndex == 1 && _pointsListCtrl.Items.Count > 2)
                {
                    _btnMoveUp.Enabled = false;
                    _btnMoveDown.Enabled = true;
                    _btnDelete.Enabled = true;
                }
                else if (_pointsListCtrl.SelectedIndex == 1 && _pointsListCtrl.Items.Count == 2)
                {
                    _btnMoveUp.Enabled = false;
                    _btnMoveDown.Enabled = false;
                    _btnDelete.Enabled = true;
                }
                else if (_pointsListCtrl.SelectedIndex == _pointsListCtrl.Items.Count - 1)
                {
                    _btnMoveUp.Enabled = true;
                    _btnMoveDown.Enabled = false;
                    _btnDelete.Enabled = true;
                }
                else
                {
                    _btnMoveUp.Enabled = true;
                    _btnMoveDown.Enabled = true;
                    _btnDelete.Enabled = true;
                }
            }
            if (_pointsListCtrl.Items.Count <= 1)
            {
                _btnMoveUp.Enabled = _btnMoveDown.Enabled = false;
            }

            // Preview needs at least two points (three rows) and Clear at least one; with fewer
            // than two points any pending Apply falls back to Preview.
            _btnPreview.Enabled = _pointsListCtrl.Items.Count > 2;
            _btnClearAllPoints.Enabled = _pointsListCtrl.Items.Count > 1;
            if (_pointsListCtrl.Items.Count < 3)
            {
                SetPreviewMode(true);
            }
        }

        /// <summary>
        /// Always drops the feature line indicator; the spheres only when asked.
        /// </summary>
        void RemoveIndicator(bool removePoints)
        {
            if (removePoints)
            {
                foreach (IndicatorObject _indicatorPoint in _indicatorPoints)
                {
                    _indicatorPoint.Remove();
                }
                _indicatorPoints.Clear();
            }
            if (_indicatorFeatureLine != null)
            {
                _indicatorFeatureLine.Remove();
                _indicatorFeatureLine = null;
            }
        }

        /// <summary>
        /// Builds a polyline body from the points, or returns null when fewer than two points exist
        /// or building fails. For a loop the first point is appended again, so 3 points give 4
        /// vertices and a closed triangle. The body takes the reference part's global matrix
        /// because the points are in that part's frame.
        /// </summary>
        Body CreateFeatureLine()
        {
            Body _polyLine = null;
            try
            {
                if (_points != null && _points.Count > 1)
                {
                    if (IsLoop)
                    {
                        List<Vector3> _pntArr = new List<Vector3>();
                        _pntArr.AddRange(Points.ToList());
                        _pntArr.Add((Vector3)_points[0]);
                        _polyLine = Body.CreatePolyLine(_pntArr.ToArray());
                        _polyLine.Transform.GlobalMatrix = _referencePart.Transform.GlobalMatrix;
                    }
                    else
                    {
                        List<Vector3> _pntArr = new List<Vector3>();
                        _pntArr.AddRange(Points.ToList());
                        _polyLine = Body.CreatePolyLine(_pntArr.ToArray());
                        _polyLine.Transform.GlobalMatrix = _referencePart.Transform.GlobalMatrix;
                    }
                }
            }
            catch
            {
                _polyLine = null;
            }
            return _polyLine;
        }

        /// <summary>
        /// The same button runs Preview first and, once planes exist, Apply.
        /// </summary>
        private void _btnPreview_Click(object sender, EventArgs e)
        {
            if (isPreviewMode)
            {
                Preview();
            }
            else
            {
                Apply();
            }
        }
        /// <summary>
        /// Runs as one undo step named Freehand. The picker switches to target selection so further
        /// clicks are not face picks and cannot add points while planes are shown. Any earlier
        /// polyline and planes are removed before the current polyline is added under the fixed
        /// name and attribute that ClearExistingPolylinePart looks for.
        /// </summary>
        private void Preview()
        {
            Cursor _oldCusor = Cursor.Current;
            try
            {
                string commandName = "Freehand";
                PaintAddin.UndoStepStart(commandName, false);
            
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Targets;
                GraphicControl.ActiveGraphicControl.Picker.SnapMode = SnapMode.None;
                
                ClearExistingPolylinePart(station);
                ReSelectPanel();

                if (Polyline != null)
                {
                    ((DRAVEVIO.Robotics.RobotStudio.ProjectObject)Polyline).Attributes.Add("PolylinePart", true);
                    ((DRAVEVIO.Robotics.RobotStudio.ProjectObject)Polyline).Name = "PolylinePart";
                    station.GraphicComponents.Add(Polyline);
                    Cursor.Current = Cursors.WaitCursor;
                    GraphicComponent _gc = null;
                    // The part is looked up by name and handed to the plane generator, whose
                    // result is then looked up as the group named _freehandPlaneName.
                    if (station.GraphicComponents.TryGetGraphicComponent(((DRAVEVIO.Robotics.RobotStudio.ProjectObject)Polyline).Name, out _gc))
                    {
                        DRAVEVIO.Robotics.RobotStudioPaint.Process.PartProcess.CreateCustomizedCuttingPlanes(_gc as Part);
                        
                        if (station.GraphicComponents.Contains(_freehandPlaneName))
                        {
                            GraphicComponent _plane = null;
                            station.GraphicComponents.TryGetGraphicComponent(_freehandPlaneName, out _plane);
                            // The button becomes Apply and stays enabled only if the group holds
                            // at least one plane.
                            SetPreviewMode(false);
                            _btnPreview.Enabled = ((GraphicComponentGroup)_plane).GraphicComponents.Count > 0;
                        }
                    }
                }
                PaintAddin.UndoStepEnd();
            }
            catch (DRAVEVIO.Robotics.RobotStudio.RobotStudioLicenseException _ex)
            {
                // License exceptions are reported as warnings only.
                PaintAddin.OutputLog(LogMessageSeverity.Warning, _ex.Message);
            }
            catch (Exception _e)
            {
                PaintAddin.ErrorLog(_e);
                PaintAddin.UndoStepEnd();
            }
            finally
            {
                Cursor.Current = _oldCusor;
                PaintAddin.UndoStepCLear();
            }
        }

        /// <summary>
        /// Button text and isPreviewMode change together so a click always matches the label.
        /// </summary>
        private void SetPreviewMode(bool setPreview)
        {
            if (setPreview)
            {
                _btnPreview.Text = "Preview";
                isPreviewMode = true;
            }
            else
            {
                _btnPreview.Text = "Apply";
                isPreviewMode = false;
            }
        }

        /// <summary>
        /// Replaces the station selection with the panel's parts; Apply reselects them before
        /// splitting.
        /// </summary>
        private void ReSelectPanel()
        {
            Selection.SelectedObjects.Clear();
            if (null != _selectedPanel)
            {
                    foreach (PaintPart _node in ((NodePanel)_selectedPanel).PartCollection)
                    {
                        Selection.SelectedObjects.Add(_node.RsPart);
                    }
            }
        }

        /// <summary>
        /// Removes the preview polyline, by name or else by its attribute, and then the cutting
        /// plane group, so a new preview starts from an empty station.
        /// </summary>
        private static void ClearExistingPolylinePart(Station station)
        {
            GraphicComponent _gc = null;
            if (station.GraphicComponents.TryGetGraphicComponent("PolylinePart", out _gc))
            {
                if (_gc != null)
                {
                    station.GraphicComponents.Remove(_gc);
                }
            }
            else
            {
                foreach (GraphicComponent _component in station.GraphicComponents.ToArray())
                {
                    if (((DRAVEVIO.Robotics.RobotStudio.ProjectObject)_component).Attributes.ContainsAttributeKey("PolylinePart"))
                    {
                        station.GraphicComponents.Remove(_component);
                    }
                }
            }

            if ((_freehandPlaneName != null) && (_freehandPlaneName != string.Empty))
            {
                _gc = null;
                if (station.GraphicComponents.TryGetGraphicComponent(_freehandPlaneName, out _gc))
                {
                    if (_gc != null)
                    {
                        station.GraphicComponents.Remove(_gc);
                    }
                }
            }
            PaintAddin.UndoStepCLear();
        }

        /// <summary>
        /// Wired to the Close button; it only closes the editor and leaves applying to the main
        /// button.
        /// </summary>
        private void _btnApply_Click(object sender, EventArgs e)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
        }
        /// <summary>
        /// Splits the selected panel using the selected parts, then clears the preview and closes
        /// the editor. If splitting throws, the error is logged and the editor stays open with its
        /// preview.
        /// </summary>
        private void Apply()
        {
            Cursor _oldCusor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ReSelectPanel();
                SplitPanel.SplitPanelByMechanism(_selectedPanel);
                Clear();
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
            catch (Exception _e)
            {
                PaintAddin.ErrorLog(_e);
            }
            finally
            {
                Cursor.Current = _oldCusor;
                PaintAddin.UndoStepCLear();
            }
        }

        /// <summary>
        /// Escape (character 27) pressed on any control closes the editor.
        /// </summary>
        private void Freehand_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (char)27)
                {
                    PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                }
            }
            catch (Exception _e)
            {
                PaintAddin.ErrorLog(_e);
            }
        }

        /// <summary>
        /// Lists every panel of every workpiece and puts back the previously selected item.
        /// </summary>
        private void PopulatePanels()
        {
            object temp = cbPanelList.SelectedItem;
            cbPanelList.Items.Clear();
            cbPanelList.DisplayMember = "Name";
            foreach (NodeWorkpiece _node in NodeWorkpieces.Instance.Nodes)
            {
                foreach (NodePanel _node1 in _node.Nodes)
                {
                    cbPanelList.Items.Add(_node1);
                }
            }
            cbPanelList.SelectedItem = temp;
        }

        /// <summary>
        /// Choosing a panel selects its parts in the station and then loads it, which discards
        /// points picked on the previous panel.
        /// </summary>
        private void cbPanelList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Selection.SelectedObjects.Clear();
            _selectedPanel = cbPanelList.SelectedItem as NodePanel;
            foreach (PaintPart _node in ((NodePanel)_selectedPanel).PartCollection)
            {
                Selection.SelectedObjects.Add(_node.RsPart);
            }
            SetSelectedPanel(_selectedPanel);
        }

        /// <summary>
        /// Clicking the list while planes are previewed asks whether to apply them first. Yes
        /// splits the panel and closes the editor; No clears the preview and leaves the list as it
        /// is.
        /// </summary>
        private void cbPanelList_Click(object sender, EventArgs e)
        {
            if (!isPreviewMode)
            {
                DialogResult dialogResult = MessageBox.Show("Do you want to apply changes?", "Painting Powerpac", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dialogResult == DialogResult.Yes)
                {
                    Apply();
                }
                else
                {
                    Clear();
                    return;
                }
            }
            PopulatePanels();
        }

        /// <summary>
        /// Besides the designer components, this unsubscribes from picks and clears any preview
        /// left in the station.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DeInitializeEvents();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel combo box, the point list with move and delete buttons, the
        /// loop checkbox, and the Clear, Preview and Close buttons, each forwarding key presses to
        /// Freehand_KeyPress.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblPanelName = new System.Windows.Forms.Label();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnPreview = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._btnMoveUp = new System.Windows.Forms.Button();
            this._btnMoveDown = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this._isLoopCtrl = new System.Windows.Forms.CheckBox();
            this._pointsListCtrl = new System.Windows.Forms.ListBox();
            this._btnClearAllPoints = new System.Windows.Forms.Button();
            this._targetPointsListLabel = new System.Windows.Forms.Label();
            this.cbPanelList = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblPanelName
            // 
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Location = new System.Drawing.Point(6, 37);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(34, 13);
            this._lblPanelName.TabIndex = 23;
            this._lblPanelName.Text = "Panel";
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.BackColor = System.Drawing.SystemColors.Control;
            this._btnClose.Location = new System.Drawing.Point(200, 297);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 22;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this._btnApply_Click);
            this._btnClose.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
            // 
            // _btnPreview
            // 
            this._btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPreview.BackColor = System.Drawing.SystemColors.Control;
            this._btnPreview.Location = new System.Drawing.Point(119, 297);
            this._btnPreview.Name = "_btnPreview";
            this._btnPreview.Size = new System.Drawing.Size(75, 23);
            this._btnPreview.TabIndex = 21;
            this._btnPreview.Text = "Preview";
            this._btnPreview.UseVisualStyleBackColor = true;
            this._btnPreview.Click += new System.EventHandler(this._btnPreview_Click);
            this._btnPreview.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80.5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._isLoopCtrl, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._pointsListCtrl, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 64);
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
            this._btnMoveUp.Image = Properties.RibbonImages.ArrowUp;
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
            this._btnMoveDown.Image = Properties.RibbonImages.ArrowUp;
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
            this._btnDelete.Image = Properties.RibbonImages.Delete;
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
            this._pointsListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // _btnClearAllPoints
            // 
            this._btnClearAllPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClearAllPoints.BackColor = System.Drawing.SystemColors.Control;
            this._btnClearAllPoints.Location = new System.Drawing.Point(38, 297);
            this._btnClearAllPoints.Name = "_btnClearAllPoints";
            this._btnClearAllPoints.Size = new System.Drawing.Size(75, 23);
            this._btnClearAllPoints.TabIndex = 9;
            this._btnClearAllPoints.Text = "Clear";
            this._btnClearAllPoints.UseVisualStyleBackColor = true;
            this._btnClearAllPoints.Click += new System.EventHandler(this._btnClearAllPoints_Click);
            this._btnClearAllPoints.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
            // 
            // _targetPointsListLabel
            // 
            this._targetPointsListLabel.AutoSize = true;
            this._targetPointsListLabel.Location = new System.Drawing.Point(3, 11);
            this._targetPointsListLabel.Name = "_targetPointsListLabel";
            this._targetPointsListLabel.Size = new System.Drawing.Size(114, 13);
            this._targetPointsListLabel.TabIndex = 8;
            this._targetPointsListLabel.Text = "Feature Line point  List";
            // 
            // cbPanelList
            // 
            this.cbPanelList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPanelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPanelList.FormattingEnabled = true;
            this.cbPanelList.Location = new System.Drawing.Point(41, 34);
            this.cbPanelList.Name = "cbPanelList";
            this.cbPanelList.Size = new System.Drawing.Size(228, 21);
            this.cbPanelList.TabIndex = 24;
            this.cbPanelList.SelectionChangeCommitted += new System.EventHandler(this.cbPanelList_SelectionChangeCommitted);
            this.cbPanelList.Click += new System.EventHandler(this.cbPanelList_Click);
            // 
            // Freehand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(283, 339);
            this.AutoSize = true;
            this.Controls.Add(this.cbPanelList);
            this.Controls.Add(this._lblPanelName);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnPreview);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._btnClearAllPoints);
            this.Controls.Add(this._targetPointsListLabel);
            this.Name = "Freehand";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(266, 306);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Freehand_KeyPress);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
