using System;
using System.Windows;
using System.Windows.Forms.Integration;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    ///   Hosts the spray fan details control.
    /// </summary>
    public class UcSprayFanHost : UCBase
    {
        /// <summary>
        ///   The file editor
        /// </summary>
        private readonly UCSprayFanDetails fileEditor;

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ElementHost elementHost1;

        /// <summary>
        /// Initializes a new instance of the <see cref="UcSprayFanHost"/> class.
        /// </summary>
        /// <param name="childControl">The child control.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="preferredSize">Size of the preferred.</param>
        public UcSprayFanHost(UCSprayFanDetails childControl, string caption, Size preferredSize)
        {
            InitializeComponent();
            fileEditor = childControl;
            elementHost1.Child = childControl;
            Size = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
            BackColor = UIHelper.GetBackGroundColor();
            ControlHeaderText = caption;
            SelectedSprayFan = childControl.SelectedSprayFanName;
            // UcDataChanged follows the save button's enabled state, so the host knows of unsaved
            // edits.
            childControl.btnSave.IsEnabledChanged += BtnApply_IsEnabledChanged;
            UIManager.Instance.RightTW.VisibleChanged += RightTW_VisibleChanged;
        }

        /// <summary>
        /// Handles the IsEnabledChanged event of the BtnApply control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void BtnApply_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((Boolean)e.NewValue)
            {
                UcDataChanged = true;
            }
            else
            {
                UcDataChanged = false;
            }
        }


        /// <summary>
        /// Handles the VisibleChanged event of the right tool window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RightTW_VisibleChanged(object sender, EventArgs e)
        {
            if (!UIManager.Instance.RightTW.Visible)
            {
                // When the right tool window is hidden, the editor's close logic runs. If the user
                // cancels, the window is shown again.
                if (fileEditor.OnClosing())
                {
                    UIManager.Instance.RightTW.Visible = true;
                }
                else
                {
                    // After a completed close, the handler unsubscribes so later visibility
                    // changes of the window no longer reach this editor.
                    UIManager.Instance.RightTW.VisibleChanged -= RightTW_VisibleChanged;
                }
            }
        }

        /// <summary>
        /// Deactivate Control.
        /// </summary>
        public override void DeactivateControl()
        {
            try
            {
                // The closing prompt only runs when there are unsaved edits. Exceptions here are
                // swallowed so deactivation always completes.
                if (UcDataChanged)
                {
                    fileEditor.OnClosing();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies this instance.
        /// </summary>
        public override void Apply()
        {
            fileEditor.Apply();
        }

        /// <summary>
        /// Gets or sets the selected spray fan.
        /// </summary>
        /// <value>The selected spray fan.</value>
        public string SelectedSprayFan { get; set; }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && UIManager.Instance.RightTW != null)
                UIManager.Instance.RightTW.VisibleChanged -= RightTW_VisibleChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(780, 539);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // UcSprayFanHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UcSprayFanHost";
            this.Size = new System.Drawing.Size(780, 539);
            this.ResumeLayout(false);
        }
    }
}
