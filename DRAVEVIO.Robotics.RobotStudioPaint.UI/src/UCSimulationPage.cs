/*
 * Shows the painting simulation settings (baseline time and its override, default job-queue
 * material, option and quantity, first and last program index, queue and conveyor flags, spray fan
 * display) and moves them between its controls and the "RobotStudio" options under keys prefixed
 * "Painting.Simulation". Reset loads the stored values, SetDefault loads the default values, and
 * Apply writes the control values back. Every control is wired in InitializeComponent to a handler
 * that sets Modified, while Reset and Apply clear it. The host reaches the page through its
 * IOptionsPage members, with PageControl returning the page itself.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// User Control for the Simulation Option Page.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class UCSimulationPage : UserControl, IOptionsPage
    {
        /// <summary>
        /// Owns errorProvider1, so Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBoxOverideTime;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox gbShowProgress;
        private System.Windows.Forms.Label lblBaselineTime;
        /// <summary>
        /// Its Maximum of 1,000,000 is set in code after the resources are applied, so that limit
        /// holds whatever the resources contain.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numBaselineTime;
        private System.Windows.Forms.GroupBox gbJobQueue;
        private System.Windows.Forms.Label lblQuantity;
        private System.Windows.Forms.Label lblOption;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.TextBox txtMaterial;
        /// <summary>
        /// The designer sets Minimum to -1 and an initial Value of 1, which Reset then replaces
        /// with the stored quantity.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numQuantity;
        private System.Windows.Forms.NumericUpDown numOption;
        private System.Windows.Forms.GroupBox gbConveyor;
        private System.Windows.Forms.CheckBox chkConveyorReset;
        private System.Windows.Forms.CheckBox chkStopWhenQueueEmpty;
        /// <summary>
        /// Both program index controls accept -1 up to int.MaxValue.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numLastPgmIndex;
        private System.Windows.Forms.NumericUpDown numFirstPgmIndex;
        private System.Windows.Forms.Label lblLastProgram;
        private System.Windows.Forms.Label lblFirstProgram;
        private System.Windows.Forms.CheckBox chkClearBeforeSim;
        private System.Windows.Forms.GroupBox gbSprayFan;
        private System.Windows.Forms.CheckBox chkSprayFan;

        /// <summary>
        /// Create an instance of UCSimulationPage
        /// </summary>
        public UCSimulationPage()
        {
            // The designer must build the controls before InitUI relabels them and Reset loads
            // stored values into them.
            InitializeComponent();
            InitUI();
            // Reset runs last so its assignments, which raise the change handlers, end with
            // Modified cleared.
            Reset();
        }

        /// <summary>
        /// Replaces the designer captions with resource strings; gbShowProgress, lblBaselineTime
        /// and checkBoxOverideTime keep their designer text.
        /// </summary>
        private void InitUI()
        {
            gbJobQueue.Text = ResManager.GetString("TXT_DEFAULT_JOBQUEUE_PARAM");
            gbConveyor.Text = ResManager.GetString("TXT_CONVEYOR");
            lblMaterial.Text = ResManager.GetString("TXT_MATERIAL");
            lblOption.Text = ResManager.GetString("TXT_OPTION");
            lblQuantity.Text = ResManager.GetString("TXT_QUANTITY");
            chkStopWhenQueueEmpty.Text = ResManager.GetString("TXT_STOP_SIM_WHEN_QUEUE_EMPTY");
            chkClearBeforeSim.Text = ResManager.GetString("TXT_CLEAR_BEFORE_SIM");
            lblFirstProgram.Text = ResManager.GetString("TXT_FIRST_PGM");
            lblLastProgram.Text = ResManager.GetString("TXT_LAST_PGM");
            chkConveyorReset.Text = ResManager.GetString("TXT_RESET_CONVEYOR");
            chkSprayFan.Text = ResManager.GetString("TXT_DURING_SIMULATION");
            gbSprayFan.Text = ResManager.GetString("TXT_SPRAY_FAN");
        }

        #region Eventhandler



        /// <summary>
        /// Shared by every check box except chkConveyorReset, which forwards here through its own
        /// handler.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only sets the flag and never compares with the stored value, so toggling a box and
            // back still leaves the page modified.
            Modified = true;
        }

        #endregion

        #region IOptionsPage


        /// <summary>
        /// Flag that is true if any option in the tab is modified.
        /// </summary>
        public bool Modified
        {
            // The setter is public, so the host can set or clear the flag too; no event is raised
            // when it changes.
            get;
            set;
        }

        /// <summary>
        /// Applies all changes to the options.
        /// </summary>
        public void Apply()
        {
            // Numbers are written as invariant-culture strings so a decimal comma in the user's
            // locale never reaches the stored value; the override flag and the check boxes are
            // stored as bools.
            Options.SetValue("RobotStudio", "Painting.Simulation.BaseSimulationTime", numBaselineTime.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Stored as a boxed bool, which Reset and SetDefault unbox with a (bool) cast.
            Options.SetValue("RobotStudio", "Painting.Simulation.OverrideBaseSimulationTime", checkBoxOverideTime.Checked);
            // The text is stored as typed, including an empty string.
            Options.SetValue("RobotStudio", "Painting.Simulation.DefaultMaterial", txtMaterial.Text);
            // Rounding to zero places stores a whole number, e.g. 2.6 becomes "3"; decimal
            // rounding is to even, so 2.5 becomes "2".
            Options.SetValue("RobotStudio", "Painting.Simulation.DefaultOption", System.Math.Round(numOption.Value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            // With numQuantity accepting -1, a quantity of -1 is stored as "-1".
            Options.SetValue("RobotStudio", "Painting.Simulation.DefaultQuantity", System.Math.Round(numQuantity.Value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Options.SetValue("RobotStudio", "Painting.Simulation.ResetConveyor", chkConveyorReset.Checked);
            Options.SetValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty", chkStopWhenQueueEmpty.Checked);
            Options.SetValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim", chkClearBeforeSim.Checked);
            // Each index is written on its own; the page does not compare the first index with the
            // last.
            Options.SetValue("RobotStudio", "Painting.Simulation.FirstProgram", System.Math.Round(numFirstPgmIndex.Value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Options.SetValue("RobotStudio", "Painting.Simulation.LastProgram", System.Math.Round(numLastPgmIndex.Value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Options.SetValue("RobotStudio", "Painting.Simulation.ShowSprayFan", chkSprayFan.Checked);
            // Cleared only after every value is written, so an exception part way leaves the page
            // still marked modified.
            Modified = false;
        }

        /// <summary>
        /// Resets all changes to the original options.
        /// </summary>
        public void Reset()
        {
            //General
            var overrideTime = Options.GetValue("RobotStudio", "Painting.Simulation.OverrideBaseSimulationTime");
            // The casts assume the stored option is a bool or a string; any other type throws
            // InvalidCastException.
            checkBoxOverideTime.Checked = (bool)overrideTime;

            // Unboxing a null stored value to bool throws NullReferenceException rather than
            // giving false.
            var conveyorReset = Options.GetValue("RobotStudio", "Painting.Simulation.ResetConveyor");
            chkConveyorReset.Checked = (bool)conveyorReset;

            var defMaterial = Options.GetValue("RobotStudio", "Painting.Simulation.DefaultMaterial");
            // A null string is accepted by the cast, and the TextBox shows it as empty text.
            txtMaterial.Text = (string)defMaterial;
            // Convert.ToDecimal accepts a stored string or number; a string is parsed with the
            // invariant culture it was written with.
            decimal simTime = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.Simulation.BaseSimulationTime"), System.Globalization.CultureInfo.InvariantCulture);
            // Assigning a value outside the control's Minimum or Maximum throws
            // ArgumentOutOfRangeException, e.g. a negative time since numBaselineTime has Minimum
            // 0.
            numBaselineTime.Value = System.Math.Round(simTime, 0);
            // Unlike the baseline time, no culture is passed here, so a stored string is parsed
            // with the current culture; whole numbers such as "3", which Apply writes, parse the
            // same way either way.
            decimal option = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.Simulation.DefaultOption"));
            // numOption only accepts 0 to 4, so a stored option of 5 throws here.
            numOption.Value = System.Math.Round(option, 0);
            // A stored 2.6 is rounded to 3 before assignment, and anything below the control's
            // Minimum of -1 throws.
            decimal quantity = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.Simulation.DefaultQuantity"));
            numQuantity.Value = System.Math.Round(quantity, 0);

            // The program index controls accept -1 up to int.MaxValue, so only a stored value
            // below -1 throws.
            decimal firstPgm = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.Simulation.FirstProgram"));
            numFirstPgmIndex.Value = System.Math.Round(firstPgm, 0); ;

            decimal lastPgm = Convert.ToDecimal(Options.GetValue("RobotStudio", "Painting.Simulation.LastProgram"));
            numLastPgmIndex.Value = System.Math.Round(lastPgm, 0);

            var stopSimOnQueueEmpty = Options.GetValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty");
            chkStopWhenQueueEmpty.Checked = (bool)stopSimOnQueueEmpty;

            var clearQueueBeforeSim = Options.GetValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim");
            chkClearBeforeSim.Checked = (bool)clearQueueBeforeSim;

            // If any cast or assignment above throws, the later controls keep their old values and
            // Modified is not cleared.
            var showSprayfan = Options.GetValue("RobotStudio", "Painting.Simulation.ShowSprayFan");
            chkSprayFan.Checked = (bool)showSprayfan;

            // Every assignment above fires a change handler that sets Modified, so it is reset at
            // the end.
            Modified = false;
        }

        /// <summary>
        /// Set the page controls to the default options.
        /// </summary>
        public void SetDefault()
        {
            //General
            var overrideTime = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.OverrideBaseSimulationTime");
            // Unlike Reset, Modified is left as the handlers set it, so restored defaults count as
            // a change for Apply.
            checkBoxOverideTime.Checked = (bool)overrideTime;

            // Reads the defaults with the same casts, rounding and range limits as Reset, so the
            // same stored types are required.
            var conveyorReset = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ResetConveyor");
            chkConveyorReset.Checked = (bool)conveyorReset;

            // No culture is passed here, unlike the baseline time in Reset, so a default stored as
            // a string is parsed with the current culture.
            decimal simTime = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.Simulation.BaseSimulationTime"));
            numBaselineTime.Value = System.Math.Round(simTime, 0);
            decimal option = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultOption"));
            numOption.Value = System.Math.Round(option, 0);
            decimal quantity = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultQuantity"));
            numQuantity.Value = System.Math.Round(quantity, 0);
            decimal firstPgm = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.Simulation.FirstProgram"));
            numFirstPgmIndex.Value = System.Math.Round(firstPgm, 0); ;
            decimal lastPgm = Convert.ToDecimal(Options.GetDefaultValue("RobotStudio", "Painting.Simulation.LastProgram"));
            numLastPgmIndex.Value = System.Math.Round(lastPgm, 0);
            var defMaterial = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.DefaultMaterial");
            txtMaterial.Text = (string)defMaterial;

            var stopSimOnQueueEmpty = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty");
            chkStopWhenQueueEmpty.Checked = (bool)stopSimOnQueueEmpty;

            var clearQueueBeforeSim = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim");
            chkClearBeforeSim.Checked = (bool)clearQueueBeforeSim;

            var showSprayfan = Options.GetDefaultValue("RobotStudio", "Painting.Simulation.ShowSprayFan");
            // The change events fire only when a value actually changes, so if every default
            // already matches the controls, Modified keeps whatever value it had before.
            chkSprayFan.Checked = (bool)showSprayfan;
        }

        /// <summary>
        /// Check whether the page has errors.
        /// </summary>
        /// <returns>True if there are errors.</returns>
        public bool HasErrors()
        {
            // No field is validated; range limits come only from the NumericUpDown bounds.
            return false;
        }

        /// <summary>
        /// Gets the id of the page.
        /// </summary>
        public string Id
        {
            // Also the options key prefix used in every Get and Set call on this page.
            get { return "Painting.Simulation"; }
        }

        /// <summary>
        /// Gets the page caption.
        /// </summary>
        public string Caption
        {
            // Caption and Description read the same resource key, so both show the same text.
            get { return ResManager.GetString("MSG_SIMULATION_TEXT"); }
        }

        /// <summary>
        /// Gets the page description.
        /// </summary>
        public string Description
        {
            get { return ResManager.GetString("MSG_SIMULATION_TEXT"); }
        }

        /// <summary>
        /// Gets the option page group caption.
        /// </summary>
        public string GroupCaption
        {
            // A fixed literal, not read from resources like Caption.
            get { return "Painting"; }
        }

        /// <summary>
        /// Gets the user interface.
        /// </summary>
        public Control PageControl
        {
            // The page itself is the control the options host shows.
            get { return this; }
        }

        #endregion

        /// <summary>
        /// Kept as its own handler but does the same as checkBox_CheckedChanged.
        /// </summary>
        private void chkConveyorReset_CheckedChanged(object sender, EventArgs e)
        {
            // Passes sender and e through unchanged, so the outcome is the same Modified = true.
            checkBox_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Also wired to numBaselineTime, numQuantity and both program index controls.
        /// </summary>
        private void numOption_ValueChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Fires for each keystroke and for the assignments in Reset and SetDefault, so any text
        /// change marks the page modified.
        /// </summary>
        private void txtMaterial_TextChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Disposing components releases errorProvider1; the child controls are disposed by the
        /// base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The event wiring in here is what makes Modified follow user edits; a control added
        /// without one of these handlers would not mark the page modified. BeginInit and EndInit
        /// around the numeric controls let Value, Minimum and Maximum be set in any order without
        /// being clamped part way.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSimulationPage));
            this.checkBoxOverideTime = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbShowProgress = new System.Windows.Forms.GroupBox();
            this.numBaselineTime = new System.Windows.Forms.NumericUpDown();
            this.lblBaselineTime = new System.Windows.Forms.Label();
            this.gbJobQueue = new System.Windows.Forms.GroupBox();
            this.numLastPgmIndex = new System.Windows.Forms.NumericUpDown();
            this.numFirstPgmIndex = new System.Windows.Forms.NumericUpDown();
            this.lblLastProgram = new System.Windows.Forms.Label();
            this.lblFirstProgram = new System.Windows.Forms.Label();
            this.chkClearBeforeSim = new System.Windows.Forms.CheckBox();
            this.chkStopWhenQueueEmpty = new System.Windows.Forms.CheckBox();
            this.numQuantity = new System.Windows.Forms.NumericUpDown();
            this.numOption = new System.Windows.Forms.NumericUpDown();
            this.txtMaterial = new System.Windows.Forms.TextBox();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.lblOption = new System.Windows.Forms.Label();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.gbConveyor = new System.Windows.Forms.GroupBox();
            this.chkConveyorReset = new System.Windows.Forms.CheckBox();
            this.gbSprayFan = new System.Windows.Forms.GroupBox();
            this.chkSprayFan = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.gbShowProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBaselineTime)).BeginInit();
            this.gbJobQueue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLastPgmIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFirstPgmIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOption)).BeginInit();
            this.gbConveyor.SuspendLayout();
            this.gbSprayFan.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxOverideTime
            // 
            resources.ApplyResources(this.checkBoxOverideTime, "checkBoxOverideTime");
            this.checkBoxOverideTime.Name = "checkBoxOverideTime";
            this.checkBoxOverideTime.UseVisualStyleBackColor = true;
            this.checkBoxOverideTime.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // gbShowProgress
            // 
            resources.ApplyResources(this.gbShowProgress, "gbShowProgress");
            this.gbShowProgress.Controls.Add(this.numBaselineTime);
            this.gbShowProgress.Controls.Add(this.lblBaselineTime);
            this.gbShowProgress.Controls.Add(this.checkBoxOverideTime);
            this.gbShowProgress.Name = "gbShowProgress";
            this.gbShowProgress.TabStop = false;
            // 
            // numBaselineTime
            // 
            resources.ApplyResources(this.numBaselineTime, "numBaselineTime");
            this.numBaselineTime.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numBaselineTime.Name = "numBaselineTime";
            this.numBaselineTime.ValueChanged += new System.EventHandler(this.numOption_ValueChanged);
            // 
            // lblBaselineTime
            // 
            resources.ApplyResources(this.lblBaselineTime, "lblBaselineTime");
            this.lblBaselineTime.Name = "lblBaselineTime";
            // 
            // gbJobQueue
            // 
            resources.ApplyResources(this.gbJobQueue, "gbJobQueue");
            this.gbJobQueue.Controls.Add(this.numLastPgmIndex);
            this.gbJobQueue.Controls.Add(this.numFirstPgmIndex);
            this.gbJobQueue.Controls.Add(this.lblLastProgram);
            this.gbJobQueue.Controls.Add(this.lblFirstProgram);
            this.gbJobQueue.Controls.Add(this.chkClearBeforeSim);
            this.gbJobQueue.Controls.Add(this.chkStopWhenQueueEmpty);
            this.gbJobQueue.Controls.Add(this.numQuantity);
            this.gbJobQueue.Controls.Add(this.numOption);
            this.gbJobQueue.Controls.Add(this.txtMaterial);
            this.gbJobQueue.Controls.Add(this.lblQuantity);
            this.gbJobQueue.Controls.Add(this.lblOption);
            this.gbJobQueue.Controls.Add(this.lblMaterial);
            this.gbJobQueue.Name = "gbJobQueue";
            this.gbJobQueue.TabStop = false;
            // 
            // numLastPgmIndex
            // 
            resources.ApplyResources(this.numLastPgmIndex, "numLastPgmIndex");
            this.numLastPgmIndex.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.numLastPgmIndex.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numLastPgmIndex.Name = "numLastPgmIndex";
            this.numLastPgmIndex.ValueChanged += new System.EventHandler(this.numOption_ValueChanged);
            // 
            // numFirstPgmIndex
            // 
            resources.ApplyResources(this.numFirstPgmIndex, "numFirstPgmIndex");
            this.numFirstPgmIndex.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.numFirstPgmIndex.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numFirstPgmIndex.Name = "numFirstPgmIndex";
            this.numFirstPgmIndex.ValueChanged += new System.EventHandler(this.numOption_ValueChanged);
            // 
            // lblLastProgram
            // 
            resources.ApplyResources(this.lblLastProgram, "lblLastProgram");
            this.lblLastProgram.Name = "lblLastProgram";
            // 
            // lblFirstProgram
            // 
            resources.ApplyResources(this.lblFirstProgram, "lblFirstProgram");
            this.lblFirstProgram.Name = "lblFirstProgram";
            // 
            // chkClearBeforeSim
            // 
            resources.ApplyResources(this.chkClearBeforeSim, "chkClearBeforeSim");
            this.chkClearBeforeSim.Name = "chkClearBeforeSim";
            this.chkClearBeforeSim.UseVisualStyleBackColor = true;
            this.chkClearBeforeSim.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // chkStopWhenQueueEmpty
            // 
            resources.ApplyResources(this.chkStopWhenQueueEmpty, "chkStopWhenQueueEmpty");
            this.chkStopWhenQueueEmpty.Name = "chkStopWhenQueueEmpty";
            this.chkStopWhenQueueEmpty.UseVisualStyleBackColor = true;
            this.chkStopWhenQueueEmpty.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // numQuantity
            // 
            resources.ApplyResources(this.numQuantity, "numQuantity");
            this.numQuantity.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numQuantity.Name = "numQuantity";
            this.numQuantity.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numQuantity.ValueChanged += new System.EventHandler(this.numOption_ValueChanged);
            // 
            // numOption
            // 
            resources.ApplyResources(this.numOption, "numOption");
            this.numOption.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numOption.Name = "numOption";
            this.numOption.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOption.ValueChanged += new System.EventHandler(this.numOption_ValueChanged);
            // 
            // txtMaterial
            // 
            resources.ApplyResources(this.txtMaterial, "txtMaterial");
            this.txtMaterial.Name = "txtMaterial";
            this.txtMaterial.TextChanged += new System.EventHandler(this.txtMaterial_TextChanged);
            // 
            // lblQuantity
            // 
            resources.ApplyResources(this.lblQuantity, "lblQuantity");
            this.lblQuantity.Name = "lblQuantity";
            // 
            // lblOption
            // 
            resources.ApplyResources(this.lblOption, "lblOption");
            this.lblOption.Name = "lblOption";
            // 
            // lblMaterial
            // 
            resources.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            // 
            // gbConveyor
            // 
            resources.ApplyResources(this.gbConveyor, "gbConveyor");
            this.gbConveyor.Controls.Add(this.chkConveyorReset);
            this.gbConveyor.Name = "gbConveyor";
            this.gbConveyor.TabStop = false;
            // 
            // chkConveyorReset
            // 
            resources.ApplyResources(this.chkConveyorReset, "chkConveyorReset");
            this.chkConveyorReset.Name = "chkConveyorReset";
            this.chkConveyorReset.UseVisualStyleBackColor = true;
            this.chkConveyorReset.CheckedChanged += new System.EventHandler(this.chkConveyorReset_CheckedChanged);
            // 
            // gbSprayFan
            // 
            resources.ApplyResources(this.gbSprayFan, "gbSprayFan");
            this.gbSprayFan.Controls.Add(this.chkSprayFan);
            this.gbSprayFan.Name = "gbSprayFan";
            this.gbSprayFan.TabStop = false;
            // 
            // chkSprayFan
            // 
            resources.ApplyResources(this.chkSprayFan, "chkSprayFan");
            this.chkSprayFan.Name = "chkSprayFan";
            this.chkSprayFan.UseVisualStyleBackColor = true;
            this.chkSprayFan.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // UCSimulationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSprayFan);
            this.Controls.Add(this.gbConveyor);
            this.Controls.Add(this.gbJobQueue);
            this.Controls.Add(this.gbShowProgress);
            this.Name = "UCSimulationPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.gbShowProgress.ResumeLayout(false);
            this.gbShowProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBaselineTime)).EndInit();
            this.gbJobQueue.ResumeLayout(false);
            this.gbJobQueue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLastPgmIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFirstPgmIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOption)).EndInit();
            this.gbConveyor.ResumeLayout(false);
            this.gbConveyor.PerformLayout();
            this.gbSprayFan.ResumeLayout(false);
            this.gbSprayFan.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
