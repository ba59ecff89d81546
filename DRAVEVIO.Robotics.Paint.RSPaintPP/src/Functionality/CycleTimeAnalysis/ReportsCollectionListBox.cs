/*
 * Shows a sorted, multi-select list of reports on top of a chart that fills the control and serves
 * only as a framed background with a "Reports" title. The constructor builds the controls first,
 * then recolours the chart from the environment theme and sets the control's own background. The
 * list box is reachable through a property, and a static helper re-sorts any list box with a
 * caller-supplied comparer while keeping its selected text.
 */
#region  USING'S

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.Discovery;
using System.Security.Permissions;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using System.Windows.Forms.DataVisualization.Charting;
#endregion


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>
    /// Provides functionality to display the list of available RAG reports in a listbox on dlgCycleTimeAnalysisForm->tabPageRAG.
    /// </summary>
    public class ReportsCollectionListBox : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataVisualization.Charting.Chart _lbView;
        private System.Windows.Forms.ListBox _lbReports;

        #region "Methods Declaration Section"

        /// <summary>
        /// Constructor to initialize class variables - ReportsCollectionListBox
        /// </summary>
        public ReportsCollectionListBox()
        {
            // InitializeComponent has to run first, because InitEdit and the colour assignment
            // below use controls and settings that it creates.
            InitializeComponent();
            InitEdit();
            // Set color
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }


        ///<Summary>
        /// Method to initialize ReportsCollectionListBox
        ///</Summary>
        private void InitEdit()
        {
            _lbView.BackColor = System.Drawing.Color.White;
            // The theme colour replaces the white set on the previous line, so the chart
            // background follows the environment's visual style.
            _lbView.BackColor = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.VisualStyle.GetThemeColor((DRAVEVIO.Robotics.RobotStudio.Environment.ThemeColor)1);
        }


        /// <summary>
        /// Gets or sets the reports list box
        /// </summary>
        public ListBox ReportsListBoxControl
        {
            get
            {
                return _lbReports;
            }
            set
            {
                // Assigning here only swaps the field reference; the list box already added to
                // Controls by InitializeComponent stays on screen.
                _lbReports = value;
            }
        }

        ///<Summary>
        /// Method to sort a listbox with the custom comparer
        ///</Summary>
        /// <param name="listBoxObject">Listbox</param> 
        /// <param name="comparer">comparer for sorting the items</param> 
        public static void SortItems(ListBox listBoxObject, System.Collections.IComparer comparer)
        {
            // The method does nothing unless the list box does not sort itself, has items and has
            // a selection, so with the designer's Sorted = true on the reports list box this
            // method leaves it unchanged.
            if (!listBoxObject.Sorted && listBoxObject.Items != null &&
                listBoxObject.Items.Count > 0 && listBoxObject.SelectedItem != null)
            {
                // Clearing the items below drops the selection, so the selected text is kept here
                // and written back afterwards, which reselects the item with that text.
                string selectedText = listBoxObject.Text;

                ArrayList sortedList = new ArrayList(listBoxObject.Items);
                // ArrayList.Sort is not stable, so items the comparer treats as equal may change
                // their relative order.
                sortedList.Sort(comparer);

                listBoxObject.Items.Clear();
                listBoxObject.Items.AddRange(sortedList.ToArray());

                listBoxObject.Text = selectedText;
            }
        }
        /// <summary>
        /// This Method overrides Dispose method of base class.
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was created; the child controls are disposed by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region "Designer generated code"

        /// <summary>
        /// This Method initializes the UICOMPONENTS.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.Title title3 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this._lbView = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._lbReports = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this._lbView)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbView
            // 
            this._lbView.BackColor = System.Drawing.Color.WhiteSmoke;
            this._lbView.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
            this._lbView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._lbView.BackImageAlignment = System.Windows.Forms.DataVisualization.Charting.ChartImageAlignmentStyle.Center;
            this._lbView.BackSecondaryColor = System.Drawing.Color.WhiteSmoke;
            this._lbView.BorderlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this._lbView.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this._lbView.BorderSkin.BackColor = System.Drawing.Color.Silver;
            this._lbView.BorderSkin.BackSecondaryColor = System.Drawing.Color.Silver;
            this._lbView.BorderSkin.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this._lbView.BorderSkin.BorderWidth = 2;
            this._lbView.BorderSkin.PageColor = System.Drawing.Color.Transparent;
            this._lbView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbView.ImeMode = System.Windows.Forms.ImeMode.Off;
            this._lbView.Location = new System.Drawing.Point(0, 0);
            this._lbView.Name = "_lbView";
            this._lbView.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
            this._lbView.PaletteCustomColors = new System.Drawing.Color[] {
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.CadetBlue};
            this._lbView.Size = new System.Drawing.Size(218, 204);
            this._lbView.SuppressExceptions = true;
            this._lbView.TabIndex = 1;
            // 
            // Title
            // 
            title3.BackSecondaryColor = System.Drawing.Color.Silver;
            title3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title3.Name = "Title";
            title3.Position.Auto = false;
            title3.Position.Height = 4.861111F;
            title3.Position.Width = 91.38806F;
            title3.Position.X = 4.30597F;
            title3.Position.Y = 0.3F;
            title3.Text = "Reports";
            title3.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            this._lbView.Titles.Add(title3);
            // 
            // _lbReports
            // 
            this._lbReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lbReports.BackColor = System.Drawing.Color.White;
            this._lbReports.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbReports.FormattingEnabled = true;
            this._lbReports.Location = new System.Drawing.Point(17, 29);
            this._lbReports.Name = "_lbReports";
            this._lbReports.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._lbReports.Size = new System.Drawing.Size(144, 119);
            this._lbReports.Sorted = true;
            this._lbReports.TabIndex = 2;
            // 
            // ReportsCollectionListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._lbReports);
            this.Controls.Add(this._lbView);
            this.Name = "ReportsCollectionListBox";
            this.Size = new System.Drawing.Size(218, 204);
            ((System.ComponentModel.ISupportInitialize)(this._lbView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
