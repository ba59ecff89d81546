/*
 * A Windows Forms panel shown after login that displays the current and last user names through
 * localized format strings, plus a Continue button. Continue clears the model's unsaved-changes
 * flag, removes the login status, updates the application menu and raises the login-changed event,
 * in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;


namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class UCLoginSuccess : UserControl
    {
        #region Region Controls
        private System.ComponentModel.IContainer components = null;
        private Label lblLoggedOnUser;
        private Label lblLastLoggedOnUser;
        private Button btnContinue;
        private Label lblStatus;
        private Label label1;

        #endregion
        #region Constructing

        public UCLoginSuccess()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A null user name is replaced by "Unknown" before it is formatted, so the labels never
        /// show an empty slot. The status message uses the last user's name.
        /// </summary>
        public UCLoginSuccess(string currentUser, string lastUser)
        {

            InitializeComponent();


            //Logged In
            if (currentUser == null)
            {

                currentUser = "Unknown";
            }
            lblLoggedOnUser.Text = string.Format(ResManager.GetString("LOGINSTATUS_CURRENTUSER"), currentUser);


            //Last Logged In
            if (lastUser == null)
            {
                lastUser = "Unknown";

            }
            lblLastLoggedOnUser.Text = string.Format(ResManager.GetString("LOGINSTATUS_LASTUSER"), lastUser);

            lblStatus.Text = string.Format(ResManager.GetString("LOGINSTATUS_MESSAGE1"), lastUser);
            label1.Text = ResManager.GetString("LOGINSTATUS_MESSAGE2");

        }

        #endregion
        #region Dispose

        /// <summary>
        /// Disposes the designer components container only when disposing is true, then passes the
        /// call on to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Continue Button

        private void button1_Click(object sender, EventArgs e)
        {

            // The unsaved flag is cleared before the login-changed event fires, so listeners see
            // the model with no unsaved changes.
            UASManager.Instance.Model.unSavedChanges = false;
            UASManager.Instance.Model.RemoveLoginStatus();
            UASManager.Instance.Model.UpdateApplicationMenu("BackstageTabRecent");
            UASManager.Instance.Model.FireUserLoginChangedEvent();
        }

        #endregion

        #region Initialize Form
        private void InitializeComponent()
        {
            this.lblLoggedOnUser = new System.Windows.Forms.Label();
            this.lblLastLoggedOnUser = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblLoggedOnUser
            // 
            this.lblLoggedOnUser.AutoSize = true;
            this.lblLoggedOnUser.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoggedOnUser.Location = new System.Drawing.Point(19, 21);
            this.lblLoggedOnUser.Name = "lblLoggedOnUser";
            this.lblLoggedOnUser.Size = new System.Drawing.Size(209, 25);
            this.lblLoggedOnUser.TabIndex = 0;
            this.lblLoggedOnUser.Text = "Currently logged in by :";
            // 
            // lblLastLoggedOnUser
            // 
            this.lblLastLoggedOnUser.AutoSize = true;
            this.lblLastLoggedOnUser.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastLoggedOnUser.Location = new System.Drawing.Point(19, 48);
            this.lblLastLoggedOnUser.Name = "lblLastLoggedOnUser";
            this.lblLastLoggedOnUser.Size = new System.Drawing.Size(164, 25);
            this.lblLastLoggedOnUser.TabIndex = 1;
            this.lblLastLoggedOnUser.Text = "Last logged in by :";
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(24, 193);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(87, 34);
            this.btnContinue.TabIndex = 6;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(19, 87);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(63, 25);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 25);
            this.label1.TabIndex = 8;
            this.label1.Text = "label1";
            // 
            // UCLoginSuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.lblLastLoggedOnUser);
            this.Controls.Add(this.lblLoggedOnUser);
            this.Name = "UCLoginSuccess";
            this.Size = new System.Drawing.Size(569, 294);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
