/*
 * Shows a small panel where the user types a name and adds a new path procedure under a module
 * tree node of a task. Only the three-argument constructor supplies the task and node that
 * btnOk_Click needs; the other constructors leave both null. Clicking Add or pressing Enter opens
 * an undo step and checks the name. A valid name then becomes a procedure with PathInfo,
 * BeginPresent and EndPresent attributes, which is registered in the task, the procedure table and
 * the tree. The undo step is always closed in a finally block, and Close, Escape or a successful
 * add close the editor through the browser window.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu
{
	public class AddProcedure : SettingEditor
	{
		/// <summary>
		/// Static, so it is shared by all instances. It is set just before UndoStepStart and
		/// cleared in the finally block, so UndoStepEnd runs only when a start was reached.
		/// </summary>
		public static string undoAddProcedureStepName;

		private Guid _procedureGuid;

		private LgTask task;

		private TreeNode _tNode;

		private IContainer components = null;

		private Button btnOk;

		private Button btnCancel;

		private Label lblProcedureName;

		private TextBox textProcedureName;

		private TableLayoutPanel tlpBtn;

		public override string Title
		{
			get
			{
				return ResManager.GetString("TW_TITLE_ADD_PROCEDURE");
			}
		}

		public string ProcedureName
		{
			get
			{
				return this.textProcedureName.Text;
			}
		}

		public TreeNode TNode
		{
			get
			{
				return this._tNode;
			}
			set
			{
				this._tNode = value;
			}
		}

		public AddProcedure()
		{
			this.InitializeComponent();
		}

		public AddProcedure(SettingCtrl settingCtrl) : base(settingCtrl)
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Stores the task and module node that btnOk_Click reads, then focuses and selects the
		/// name box so the user can type at once. btnCancel_Click or Dispose later removes the theme
		/// handler added here.
		/// </summary>
		public AddProcedure(SettingCtrl settingCtrl, TreeNode tNode, LgTask lgTask) : base(settingCtrl)
		{
			this.InitializeComponent();
			this.task = lgTask;
			this.lblProcedureName.Text = ResManager.GetString("L_NEWPROCEDURENAME");
			this.TNode = tNode;
			this.textProcedureName.Focus();
			this.textProcedureName.SelectAll();
			base.BackColor = UIHelper.GetRSBackGroundColor();
			UIEnvironment.VisualStyle.ThemeChanged += new EventHandler(this.VisualStyle_ThemeChanged);
		}

		private void VisualStyle_ThemeChanged(object sender, EventArgs e)
		{
			base.BackColor = UIHelper.GetRSBackGroundColor();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					Station station = Project.ActiveProject as Station;
					// If the active task's parent prints as "R1" and the name is "Proc1", the step
					// name is "R1:AddProcedure :Proc1".
					AddProcedure.undoAddProcedureStepName = station.ActiveTask.Parent.ToString() + ":AddProcedure :" + this.ProcedureName;
					PaintAddin.UndoStepStart(AddProcedure.undoAddProcedureStepName, false);
					Helper.SyncValidActiveTask(this.task);
					this._procedureGuid = Guid.NewGuid();
					string controllerName = this.task.Task.Parent.ToString();
					// For an empty name, only an error is logged, and the finally block still ends
					// the undo step.
					if (this.textProcedureName.Text == "")
					{
						PaintAddin.OutputLog(LogMessageSeverity.Error, controllerName, "Procedure name cannot be empty");
					}
					else
					{
						// The name must be a valid RAPID name within the task's scope. On failure,
						// the text is reselected so the user can retype it.
						if (!this.task.Task.IsValidRapidNameInTaskScope(this.textProcedureName.Text))
						{
							PaintAddin.OutputLog(LogMessageSeverity.Error, controllerName, this.ProcedureName + " " + "is not a valid Procedure");
							this.textProcedureName.Focus();
							this.textProcedureName.SelectAll();
						}
						else
						{
							RsPathProcedure rsPathProcedure = new RsPathProcedure(this.ProcedureName);
							// The key is the module node text and the task parent name joined by
							// ';', for example "Mod1;R1". The first two ';'-separated parts of the
							// value become PathInfo "Mod1@a@b".
							string association = (string)PaintAddin.htProgramAssociations[this._tNode.Text + ";" + this.task.Task.Parent.ToString()];
							if (association != null)
							{
								string[] associationParts = association.Split(new char[]
								{
									';'
								});
								rsPathProcedure.Attributes.Add("PathInfo", this.TNode.Text + "@" + associationParts[0] + "@" + associationParts[1]);
							}
							else
							{
								// With no exact key, the first association whose key's second part
								// names this task supplies the PathInfo values. If none matches,
								// no PathInfo attribute is added.
								foreach (DictionaryEntry dictionaryEntry in PaintAddin.htProgramAssociations)
								{
									string[] keyParts = dictionaryEntry.Key.ToString().Split(new char[]
									{
										';'
									});
									if (keyParts[1] == this.task.Task.Parent.ToString())
									{
										string[] valueParts = dictionaryEntry.Value.ToString().Split(new char[]
										{
											';'
										});
										rsPathProcedure.Attributes.Add("PathInfo", this.TNode.Text + "@" + valueParts[0] + "@" + valueParts[1]);
										break;
									}
								}
							}
							rsPathProcedure.ModuleName = this.TNode.Text;
							this.task.Task.PathProcedures.Add(rsPathProcedure);
							station.ActiveTask.ActivePathProcedure = rsPathProcedure;
							NodeProcedure nodeProcedure = new NodeProcedure();
							nodeProcedure.RsProcedure = rsPathProcedure;
							nodeProcedure.UID = this._procedureGuid.ToString();
							nodeProcedure.Name = this.ProcedureName;
							nodeProcedure.Text = this.ProcedureName;
							nodeProcedure.ImageIndex = 2;
							// The table is keyed by "procedure;module" and maps to the module
							// name.
							PaintAddin.HtProgramProcedure.Add(this.ProcedureName + ";" + this.TNode.Text, this.TNode.Text);
							this.TNode.Nodes.Add(nodeProcedure);
							// Both flags start as "FALSE" for every new procedure.
							rsPathProcedure.Attributes.Add("BeginPresent", "FALSE");
							rsPathProcedure.Attributes.Add("EndPresent", "FALSE");
							Helper.HightlightActiveProcedure();
							PaintAddin.OutputLog(LogMessageSeverity.Information, controllerName, ResManager.GetString("MSG_PROCEDURE_CREATED"));
							PaintAddin.browserWindow.ClosePropertiesSettingEditor();
							PpBrowser ppBrowser = PaintAddin.browserWindow;
							// The Add button's node is reselected only when the browser and its
							// active tab view both exist.
							if (ppBrowser != null && ppBrowser.ActiveTabView != null)
							{
								ppBrowser.ActiveTabView.SelectedNode = this.TNode;
							}
						}
					}
				}
				catch (Exception exc)
				{
					PaintAddin.ErrorLog(exc);
				}
			}
			finally
			{
				// Reached after success, validation failure or a logged exception alike.
				if (AddProcedure.undoAddProcedureStepName != null)
				{
					PaintAddin.UndoStepEnd();
					AddProcedure.undoAddProcedureStepName = null;
				}
			}
		}

		private void textProcedureName_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Any exception from Enter or Escape handling is logged here instead of reaching
				// the key event.
				this.AddProcedure_KeyPress(sender, e);
			}
			catch (Exception exc)
			{
				PaintAddin.ErrorLog(exc);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(this.VisualStyle_ThemeChanged);
			PaintAddin.browserWindow.ClosePropertiesSettingEditor();
		}

		private void AddProcedure_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				this.btnOk_Click(sender, e);
			}
			else
			{
				if (e.KeyChar == '\u001b')
				{
					PaintAddin.browserWindow.ClosePropertiesSettingEditor();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			UIEnvironment.VisualStyle.ThemeChanged -= new EventHandler(this.VisualStyle_ThemeChanged);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.lblProcedureName = new Label();
			this.textProcedureName = new TextBox();
			this.tlpBtn = new TableLayoutPanel();
			this.tlpBtn.SuspendLayout();
			base.SuspendLayout();
			this.btnOk.BackColor = SystemColors.ControlLight;
			this.btnOk.Location = new Point(3, 3);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Add";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.BackColor = SystemColors.ControlLight;
			this.btnCancel.Location = new Point(84, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.lblProcedureName.AutoSize = true;
			this.lblProcedureName.Location = new Point(11, 6);
			this.lblProcedureName.Name = "lblProcedureName";
			this.lblProcedureName.Size = new Size(87, 13);
			this.lblProcedureName.TabIndex = 10;
			this.lblProcedureName.Text = "Procedure Name";
			this.textProcedureName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.textProcedureName.Location = new Point(11, 24);
			this.textProcedureName.MaxLength = 32;
			this.textProcedureName.Multiline = true;
			this.textProcedureName.Name = "textProcedureName";
			this.textProcedureName.Size = new Size(186, 20);
			this.textProcedureName.TabIndex = 0;
			this.textProcedureName.KeyPress += new KeyPressEventHandler(this.textProcedureName_KeyPress);
			this.tlpBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.tlpBtn.ColumnCount = 2;
			this.tlpBtn.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.61728f));
			this.tlpBtn.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.38272f));
			this.tlpBtn.Controls.Add(this.btnCancel, 1, 0);
			this.tlpBtn.Controls.Add(this.btnOk, 0, 0);
			this.tlpBtn.Location = new Point(35, 50);
			this.tlpBtn.Name = "tlpBtn";
			this.tlpBtn.RowCount = 1;
			this.tlpBtn.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tlpBtn.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tlpBtn.Size = new Size(162, 30);
			this.tlpBtn.TabIndex = 9;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.Controls.Add(this.tlpBtn);
			base.Controls.Add(this.textProcedureName);
			base.Controls.Add(this.lblProcedureName);
			base.Name = "AddProcedure";
			base.Size = new Size(207, 86);
			base.KeyPress += new KeyPressEventHandler(this.AddProcedure_KeyPress);
			this.tlpBtn.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
