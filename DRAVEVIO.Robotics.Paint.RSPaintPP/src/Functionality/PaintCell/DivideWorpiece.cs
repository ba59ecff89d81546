/*
 * Panel for splitting a workpiece, with a slider for the detail level in percent and a check box
 * for keeping the original. The change handlers copy each choice into static fields, so the
 * choices outlive the panel and a newly built panel starts from the last slider value. Callers
 * read the current choice through IsBreakSelected and GetFilteringPercentage.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    public class DivideWorpiece : UserControl
    {
        /// <summary>
        /// Static, so every instance shares it for the life of the process;
        /// _breakWorkpiece_CheckedChanged updates it.
        /// </summary>
        private static bool _defaultBreakcheckStatus = true;
        /// <summary>
        /// Seeds the constructor's FilterSizePercentage assignment, so it must stay inside the
        /// slider's 5 to 25 inner limits; otherwise building a panel throws.
        /// </summary>
        private static double _defaultFilterSize = 10;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbDivideWorkpiece;
        private System.Windows.Forms.CheckBox _breakWorkpiece;
        private DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx _hSrollBarFilterPer;
        private System.Windows.Forms.Label lblScrollBarTitle;

        /// <summary>
        /// A new panel does not read this back: InitializeComponent always starts the break box
        /// checked, so the remembered value only reports the last panel's state.
        /// </summary>
        public static bool DefaultBreakWorkpieceCheckStatus
        {
            get { return _defaultBreakcheckStatus; }
            private set { _defaultBreakcheckStatus = value; }
        }

        /// <summary>
        /// Defaults to false. InitializeComponent copies it into the keep-original box and
        /// cbKeepOrgWorkPiece_CheckedChanged writes it back, so the choice carries over to later
        /// panels.
        /// </summary>
        public static bool DefaultKeepOriginal { get; set; }

        public static double DefaultFilterSize
        {
            get { return _defaultFilterSize; }
            private set { _defaultFilterSize = value; }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the box already exists when
        /// InitializeComponent configures it and adds it to the group box last.
        /// </summary>
        public System.Windows.Forms.CheckBox cbKeepOrgWorkPiece = new CheckBox();

        public DivideWorpiece()
        {
            InitializeComponent();
            // Restores the last remembered size; it must follow InitializeComponent, which creates
            // the slider and sets its limits.
            FilterSizePercentage = DefaultFilterSize; //Default Value
        }

        private double FilterSizePercentage { get { return _hSrollBarFilterPer.Value; } 
            set {
                // Accepts only values inside the slider's inner limits, inclusive, which
                // InitializeComponent sets to 5 and 25: 10 is stored, 30 throws.
                if (value >= _hSrollBarFilterPer.InnerMinLimit && value <= _hSrollBarFilterPer.InnerMaxLimit)
                    _hSrollBarFilterPer.Value = value;
                else
                    throw new Exception("Value does not falls in expected range");
            } }

        /// <summary>
        /// Setting a different value raises CheckedChanged, so _breakWorkpiece_CheckedChanged
        /// updates the remembered state and the enabled controls.
        /// </summary>
        internal bool BreakWorkpiece { get { return _breakWorkpiece.Checked; } set { _breakWorkpiece.Checked = value; } }

        /// <summary>
        /// Only the break box itself changes here; the slider, the title and the keep-original box
        /// follow its Checked state, not its Enabled state.
        /// </summary>
        internal bool EnableBreakWorkpiece { get { return _breakWorkpiece.Enabled; } set { _breakWorkpiece.Enabled = value; } }

        internal bool IsBreakSelected()
        {
            return this.BreakWorkpiece;
        }

        internal decimal GetFilteringPercentage()
        {
            // Converts the slider's double Value to decimal, so a value of 10 returns 10m.
            return Convert.ToDecimal(_hSrollBarFilterPer.Value);
        }

        /// <summary>
        /// Enables the slider, its title and the keep-original box only while the break box is
        /// checked, and remembers that state for later panels.
        /// </summary>
        private void _breakWorkpiece_CheckedChanged(object sender, EventArgs e)
        {
            _defaultBreakcheckStatus = this.BreakWorkpiece;
            _hSrollBarFilterPer.Enabled = this.BreakWorkpiece;
            lblScrollBarTitle.Enabled = this.BreakWorkpiece;
            // Uses the field just copied from BreakWorkpiece, so the keep-original box is enabled
            // exactly when the break box is checked.
            cbKeepOrgWorkPiece.Enabled = _defaultBreakcheckStatus;
        }

        /// <summary>
        /// Both ValueChanged and TextChanged run this, so a change reported by either event updates
        /// the remembered size.
        /// </summary>
        private void _hSrollBarFilterPer_ValueChanged(object sender, EventArgs e)
        {
            // Reads through the getter, which has no range check, so the remembered size is
            // whatever the slider holds at that moment.
            _defaultFilterSize = FilterSizePercentage;
        }

        private void cbKeepOrgWorkPiece_CheckedChanged(object sender, EventArgs e)
        {
            DefaultKeepOriginal= cbKeepOrgWorkPiece.Checked;
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Releases the child controls; the static defaults are left as they are, so the next
            // panel starts from them.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The handlers are attached after the initial Checked and Value are set, so those first
        /// assignments do not run them.
        /// </summary>
        private void InitializeComponent()
        {

            this.gbDivideWorkpiece = new System.Windows.Forms.GroupBox();
            this.lblScrollBarTitle = new System.Windows.Forms.Label();
            this._breakWorkpiece = new System.Windows.Forms.CheckBox();
            this._hSrollBarFilterPer = new DRAVEVIO.Robotics.RobotStudioPaint.Common.SliderEx();
            this.gbDivideWorkpiece.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDivideWorkpiece
            // 
            this.gbDivideWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDivideWorkpiece.Controls.Add(this.lblScrollBarTitle);
            this.gbDivideWorkpiece.Controls.Add(this._hSrollBarFilterPer);
            this.gbDivideWorkpiece.Controls.Add(this._breakWorkpiece);
            this.gbDivideWorkpiece.Location = new System.Drawing.Point(2, -4);
            this.gbDivideWorkpiece.MinimumSize = new System.Drawing.Size(114, 104);
            this.gbDivideWorkpiece.Name = "gbDivideWorkpiece";
            this.gbDivideWorkpiece.Size = new System.Drawing.Size(210, 104);
            this.gbDivideWorkpiece.TabIndex = 7;
            this.gbDivideWorkpiece.TabStop = false;
            // 
            // lblScrollBarTitle
            // 
            this.lblScrollBarTitle.AutoSize = true;
            this.lblScrollBarTitle.Location = new System.Drawing.Point(10, 16);
            this.lblScrollBarTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblScrollBarTitle.Name = "lblScrollBarTitle";
            this.lblScrollBarTitle.Size = new System.Drawing.Size(138, 13);
            this.lblScrollBarTitle.TabIndex = 5;
            this.lblScrollBarTitle.Text = "Detail Level (%)";
            //
            // cbKeepOrgWorkPiece
            //

            this.cbKeepOrgWorkPiece.Checked = DefaultKeepOriginal;
            this.cbKeepOrgWorkPiece.Text = "Keep Original";
            this.cbKeepOrgWorkPiece.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbKeepOrgWorkPiece.Location = new System.Drawing.Point(10, 66);
            this.cbKeepOrgWorkPiece.Size = new System.Drawing.Size(150, 18);
            this.cbKeepOrgWorkPiece.CheckedChanged += new System.EventHandler(this.cbKeepOrgWorkPiece_CheckedChanged);
            
            // 
            // _breakWorkpiece
            // 
            this._breakWorkpiece.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this._breakWorkpiece.AutoSize = true;
            this._breakWorkpiece.Checked = true;
            this._breakWorkpiece.CheckState = System.Windows.Forms.CheckState.Checked;
            this._breakWorkpiece.Location = new System.Drawing.Point(10, 16);
            this._breakWorkpiece.Name = "_breakWorkpiece";
            this._breakWorkpiece.Visible = false;
            this._breakWorkpiece.Size = new System.Drawing.Size(111, 17);
            this._breakWorkpiece.TabIndex = 4;
            this._breakWorkpiece.Text = "";
            this._breakWorkpiece.UseVisualStyleBackColor = true;
            this._breakWorkpiece.CheckedChanged += new System.EventHandler(this._breakWorkpiece_CheckedChanged);
            // 
            // _hSrollBarFilterPer
            // 
            this._hSrollBarFilterPer.AllowEdit = true;
            this._hSrollBarFilterPer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._hSrollBarFilterPer.BackColor = System.Drawing.Color.Transparent;
            this._hSrollBarFilterPer.FineTune = false;
            this._hSrollBarFilterPer.FineTuneDelta = 1D;
            this._hSrollBarFilterPer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this._hSrollBarFilterPer.InnerMaxLimit = 25D;
            this._hSrollBarFilterPer.InnerMinLimit = 5D;
            this._hSrollBarFilterPer.IsExtAxis = false;
            this._hSrollBarFilterPer.LargeDelta = 10D;
            this._hSrollBarFilterPer.Location = new System.Drawing.Point(10, 37);
            this._hSrollBarFilterPer.MinimumSize = new System.Drawing.Size(92, 18);
            this._hSrollBarFilterPer.Name = "_hSrollBarFilterPer";
            this._hSrollBarFilterPer.OuterMaxLimit = 25D;
            this._hSrollBarFilterPer.OuterMinLimit = 5D;
            this._hSrollBarFilterPer.RubberBandMode = false;
            this._hSrollBarFilterPer.ShowButtons = false;
            this._hSrollBarFilterPer.ShowLimits = true;
            this._hSrollBarFilterPer.ShowSliderValue = true;
            this._hSrollBarFilterPer.Size = new System.Drawing.Size(194, 18);
            this._hSrollBarFilterPer.SmallDelta = 1D;
            this._hSrollBarFilterPer.TabIndex = 4;
            this._hSrollBarFilterPer.Value = 10D;
            this._hSrollBarFilterPer.ValueChanged += new System.EventHandler(this._hSrollBarFilterPer_ValueChanged);
            this._hSrollBarFilterPer.TextChanged += new System.EventHandler(this._hSrollBarFilterPer_ValueChanged);
            // 
            // DivideWorpiece
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.gbDivideWorkpiece.Controls.Add(this.cbKeepOrgWorkPiece);
            this.Controls.Add(this.gbDivideWorkpiece);
            this.Name = "DivideWorpiece";
            this.Size = new System.Drawing.Size(212, 103);
            this.gbDivideWorkpiece.ResumeLayout(false);
            this.gbDivideWorkpiece.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
