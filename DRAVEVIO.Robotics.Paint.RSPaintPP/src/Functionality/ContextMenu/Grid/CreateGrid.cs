/*
 * Task-pane panel that builds clipping-curve grids over the current selection and previews their
 * orientation. Static fields hold the last pitch, axis and rotation choices across panel
 * instances; RememberLastState pushes them into the controls, and the control event handlers write
 * every change back. Checking the reference-box option copies the selection into a hidden station
 * component, and UpdateIndicator then places plane, arrow and frame indicators around its bounding
 * box, rotated by AxisDirection. Axis checkboxes show or hide existing clip-curve groups by name
 * prefix, and grid creation and reference-box edits are wrapped in named undo steps kept in
 * PaintAddin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using Body = DRAVEVIO.Robotics.RobotStudio.Stations.Body;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using static DRAVEVIO.Robotics.RobotStudio.Quantity;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Grid
{
	/// <summary>
	/// To create Grids. Inherits SettingEditor to add control to
	/// the taskpane.
	/// </summary>
	public partial class CreateGrid: SettingEditor
	{
		/// <summary>
		/// Runs once, when the type is first used, so the template pitch is read from preferences
		/// once per process; later panels reuse whatever value the user last set.
		/// </summary>
		static private decimal defaultPitchSize = Convert.ToDecimal(PitchValue);
		static private bool defaultXAxis = true;
		static private bool defaultYAxis = true;
		static private bool defaultZAxis = true;
		/// <summary>
		/// Rotation defaults are in the slider's display unit and are kept rounded to two decimals
		/// by the slider handlers.
		/// </summary>
		static private double defaultXRot = Convert.ToDouble("0.0");
		static private double defaultYRot = Convert.ToDouble("0.0");
		static private double defaultZRot = Convert.ToDouble("0.0");
		/// <summary>
		/// Whole-number copies of the slider values, passed to the grid builder; Convert.ToInt32
		/// rounds half to even, so 12.5 becomes 12 and 13.5 becomes 14, while the preview uses the
		/// unrounded values.
		/// </summary>
		private int x_RotationAngle;
		private int y_RotationAngle;
		private int z_RotationAngle;

		/// <summary>
		/// Scratch value written by PitchValue each time it is read.
		/// </summary>
		static decimal pitch;
		/// <summary>
		/// part_1 and gcg_1 are replaced on every reference-box check, while _referencePart or
		/// _referenceGCG is set only for the selection mode that filled it; those two are what
		/// UpdateIndicator measures.
		/// </summary>
		Part part_1;
		GraphicComponentGroup gcg_1;
		/// <summary>
		/// Active station, captured in InitializeEdit; reference boxes are added to and removed
		/// from its components.
		/// </summary>
		Station stn;
		/// <summary>
		/// Static gate for the preview: UpdateIndicator draws only while it is true and otherwise
		/// removes every indicator.
		/// </summary>
		static bool _enableControl;
		Part _referencePart = null;
		GraphicComponentGroup _referenceGCG = null;

		#region Indicator related
		/// <summary>
		/// Indicators are created on first use and then only moved and resized; a null field means
		/// the next update creates it anew.
		/// </summary>
		IndicatorObject _indicatorStartCircle = null;
		IndicatorObject _indicatorStartCuttingPlane = null;
		IndicatorObject _indicatorLine = null;
		IndicatorObject _indicatorEndCircle = null;
		IndicatorObject _indicatorEndCuttingPlane = null;
		IndicatorObject _indicatorLocalFrame = null;
		#endregion

		/// <summary>
		/// OnCreateGridClick assigns the grid object through PaintAddin.gridUI, not through this
		/// instance.
		/// </summary>
		internal ClippingCurveGrids gridObj;

		/// <summary>
		/// Instantiate the form to input user strings.
		/// Performs initialization and sets the Task title
		/// </summary>
		public  CreateGrid()
		{
			// Order matters: InitializeEdit needs the designer controls, and both it and
			// RememberLastState assign values that fire the control handlers.
			InitializeComponent();
			InitializeEdit();
			this.BackColor = UIHelper.GetRSBackGroundColor();
			UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(VisualStyle_ThemeChanged);

			// Pushed again after IntializeControls; by then the CheckedChanged handlers have
			// copied the grids' visibility into the static defaults, so this pass restores the
			// same states.
			RememberLastState = true;
			_enableControl = false;
			// With _enableControl just cleared, this only removes indicators.
			UpdateIndicator();
			// Both checks cover the case of no open graphics view; then the picker keeps its
			// current mode.
			if (GraphicControl.ActiveGraphicControl != null)
				if (GraphicControl.ActiveGraphicControl.Picker != null)
					GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.GraphicsComponent;
		}

		void VisualStyle_ThemeChanged(object sender, EventArgs e)
		{
			this.BackColor = UIHelper.GetRSBackGroundColor();
		}

		/// <summary>
		/// To UnSubscribe Events
		/// </summary>
		internal void UnSubscribe()
		{

			// Removing a newly built delegate works because delegates with the same target and
			// method compare equal; until this runs the theme event keeps a reference to the
			// panel.
			UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(VisualStyle_ThemeChanged);
		}
		/// <summary>
		/// Write-only switch: assigning true copies the static defaults into the controls, which
		/// fires their ValueChanged and CheckedChanged handlers and so also reapplies grid
		/// visibility; false does nothing. The pitch spinner's maximum is 1000, so the remembered
		/// pitch must stay in that range.
		/// </summary>
		bool RememberLastState
		{
			set
			{
				if (value)
				{
					this.nudPitch.Value = defaultPitchSize;
					this.cbAxisX.Checked = defaultXAxis;
					this.cbAxisY.Checked = defaultYAxis;
					this.cbAxisZ.Checked = defaultZAxis;
					this.hsbXRotation.Value = defaultXRot;
					this.hsbYRotation.Value = defaultYRot;
					this.hsbZRotation.Value = defaultZRot;

				}
			}
		}

		/// <summary>
		/// Allows to name the task as it is shown in the task tab of the RInterface
		/// </summary>
		public override string Title
		{
			get
			{
				return ResManager.GetString("TW_TITLE_CREATEGRID");
			}
		}

		/// <summary>
		/// Defines the rotation of the Grid
		/// </summary>
		public Vector3 AxisDirection
		{
			// Reads the three sliders and converts each from the active angle unit to SI, giving
			// Euler XYZ angles that UpdateIndicator assigns to a quaternion.
			get
			{
				Vector3 axisDirection = new Vector3(Angle.ActiveMeasuringUnit.ConvertToSI(hsbXRotation.Value),
													Angle.ActiveMeasuringUnit.ConvertToSI(hsbYRotation.Value),
													Angle.ActiveMeasuringUnit.ConvertToSI(hsbZRotation.Value)
					);
				return axisDirection;
			}
			set
			{
				// The near-equality check skips writing the sliders when nothing changes, which
				// avoids redundant handler runs and indicator updates.
				if (!value.AlmostEquals(AxisDirection))
				{
					hsbXRotation.Value = Angle.ActiveMeasuringUnit.ConvertFromSI(value.x);
					hsbYRotation.Value = Angle.ActiveMeasuringUnit.ConvertFromSI(value.y);
					hsbZRotation.Value = Angle.ActiveMeasuringUnit.ConvertFromSI(value.z);
					UpdateIndicator();
				}
			}
		}
		/// <summary>
		/// Initializes the editing form
		/// </summary>
		private void InitializeEdit()
		{
			// Null if the active project is not a station; later station access goes through this
			// field.
			stn = Project.ActiveProject as Station;
			try
			{
				RememberLastState = true;

				// Focus and Select put the pitch spinner first for keyboard entry.
				this.nudPitch.Focus();
				this.nudPitch.Select();

				// Errors while reading station components are logged, leaving the controls with
				// their remembered values.
				IntializeControls();
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		private void IntializeControls()
		{
			// Each existing clip-curve group named "X_", "Y_" or "Z_" plus the resource name sets
			// its checkbox to match its visibility; an axis with no such group keeps its
			// remembered state.
			foreach (GraphicComponent gc in (Project.ActiveProject as Station).GraphicComponents)
			{
				if (gc is GraphicComponentGroup)
				{
					if (gc.Attributes.ContainsAttributeKey(ResManager.GetString("ClipCurve")))
					{
						if (gc.Name == "X_" + ResManager.GetString("ClipCurve"))
						{
							if (gc.Visible)
							{
								this.cbAxisX.Checked = true;
							}
							else
							{
								this.cbAxisX.Checked = false;
							}
						}
						if (gc.Name == "Y_" + ResManager.GetString("ClipCurve"))
						{
							if (gc.Visible)
							{
								this.cbAxisY.Checked = true;
							}
							else
							{
								this.cbAxisY.Checked = false;
							}
						}
						if (gc.Name == "Z_" + ResManager.GetString("ClipCurve"))
						{
							if (gc.Visible)
							{
								this.cbAxisZ.Checked = true;
							}
							else
							{
								this.cbAxisZ.Checked = false;
							}
						}
					}

				}
			}

			// The create button is enabled only when at least one axis is checked.
			if ((this.cbAxisX.Checked) || (this.cbAxisY.Checked) || (this.cbAxisZ.Checked))
			{
				this.bCreateGrid.Enabled = true;
			}
			else
			{
				this.bCreateGrid.Enabled = false;
			}


			x_RotationAngle = Convert.ToInt32(this.hsbXRotation.Value);
		}
		/// <summary>
		/// Returns 100 unless a template named PaintDefaultTemplate has a nonzero pitch, which is
		/// scaled by 1000; a pitch of 0.05 gives 50. Only the first matching template counts.
		/// </summary>
		static private decimal PitchValue
		{
			get
			{
				pitch = Convert.ToDecimal(100);
				foreach (PaintTemplate pt in PaintAddin.PpPreferences.Templates.PaintTemplatesList)
				{
					if ((pt.PaintTemplateName.Equals("PaintDefaultTemplate")) &&
						(pt.Pitch != 0))
					{
						pitch = Convert.ToDecimal(pt.Pitch * 1000);
						break;
					}
				}
				return pitch;
			}
		}


		/// <summary>
		/// Tints the two cutting planes and the arrow; the frame keeps its colour. Null indicators
		/// are skipped.
		/// </summary>
		private void ReferencePlaneColor(Color color)
		{
			try
			{
				if (_indicatorEndCuttingPlane != null)
				{
					_indicatorEndCuttingPlane.IndicatorObjectColor(color);
				}
				if (_indicatorStartCuttingPlane != null)
				{
					_indicatorStartCuttingPlane.IndicatorObjectColor(color);
				}
				if (_indicatorLine != null)
				{
					_indicatorLine.IndicatorObjectColor(color);
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}

		/// <summary>
		/// Same rule as in IntializeControls, rerun after each checkbox click.
		/// </summary>
		private void ValidatebCreateGridClick()
		{
			if ((this.cbAxisX.Checked) || (this.cbAxisY.Checked) || (this.cbAxisZ.Checked))
			{
				this.bCreateGrid.Enabled = true;
			}
			if ((!this.cbAxisX.Checked) && (!this.cbAxisY.Checked) && (!this.cbAxisZ.Checked))
			{
				this.bCreateGrid.Enabled = false;
			}
		}
		/// <summary>
		/// The wait cursor is restored in finally, so it returns even when grid creation throws.
		/// </summary>
		private void OnCreateGridClick()
		{
			Cursor prevCursor = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ThreadedProgressPane.StartProgressBar();

				// With nothing selected, only an information message is logged and no grid object
				// is made.
				if (Selection.SelectedObjects.Count > 0)
				{
					// A new grid object replaces any earlier one; the three flags are passed as
					// true, the rotations as the rounded slider values and the pitch as a double.
					PaintAddin.gridUI.gridObj = new ClippingCurveGrids();
					PaintAddin.gridUI.gridObj.CreateGrid(true, true, true,
							this.x_RotationAngle, this.y_RotationAngle, this.z_RotationAngle,
							Convert.ToDouble(this.nudPitch.Value));
				}
				else
				{
					PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_SELECTSURFACE_FOR_GRID"));
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

			finally
			{
				ThreadedProgressPane.StopProgressBar();
				Cursor.Current = prevCursor;
			}
		}
		/// <summary>
		/// Prefix is "X_", "Y_" or "Z_"; only groups carrying the clip-curve attribute key and
		/// named prefix plus the resource name change, so other components are never touched.
		/// </summary>
		private void ChangeGridVisibility(bool state, string checkedAxis)
		{
			foreach (GraphicComponent gc in (Project.ActiveProject as Station).GraphicComponents)
			{
				if (gc is GraphicComponentGroup)
				{
					if (gc.Attributes.ContainsAttributeKey(ResManager.GetString("ClipCurve")))
					{
						if (gc.Name == checkedAxis + ResManager.GetString("ClipCurve"))
						{
							gc.Visible = state;
						}
					}

				}
			}

		}


		/// <summary>
		/// Delete the reference plane
		/// </summary>
		public void DeleteReferencePlane()
		{
			// A non-null step name means a reference-box undo step is open; the deletions are
			// recorded in it, then it is closed and the name cleared so the next reference-box
			// check opens a fresh one.
			if (PaintAddin.undoRefBoundingBoxStepName != null)
			{
				PaintAddin.UndoStepStart(PaintAddin.undoRefBoundingBoxStepName, true);
				if (_referencePart != null)
				{
					if (stn.GraphicComponents.Contains(_referencePart.Name))
					{
						stn.GraphicComponents.Remove(_referencePart);
					}
				}
				if (_referenceGCG != null)
				{
					if (stn.GraphicComponents.Contains(_referenceGCG.Name))
					{
						stn.GraphicComponents.Remove(_referenceGCG);
					}
				}

				//check the clip curve and remove the same.
				GraphicComponentCollection clipGraphics = (Project.ActiveProject as Station).GraphicComponents;
				for (int index = clipGraphics.Count - 1; index >= 0; index--)
				{
					GraphicComponent gc = clipGraphics[index];
					if (gc is GraphicComponentGroup)
					{
						if (gc.Attributes.ContainsAttributeKey("ClipCurve"))
						{
							clipGraphics.Remove(gc);
						}
					}
				}
				PaintAddin.UndoStepEnd();
				PaintAddin.undoRefBoundingBoxStepName = null;
			}
			else
			{
				// With no open step the components are removed directly and the undo history is
				// cleared afterwards.
				if (_referencePart != null)
				{
					if (stn.GraphicComponents.Contains(_referencePart.Name))
					{
						stn.GraphicComponents.Remove(_referencePart);
					}
				}
				if (_referenceGCG != null)
				{
					if (stn.GraphicComponents.Contains(_referenceGCG.Name))
					{
						stn.GraphicComponents.Remove(_referenceGCG);
					}
				}
				if (Project.ActiveProject != null)
				{
					GraphicComponentCollection graphics = (Project.ActiveProject as Station).GraphicComponents;

					//check the clip curve and remove the same.
					for (int index = graphics.Count - 1; index >= 0; index--)
					{
						// Walking backwards keeps indexes valid as groups are removed.
						GraphicComponent graphic = graphics[index];
						if (graphic is GraphicComponentGroup)
						{
							if (graphic.Attributes.ContainsAttributeKey("ClipCurve"))
							{
								graphics.Remove(graphic);
							}
						}
					}
				}
				PaintAddin.UndoStepCLear();
			}
		}


		/// <summary>
		/// Updates the indicator
		/// </summary>
		public void UpdateIndicator()
		{
			try
			{
				// When false every indicator is removed instead.
				if (_enableControl)
				{
					double radius;
					double startLen;
					double lineLen;
					double offset;
					double axislen;
					Vector3 upper;
					Vector3 lower;
					Vector3 midPoint;

					// The Part branch needs a reference part with bodies and the picker in part
					// mode; the group branch mirrors it for graphics-component mode. If neither
					// matches, existing indicators stay where they were.
					if (_referencePart != null && _referencePart.Bodies.Count > 0 &&
						GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Part)
					{
						lower = _referencePart.GetBoundingBox(true).min;
						upper = _referencePart.GetBoundingBox(true).max;

						// Radius is half the box diagonal: min (0,0,0) and max (2,2,1) give a
						// diagonal of 3 and a radius of 1.5; a degenerate box falls back to 0.1.
						radius = upper.Distance(lower) / 2;

						if (radius <= 0)
						{
							radius = .1;
						}

						midPoint = new Vector3();
						midPoint.x = (upper.x + lower.x) / 2;
						midPoint.y = (upper.y + lower.y) / 2;
						midPoint.z = (upper.z + lower.z) / 2;

						// startLen and lineLen are the half heights above and below the centre;
						// for z from 0 to 2 both are 1.
						startLen = upper.z - midPoint.z;
						lineLen = midPoint.z - lower.z;


						// The rotation from AxisDirection is built into this frame, so every
						// offset below follows the rotated local z axis.
						midPoint = midPoint.TransformPoint(Matrix4.Identity, _referencePart.Transform.GlobalMatrix);
						Quaternion rot = new Quaternion();
						rot.EulerXYZ = AxisDirection;
						Matrix4 mat = new Matrix4(midPoint, rot);
						mat = _referencePart.Transform.GlobalMatrix.Multiply(mat);

						// mInd1 and mInd3 sit startLen up the local z axis and mInd2 and mInd4
						// lineLen down; the start plane and arrow use the upper frame and the end
						// plane the lower one.
						Matrix4 mInd1 = mat;
						mInd1.TranslateLocal(0, 0, startLen);

						Matrix4 mInd2 = mat;
						mInd2.TranslateLocal(0, 0, -lineLen);

						Matrix4 mInd3 = mat;
						mInd3.TranslateLocal(0, 0, startLen);

						Matrix4 mInd4 = mat;
						mInd4.TranslateLocal(0, 0, -lineLen);

						//Indicator for the Start Cutting Plane
						if (_indicatorStartCuttingPlane == null)
						{
							_indicatorStartCuttingPlane = IndicatorObject.CreateGridReferenceplane(mInd3, radius);
						}
						else
						{
							_indicatorStartCuttingPlane.Position = mInd3;
							_indicatorStartCuttingPlane.ObjectSize = radius;
						}

						//Indicator for the line
						axislen = -lineLen - startLen;
						// The arrow length is the negated full height: for z from 0 to 2, axislen
						// is -2. A box flat in z gives 0, and the arrow is removed rather than
						// drawn with zero length.
						if (axislen == 0)
						{
							{
								if (_indicatorLine != null)
								{
									_indicatorLine.Remove();
								}
								_indicatorLine = null;
							}
						}
						else
						{
							if (_indicatorLine == null)
							{
								_indicatorLine = IndicatorObject.CreateIndicator_ArrowAlongZ(mInd1, axislen);
							}
							else
							{
								_indicatorLine.Position = mInd1;
								_indicatorLine.ObjectSize = axislen;
							}
						}

						//Indicator for the End Cutting Plane
						if (_indicatorEndCuttingPlane == null)
						{
							_indicatorEndCuttingPlane = IndicatorObject.CreateGridReferenceplane(mInd4, radius);
						}
						else
						{
							_indicatorEndCuttingPlane.Position = mInd4;
							_indicatorEndCuttingPlane.ObjectSize = radius;
						}

						//Indicator for the local frame
						{
							// The frame indicator is sized at 1.2 times the diagonal, so a
							// diagonal of 3 gives 3.6, and sits at the part's own global frame,
							// not the rotated one.
							axislen = upper.Distance(lower);
							axislen = axislen * 1.2;

							if (_indicatorLocalFrame == null)
							{
								_indicatorLocalFrame = IndicatorObject.CreateIndicator_RSFrame(
								_referencePart.Transform.GlobalMatrix, axislen);
							}
							else
							{
								_indicatorLocalFrame.Position = _referencePart.Transform.GlobalMatrix;
								_indicatorLocalFrame.ObjectSize = axislen;
							}
						}
					}
					else if (_referenceGCG != null && _referenceGCG.GraphicComponents.Count > 0 &&
						GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.GraphicsComponent)
					{
						// Same construction as the Part branch, measured on the reference group
						// instead.
						lower = _referenceGCG.GetBoundingBox(true).min;
						upper = _referenceGCG.GetBoundingBox(true).max;
						radius = upper.Distance(lower) / 2;

						if (radius <= 0)
						{
							radius = .1;
						}

						midPoint = new Vector3();
						midPoint.x = (upper.x + lower.x) / 2;
						midPoint.y = (upper.y + lower.y) / 2;
						midPoint.z = (upper.z + lower.z) / 2;

						startLen = upper.z - midPoint.z;
						lineLen = midPoint.z - lower.z;


						midPoint = midPoint.TransformPoint(Matrix4.Identity, _referenceGCG.Transform.GlobalMatrix);
						Quaternion rot = new Quaternion();
						rot.EulerXYZ = AxisDirection;
						Matrix4 mat = new Matrix4(midPoint, rot);
						mat = _referenceGCG.Transform.GlobalMatrix.Multiply(mat);

						Matrix4 mInd1 = mat;
						mInd1.TranslateLocal(0, 0, startLen);

						Matrix4 mInd2 = mat;
						mInd2.TranslateLocal(0, 0, -lineLen);

						Matrix4 mInd3 = mat;
						mInd3.TranslateLocal(0, 0, startLen);

						Matrix4 mInd4 = mat;
						mInd4.TranslateLocal(0, 0, -lineLen);

						//Indicator for the Start Cutting Plane
						if (_indicatorStartCuttingPlane == null)
						{
							_indicatorStartCuttingPlane =
							IndicatorObject.CreateGridReferenceplane(mInd3, radius);
						}
						else
						{
							_indicatorStartCuttingPlane.Position = mInd3;
							_indicatorStartCuttingPlane.ObjectSize = radius;
						}

						//Indicator for the line
						axislen = -lineLen - startLen;
						if (axislen == 0)
						{
							{
								if (_indicatorLine != null)
								{
									_indicatorLine.Remove();
								}
								_indicatorLine = null;
							}
						}
						else
						{
							if (_indicatorLine == null)
							{
								_indicatorLine = IndicatorObject.CreateIndicator_ArrowAlongZ(
								mInd1, axislen);
							}
							else
							{
								_indicatorLine.Position = mInd1;
								_indicatorLine.ObjectSize = axislen;
							}
						}

						//Indicator for the End Cutting Plane
						if (_indicatorEndCuttingPlane == null)
						{
							_indicatorEndCuttingPlane =
							IndicatorObject.CreateGridReferenceplane(mInd4, radius);
						}
						else
						{
							_indicatorEndCuttingPlane.Position = mInd4;
							_indicatorEndCuttingPlane.ObjectSize = radius;
						}

						//Indicator for the local frame
						{
							axislen = upper.Distance(lower);
							axislen = axislen * 1.2;

							if (_indicatorLocalFrame == null)
							{
								_indicatorLocalFrame = IndicatorObject.CreateIndicator_RSFrame(
								_referenceGCG.Transform.GlobalMatrix, axislen);
							}
							else
							{
								_indicatorLocalFrame.Position = _referenceGCG.Transform.GlobalMatrix;
								_indicatorLocalFrame.ObjectSize = axislen;
							}
						}
					}
				}
				else
				{
					// Reached whenever the preview is disabled.
					RemoveIndicator();
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Each indicator is removed and its field nulled, so a later UpdateIndicator creates fresh
		/// ones.
		/// </summary>
		private void RemoveIndicator()
		{
			try
			{
				if (_indicatorStartCircle != null)
				{
					_indicatorStartCircle.Remove();
					_indicatorStartCircle = null;
				}

				if (_indicatorLine != null)
				{
					_indicatorLine.Remove();
					_indicatorLine = null;
				}

				if (_indicatorEndCircle != null)
				{
					_indicatorEndCircle.Remove();
					_indicatorEndCircle = null;
				}

				if (_indicatorLocalFrame != null)
				{
					_indicatorLocalFrame.Remove();
					_indicatorLocalFrame = null;
				}

				if (_indicatorStartCuttingPlane != null)
				{
					_indicatorStartCuttingPlane.Remove();
					_indicatorStartCuttingPlane = null;
				}

				if (_indicatorEndCuttingPlane != null)
				{
					_indicatorEndCuttingPlane.Remove();
					_indicatorEndCuttingPlane = null;
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}
		/// <summary>
		/// Deactivates Selection in the reference plane mode.
		/// </summary>
		internal void DeactivateSelection()
		{
			// Empties the last reference part of its bodies, removes it from the station if
			// present, then disables and clears the preview.
			try
			{
				if (part_1 != null)
				{
					if (stn.GraphicComponents.Contains(part_1.Name))
					{
						if (part_1.Bodies.Count >= 1)
						{
							foreach (Body bd in part_1.Bodies.Cast<Body>().ToList())
							{
								part_1.Bodies.Remove(bd);
							}
						}
						stn.GraphicComponents.Remove(part_1);
					}
				}
				_enableControl = false;
				UpdateIndicator();
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Resets the picker to graphics-component mode after disposal, the same mode the
		/// constructor sets.
		/// </summary>
		void CloseGrid()
		{
			this.Dispose();
			Helper.SetSelectionMode(SelectionModes.GraphicsComponent);
		}

		#region Event Handlers
		private void bCreateGrid_Click(object sender, System.EventArgs e)
		{
			const string buStepName = "Grid";
			// The undo step opens before the checkboxes change, so their visibility changes and
			// the new grid are recorded as one "Grid" step; finally always closes it.
			PaintAddin.UndoStepStart(buStepName, false);
			try
			{
				// Checking all three fires each CheckedChanged handler, making any existing grid
				// groups visible again.
				this.cbAxisX.Checked = true;
				this.cbAxisY.Checked = true;
				this.cbAxisZ.Checked = true;
				OnCreateGridClick();
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
			finally
			{
				PaintAddin.UndoStepEnd();
			}
		}

		/// <summary>
		/// Click is raised by the user, not by code setting Checked, so the enable rule reruns only
		/// after user clicks.
		/// </summary>
		private void cbAxisX_Click(object sender, System.EventArgs e)
		{
			ValidatebCreateGridClick();
		}

		private void cbAxisY_Click(object sender, System.EventArgs e)
		{
			ValidatebCreateGridClick();
		}

		private void cbAxisZ_Click(object sender, System.EventArgs e)
		{
			ValidatebCreateGridClick();
		}

		private void hsbXRotation_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Each rotation handler saves the rounded value as the remembered default,
				// refreshes the preview and tints the planes and arrow with the axis colour: red
				// here, green for Y and blue for Z.
				defaultXRot = System.Math.Round(hsbXRotation.Value, 2);
				x_RotationAngle = Convert.ToInt32(this.hsbXRotation.Value);
				UpdateIndicator();
				Color color = Color.Red;
				ReferencePlaneColor(color);

			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}

		/// <summary>
		/// Saves the state as the default and shows or hides the X grid group; it also runs when
		/// code sets Checked.
		/// </summary>
		private void cbAxisX_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				defaultXAxis = this.cbAxisX.Checked;
				if (this.cbAxisX.Checked)
				{
					ChangeGridVisibility(true, "X_");
				}
				else
				{
					ChangeGridVisibility(false, "X_");
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		private void cbAxisY_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				defaultYAxis = this.cbAxisY.Checked;
				if (this.cbAxisY.Checked)
				{
					ChangeGridVisibility(true, "Y_");
				}
				else
				{
					ChangeGridVisibility(false, "Y_");
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}

		private void cbAxisZ_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				defaultZAxis = this.cbAxisZ.Checked;
				if (this.cbAxisZ.Checked)
				{
					ChangeGridVisibility(true, "Z_");
				}
				else
				{
					ChangeGridVisibility(false, "Z_");
				}
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}

		}

		/// <summary>
		/// Saves the spinner value so the next panel starts from it.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			defaultPitchSize = this.nudPitch.Value;
		}

		private void Grid_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Enter builds the grid directly, without the undo step and without checking the
				// axis boxes as the button does; Escape closes the settings editor.
				if (e.KeyChar == (char)Keys.Enter) // Enter key
				{
					OnCreateGridClick();
				}
				else if (e.KeyChar == (char)Keys.Escape)  // Escape key
				{
					PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
				}
			}
			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		private void hsbYRotation_ValueChanged(object sender, System.EventArgs e)
		{
			defaultYRot = System.Math.Round(hsbYRotation.Value, 2);
			y_RotationAngle = Convert.ToInt32(this.hsbYRotation.Value);
			UpdateIndicator();
			Color color = Color.Green;
			ReferencePlaneColor(color);

		}

		private void hsbZRotation_ValueChanged(object sender, System.EventArgs e)
		{
			defaultZRot = System.Math.Round(hsbZRotation.Value, 2);
			z_RotationAngle = Convert.ToInt32(this.hsbZRotation.Value);
			UpdateIndicator();
			Color color = Color.Blue;
			ReferencePlaneColor(color);
		}

		private void cbRefenceBB_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Resetting the sliders fires their handlers, which reset the remembered rotations
				// and refresh any preview.
				this.hsbXRotation.Value = 0;
				this.hsbYRotation.Value = 0;
				this.hsbZRotation.Value = 0;
				// Opens the "Reference Plane" undo step unless one is already open; a nested call
				// through the unchecking below finds it open and reuses it.
				if (PaintAddin.undoRefBoundingBoxStepName == null)
				{
					PaintAddin.undoRefBoundingBoxStepName = "Reference Plane";
					PaintAddin.UndoStepStart(PaintAddin.undoRefBoundingBoxStepName, false);
				}
				if (this.cbRefenceBB.Checked)
				{
					if (Selection.SelectedObjects.Count > 0)
					{
						part_1 = new Part();
						gcg_1 = new GraphicComponentGroup();

						List<Body> bodies = null;
						List<Part> parts = null;

						// In part mode the bodies of selected faces are copied into a hidden part,
						// each copy keeping its source body's global matrix.
						if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Part)
						{
							bodies = new List<Body>();
							foreach (object obj in Selection.SelectedObjects)
							{
								if (obj is Face)
								{
									bodies.Add((obj as Face).Body);
								}
							}
							//Create a new part and add to the station
							foreach (Body bodySel in bodies)
							{
								Body body = (Body)bodySel.Copy();
								part_1.Bodies.Add(body);
								body.Transform.GlobalMatrix = bodySel.Transform.GlobalMatrix;
							}

							stn.GraphicComponents.Add(part_1);
							part_1.Name = "ReferenceBox";
							part_1.Visible = false;
							_referencePart = part_1;
						}
						// In graphics-component mode selected parts are copied into a hidden
						// group, each copy given only its source's global translation.
						if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.GraphicsComponent)
						{
							parts = new List<Part>();
							foreach (object obj in Selection.SelectedObjects)
							{
								if (obj is Part)
								{
									parts.Add(obj as Part);
								}
							}
							foreach (Part part in parts)
							{
								Part graphicalPart = (Part)part.Copy();
								gcg_1.GraphicComponents.Add(graphicalPart);
								Vector3 translation = new Vector3(part.Transform.GlobalMatrix.Translation.x, part.Transform.GlobalMatrix.Translation.y, part.Transform.GlobalMatrix.Translation.z);
								graphicalPart.Transform.Translation = translation;
							}
							stn.GraphicComponents.Add(gcg_1);
							gcg_1.Name = "ReferenceBox";
							gcg_1.Visible = false;
							_referenceGCG = gcg_1;
						}
						// The preview is enabled only after a reference component exists.
						_enableControl = true;
						UpdateIndicator();
					}
					else
					{
						// With nothing selected the box is unchecked, which re-enters this handler
						// down the other path; that call closes the undo step and clears its name,
						// so the outer call skips its own close.
						this.cbRefenceBB.Checked = false;
					}
				}
				else
				{
					//Delete the parts
					if (part_1 != null && stn.GraphicComponents.Contains(part_1.Name))
					{
						if (part_1.Bodies.Count >= 1)
						{
							foreach (Body bd in part_1.Bodies.Cast<Body>().ToList())
							{
								part_1.Bodies.Remove(bd);
							}
						}
					}
					// Unchecking removes whichever reference component exists and then hides the
					// preview.
					if (_referencePart != null)
					{
						if (stn.GraphicComponents.Contains(_referencePart.Name))
						{
							stn.GraphicComponents.Remove(_referencePart);
						}
					}
					if (_referenceGCG != null)
					{
						if (stn.GraphicComponents.Contains(_referenceGCG.Name))
						{
							stn.GraphicComponents.Remove(_referenceGCG);
						}
					}
					_enableControl = false;
					UpdateIndicator();
				}
				// The step is closed in the same call that opened it, then the undo history is
				// cleared.
				if (PaintAddin.undoRefBoundingBoxStepName != null)
				{
					PaintAddin.UndoStepEnd();
					PaintAddin.undoRefBoundingBoxStepName = null;
				}
				PaintAddin.UndoStepCLear();
			}

			catch (Exception ex)
			{
				PaintAddin.ErrorLog(ex);
			}
		}

		/// <summary>
		/// Keeps the remembered rotation in step with typed text, rounded to two decimals, so
		/// 12.3456 becomes 12.35.
		/// </summary>
		private void hsbXRotation_TextChanged(object sender, System.EventArgs e)
		{
			defaultXRot = System.Math.Round(hsbXRotation.Value, 2);
		}

		private void hsbYRotation_TextChanged(object sender, System.EventArgs e)
		{
			defaultYRot = System.Math.Round(hsbYRotation.Value, 2);
		}

		private void hsbZRotation_TextChanged(object sender, System.EventArgs e)
		{
			defaultZRot = System.Math.Round(hsbZRotation.Value, 2);
		}
		#endregion


	}
}
