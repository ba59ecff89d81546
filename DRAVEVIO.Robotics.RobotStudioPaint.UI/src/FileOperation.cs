/*
 * Shows a WinForms open-file dialog filtered to RobotStudio libraries or RAPID modules and returns
 * what the user chose. The single-file selectors take element 0 of the array that Select returns,
 * and the multi-file selector turns a cancel into an empty array.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The open-file dialogs for libraries and RAPID modules. Each returns null (or an empty list)
    /// when the user cancels.
    /// </summary>
    internal static class FileOperation
    {
        private const string LibraryFilter = "RobotStudio library (*.rslib)|*.rslib";
        private const string ModuleFilter = "RAPID module (*.mod)|*.mod";

        internal static string DefaultImportDirectory { get; set; }

        /// <summary>
        /// On cancel Select returns null, so ?[0] yields null; otherwise FileNames holds the one
        /// chosen file.
        /// </summary>
        internal static string SelectLibraryModel() => Select(LibraryFilter, DefaultImportDirectory, false)?[0];

        internal static string SelectRsLibrary() => SelectLibraryModel();

        internal static string SelectRapidModuleFile(string directory) => Select(ModuleFilter, directory, false)?[0];

        internal static string[] SelectMultipleRapidModuleFiles() => Select(ModuleFilter, DefaultImportDirectory, true) ?? new string[0];

        private static string[] Select(string filter, string directory, bool multiple)
        {
            // The dialog is disposed once ShowDialog returns, and only an OK result gives back the
            // names.
            using (var dialog = new OpenFileDialog { Filter = filter, InitialDirectory = directory, Multiselect = multiple })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : null;
        }
    }
}
