/*
 * Represents one robot program module inside a paint task and owns the paint paths created for it.
 * New paths are created as path procedures tagged with the module name and a PathInfo attribute,
 * then added to the owning task's path procedures and made active. Removal works at three levels:
 * DeleteAllProcedures drops the procedures from the station task, DeleteModuleFromTask deletes the
 * module from a connected virtual controller, and DeleteFile removes the module files from disk.
 * GetModuleNameFromFile reads a module name back from a saved file.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint Program(corresponding to a module in a robot task)
    /// </summary>
    public class PaintProgram : PaintProjectObject
    {
        #region private members
        PaintTask m_task;
        PaintPathCollection pathCollection;
        string m_workpiece;
        private string m_brushSpec;
        #endregion
        #region public members
        /// <summary>
        /// Gets paint path collection
        /// </summary>
        public PaintPathCollection PathCollection
        {
            get { return pathCollection; }
        }
        /// <summary>
        /// gets owner task for the path
        /// </summary>
        public PaintTask Task
        {
            get
            {
                return m_task;
            }
        }
        /// <summary>
        /// Create a new instance of Paint program 
        /// </summary>
        /// <param name="task"></param>
        /// <param name="programName"></param>
        public PaintProgram(PaintTask task, string programName)
        {
            pathCollection = new PaintPathCollection();
            Name = programName;
            m_task = task;
            // Programs get a random GUID as their ID, so two programs with the same name are still
            // distinct in the collection.
            ID = Guid.NewGuid().ToString();
        }

        public string Workpiece
        {
            get
            {
                return m_workpiece;
            }
            set
            {
                m_workpiece = value;
            }
        }
        public string BrushSpecification
        {
            get { return m_brushSpec; }
            set { m_brushSpec = value; }
        }
        /// <summary>
        /// Creates a paint path
        /// </summary>
        /// <param name="proc"></param>
        public void CreatePaintPath(RsPathProcedure proc)
        {
            // Wraps an already existing procedure and sets its module name to this program; unlike
            // the string overload, it does not add the procedure to the task or write PathInfo.
            PaintPath movePath = new PaintPath(this, proc);
            proc.ModuleName = Name;
            pathCollection.Add(movePath);
        }
        /// <summary>
        /// Deletes targets 
        /// </summary>
        public void DeletTargets()
        {
            pathCollection.DeleteTargets();
        }
        /// <summary>
        /// Creates a paint path
        /// </summary>
        /// <param name="procedureName"></param>
        /// <returns></returns>
        public PaintPath CreatePaintPath(string procedureName)
        {
            RsPathProcedure path = new RsPathProcedure(procedureName);
            path.ModuleName = Name;
            PaintPath movePath = new PaintPath(this, path);
            // PathInfo packs the name, brush specification and workpiece separated by '@', for
            // example "m4@B1@Door"; a null brush or workpiece contributes nothing between the
            // separators.
            string s = Name + "@" + BrushSpecification + "@" + Workpiece;
            ObjAttributes.WriteString(path as ProjectObject, "PathInfo", s);
            m_task.Task.PathProcedures.Add(path);
            // The new procedure becomes the task's active path procedure, so later code that works
            // on the active procedure acts on this path.
            m_task.Task.ActivePathProcedure = path;
            pathCollection.Add(movePath);
            return movePath;
        }
        /// <summary>
        /// Deletes all instruction from Module
        /// </summary>
        public void DeleteAllProcedures()
        {
            foreach (PaintPath path in PathCollection)
            {
                // Only the station procedures are removed; the PaintPath objects remain in
                // PathCollection.
                if (Task.Task.PathProcedures.Contains(path.Path))
                    Task.Task.PathProcedures.Remove(path.Path);
            }
        }
        public void DeleteModuleFromTask()
        {
            try
            {
                var virCtr = Task.ParentController.VirtualController;
                // Nothing happens when there is no virtual controller or it is not connected.
                if (virCtr != null && virCtr.Connected)
                {//get programe module by name
                    Module mod = Task.TaskInVC(virCtr).GetModules().FirstOrDefault(module => module.Name.Equals(Name, StringComparison.InvariantCultureIgnoreCase));
                    if (mod == null) return;
                    // Modules marked system, read-only, no-view, no-step-in or encoded are left in
                    // place without error.
                    if (!mod.IsSystem && !mod.IsReadOnly
                        && !mod.IsNoView && !mod.IsNoStepIn
                        && !mod.IsEncoded)
                    {
                        if (virCtr.IsMaster)
                        {
                            mod.Delete();
                        }
                        else
                        {
                            // Mastership is requested only when it is not already held, and it is
                            // released when the using block disposes it.
                            using (Mastership.Request(virCtr))
                            {
                                mod.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                // Errors are logged and rethrown, unlike GetModuleNameFromFile and DeleteFile,
                // which only log.
                throw;
            }
        }
        public static string GetModuleNameFromFile(string modulePath)
        {
            string myModuleName = null;
            try
            {
                // Module files are read with the Windows-1252 code page.
                using (StreamReader fileReader = new StreamReader(modulePath, Encoding.GetEncoding(1252)))
                {
                    string line;
                    while ((line = fileReader.ReadLine()) != null)
                    {
                        // The scan stops at the first line whose text contains MODULE anywhere, so
                        // if that line has no separate MODULE word the result is null even when a
                        // later line would match.
                        if (line.ToUpper(CultureInfo.InvariantCulture).Contains("MODULE"))
                        {
                            var wordList = line.Split(' ').ToList();
                            // Takes the first space-separated word after the word "MODULE", also
                            // tab-indented; for "MODULE m4 (SYSMODULE)" this yields "m4". Returns null
                            // if no such word exists.
                            myModuleName = wordList.SkipWhile(word => !word.Trim().Equals("MODULE", StringComparison.InvariantCultureIgnoreCase)).Skip(1).FirstOrDefault(); 
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            // Null when the file has no matching line or reading fails; read errors are logged,
            // not thrown.
            return myModuleName;
        }
        public void DeleteFile()
        {
            try
            {
                PaintController paintController = Task.ParentController;
                // The same Name.mod file is looked up in both the programs and the baseline
                // directories, and each copy is deleted only if present; errors are logged and
                // swallowed.
                string programModulePath = Path.Combine(paintController.ProgramsDirectory, Name + ".mod");
                string baseLineModulePath = Path.Combine(paintController.BaselineProgramsDirectory, Name + ".mod");
                if (File.Exists(programModulePath))
                {
                    File.Delete(programModulePath);
                }
                if (File.Exists(baseLineModulePath))
                {
                    File.Delete(baseLineModulePath);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        #endregion
    }
}
