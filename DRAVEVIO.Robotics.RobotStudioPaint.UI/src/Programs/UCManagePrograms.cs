/*
 * Code-behind for the program management view: it forwards grid and selection events to
 * VmManagePrograms and drives in-place renaming of modules. A rename spans two handlers:
 * BeginningEdit stores the module's current name in nameBeforeEdit, and CellEditEnding compares it
 * with the edited text, asks the view model to rename and rolls the cell back if an error message
 * comes back. Button, column and group texts come from localized resources.
 */
using System;
using System.Text;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.Windows;
using System.Windows.Controls;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    /// <summary>
    /// Interaction logic for UCManagePrograms.xaml
    /// </summary>
    public partial class UCManagePrograms : UserControl
    {
        /// <summary>
        /// Name of the module when editing started; cleared after each text-box edit ends, and left
        /// as it was if the edited row is not a ModuleInfo.
        /// </summary>
        private string nameBeforeEdit;
        private VmManagePrograms vmManagePrograms;
        public UCManagePrograms(VmManagePrograms vmManagePrograms)
        {
            InitializeComponent();
            this.vmManagePrograms = vmManagePrograms;
            SetControlsText();
            Background = UIHelper.GetRSBackGroundColor();
            DataContext = vmManagePrograms;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Moves the current cell to the first column of the current row, so the edit that
            // follows opens that column's cell.
            dgModules.CurrentCell = new DataGridCellInfo(dgModules.CurrentItem, dgModules.Columns[0]);
            dgModules.BeginEdit();
        }

        private void dgModules_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // CancelEdit below raises CellEditEnding again. The handler is detached for the whole
            // body and reattached at the end, so it does not run inside itself.
            dgModules.CellEditEnding -= dgModules_CellEditEnding;
            var tb = e.EditingElement as System.Windows.Controls.TextBox;
            if (tb != null)
            {
                var nameAfterEdit = tb.Text;
                // An unchanged name never reaches the view model.
                if (nameBeforeEdit != nameAfterEdit)
                {
                    // RenameModule returns an error text, and an empty or null result counts as
                    // success. Example: renaming A to B with a non-empty result logs the text,
                    // restores A in the cell and keeps the edit from committing.
                    var renameModules = vmManagePrograms.RenameModule(nameBeforeEdit, nameAfterEdit);
                    if (!string.IsNullOrEmpty(renameModules))
                    {
                        Helper.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, renameModules);
                        dgModules.CancelEdit(DataGridEditingUnit.Cell);
                        e.Cancel = true;
                    }
                }
                // Cleared whether or not the rename succeeded, so a later edit cannot reuse a
                // stale name.
                nameBeforeEdit = string.Empty;
            }
            dgModules.CellEditEnding += dgModules_CellEditEnding;
        }

        private void SetControlsText()
        {
            this.grpPrograms.Header = ResManager.GetString("TXT_PROGRAMS_GROUP");
            this.btnNew.Content = ResManager.GetString("TXT_NEW_PROGRAM");
            this.btnRemove.Content = ResManager.GetString("TXT_REMOVE_PROGRAM");
            this.tabProgramDetails.Header = ResManager.GetString("TXT_PROGRAM_DETAILS");
            this.tabAdvanced.Header = ResManager.GetString("TXT_ADVANCED");
            this.txtProgramName.Text = ResManager.GetString("TXT_PROGRAM_NAME");
            this.txtProgramNumber.Text = ResManager.GetString("TXT_PROGRAM_NUMBER");
            this.grpModules.Header = ResManager.GetString("TXT_MODULES");
            this.cModuleName.Header = ResManager.GetString("TXT_NAME");
            this.btnAddModules.Content = ResManager.GetString("TXT_ADD_MODULE");
            this.btnNewModule.Content = ResManager.GetString("TXT_NEW_PROGRAM");
            this.grpWorkObjects.Header = ResManager.GetString("TXT_WORK_OBJETS");
            this.cWobjName.Header = ResManager.GetString("TXT_NAME");
            this.cWObjModule.Header = ResManager.GetString("TXT_MODULE_NAME");
            this.cWorkpieceReference.Header = ResManager.GetString("TXT_WORKPIECE_REFERENCE");
            this.btnAddWobj.Content = ResManager.GetString("TXT_ADD_WORKOBJECT");
            this.grpLibraries.Header = ResManager.GetString("TXT_LIBRARY_TEXT");
            this.cLibraryName.Header = ResManager.GetString("TXT_NAME");
            this.btnBrowse.Content = ResManager.GetString("BUTTON_BROWSE_TEXT");
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // CurrentItem is null or not a WorkObject when no work object row is current; any
                // exception from the lookup is logged rather than thrown out of the event.
                var wo = dgWobjs.CurrentItem as WorkObject;
                vmManagePrograms.GetModuleNameForWobj(wo);
            }
            catch (Exception exp)
            {
                Helper.ErrorLog(exp);
            }
        }

        private void dgModules_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var currentEditColumn = e.Row.Item as ModuleInfo;
            if (currentEditColumn != null)
            {

                nameBeforeEdit = currentEditColumn.Name;
            }
        }

        private void CreateNewModule_OnClick(object sender, RoutedEventArgs e)
        {
            vmManagePrograms.CreateNewBlankModule();
            dgModules.Focus();
            // The new blank module is taken to be the grid's last row; editing starts on its first
            // column so the user can name it right away.
            dgModules.CurrentCell = new DataGridCellInfo(dgModules.Items[dgModules.Items.Count - 1], dgModules.Columns[0]);
            dgModules.BeginEdit();
        }

        private void SprayFan_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null-conditional skips the update when no view model was given.
            vmManagePrograms?.UpdateSprayFanStatusIcon(vmManagePrograms.SelectedProgram);
        }
    }
}
