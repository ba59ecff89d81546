/*
 * Keeps one static registry of controller and task tree nodes, keyed by strings. Every subclass
 * instance registers itself there, and the static lookup methods search it. Subclasses supply the
 * node kind, name, key, station object and indices. AddNewSystem and AddNewTask add the calling
 * node under its Key only when its kind matches and the key is not yet present. Lookups walk the
 * registry in collection order and return the first match, and most of them throw when the
 * registry is null or empty. Procedure and program queries instead filter the separate instruction
 * node collection by the controller or task node each instruction belongs to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    /// <summary>
    /// Base for browser tree nodes that stand for a controller or one of its tasks; all instances
    /// share the static registry and the image list below.
    /// </summary>
    [Serializable]
    abstract class PaintSystemNode : TreeNode
    {
        /// <summary>
        /// Separates task nodes from controller nodes; every registry lookup filters on this before
        /// comparing keys or indices.
        /// </summary>
        internal enum NodeType
        {
            Task,
            System
        }

        #region class private variables
        /// <summary>
        /// Shared registry of all registered controller and task nodes. It is created by the first
        /// AddNewSystem or AddNewTask call and stays null until then, which makes the throwing
        /// lookups fail.
        /// </summary>
        private static PaintSystemDataCollection _systemsCollection = null;
        /// <summary>
        /// Image list shared by every node; subclasses add their icons to it once by key and then
        /// look up the index.
        /// </summary>
        private static ImageList _imageList = null;
        #endregion

        #region abstract properties
        abstract internal NodeType Type
        {
            get;
        }

        abstract internal string SystemName
        {
            get;
            set;
        }
        /// <summary>
        /// Registry key of the node. Controller keys are the system name written twice around a
        /// caret, and GetSystemNode and RemoveSystem(string) rebuild that form from a bare name.
        /// </summary>
        abstract internal string Key
        {
            get;
        }
        abstract internal ProjectObject RsNode
        {
            get;
            set;
        }
        /// <summary>
        /// Position of the node's controller among the station's controllers; task lookups match on
        /// this together with TaskIndex.
        /// </summary>
        abstract internal int ControllerIndex
        {
            get;
        }
        abstract internal int TaskIndex
        {
            get;
        }
        #endregion

        #region class internals
        internal static ImageList ImageList
        {
            get
            {
                // The list is created here on first use, with 32-bit transparent settings.
                if (_imageList == null)
                {
                    _imageList = new ImageList();
                    _imageList.TransparentColor = System.Drawing.Color.Transparent;
                    _imageList.ColorDepth = ColorDepth.Depth32Bit;
                }
                return _imageList;
            }
        }
        internal static PaintSystemDataCollection GetAllControllers
        {
            get
            {
                // Returns the live registry rather than a snapshot, so callers see later additions
                // and removals; a null or empty registry is treated as an error and throws.
                if (_systemsCollection != null && _systemsCollection.Count > 0)
                {
                    return _systemsCollection;
                }
                else
                {
                    throw new Exception("Systems are not available in station");
                }
            }

        }
        /// <summary>
        /// Collects every task node whose registry key begins with systemKey, so any prefix shared
        /// by several keys matches them all. The list is empty, not null, when none match, but a
        /// missing or empty registry throws.
        /// </summary>
        internal static List<PaintSystemNode> GetAllTasksBySytem(string systemKey)
        {
            List<PaintSystemNode> TaskNodeList = null;
            if (_systemsCollection != null && _systemsCollection.Count > 0)
            {
                TaskNodeList = new List<PaintSystemNode>();
                foreach (PaintSystemData resultObj in _systemsCollection)
                {
                    if (resultObj.SystemNode.Type == NodeType.Task)
                    {
                        if (resultObj.SytemKey.StartsWith(systemKey))
                        {
                            TaskNodeList.Add(resultObj.SystemNode);
                        }
                    }
                }
                return TaskNodeList;
            }
            else
            {
                throw new Exception("Systems are not available in station");
            }
        }

        /// <summary>
        /// Returns the first task node matching both indices in registry order, or null when none
        /// does; a missing or empty registry throws instead.
        /// </summary>
        internal static PaintSystemNode GetTaskByIndex(int controllerIndex, int taskIndex)
        {
            if (_systemsCollection != null && _systemsCollection.Count > 0)
            {
                foreach (PaintSystemData resultObj in _systemsCollection)
                {
                    if (resultObj.SystemNode.Type == NodeType.Task)
                    {
                        if (resultObj.SystemNode.ControllerIndex == controllerIndex && resultObj.SystemNode.TaskIndex == taskIndex)
                        {
                            return resultObj.SystemNode;
                        }
                    }
                }
                return null;
            }
            else
            {
                throw new Exception("Systems are not available in station");
            }
        }
        /// <summary>
        /// Same walk as GetTaskByIndex but over controller nodes only, matching ControllerIndex
        /// alone.
        /// </summary>
        internal static PaintSystemNode GetControllerByIndex(int controllerIndex)
        {
            if (_systemsCollection != null && _systemsCollection.Count > 0)
            {
                foreach (PaintSystemData resultObj in _systemsCollection)
                {
                    if (resultObj.SystemNode.Type == NodeType.System)
                    {
                        if (resultObj.SystemNode.ControllerIndex == controllerIndex)
                        {
                            return resultObj.SystemNode;
                        }
                    }
                }
                return null;
            }
            else
            {
                throw new Exception("Systems are not available in station");
            }
        }

        /// <summary>
        /// Compares systemKey with the full Key of controller nodes, so the caller must pass the
        /// caret-joined form; for a controller named Ctrl that is Ctrl^Ctrl, and the bare name
        /// finds nothing.
        /// </summary>
        internal static PaintSystemNode GetSystemByName(string systemKey)
        {
            if (_systemsCollection != null && _systemsCollection.Count > 0)
            {
                foreach (PaintSystemData resultObj in _systemsCollection)
                {
                    if (resultObj.SystemNode.Type == NodeType.System)
                    {
                        if (systemKey == resultObj.SystemNode.Key)
                        {
                            return resultObj.SystemNode;
                        }
                    }
                }
                return null;
            }
            else
            {
                throw new Exception("Systems are not available in station");
            }
        }

        /// <summary>
        /// Location: method to get the Active Lgtaak from the tree view node
        /// </summary>
        /// <returns></returns>     
        internal static LgTask GetLgTaskFromActiveTab()
        {
            // Treats the first root node of the active browser tab as the controller node and
            // wraps that controller's first task. Returns null when there is no browser window or
            // active tab.
            if (PaintAddin.browserWindow != null && PaintAddin.browserWindow.ActiveTabView != null && PaintAddin.browserWindow.ActiveTabView.Nodes.Count > 0 && PaintAddin.browserWindow.ActiveTabView.Nodes[0] is NodeSystem)
            {
                PaintSystemNode baseController = PaintAddin.browserWindow.ActiveTabView.Nodes[0] as NodeSystem;
                RsIrc5Controller Irc5Ctrl = baseController.RsNode as RsIrc5Controller;
                return new LgTask(Irc5Ctrl.Tasks[0]);
            }
            return null;
        }
        /// <summary>
        /// Location: Returns the All controller nodes from the station
        /// </summary>
        /// <returns></returns>
        internal static List<PaintSystemNode> GetAllSystemsInCurrentStation()
        {
            // GetAllControllers throws when the registry is missing or empty, so this never
            // returns an empty list for that case. The Contains check keeps a node from being
            // listed twice.
            List<PaintSystemNode> systemNodeList = new List<PaintSystemNode>();
            PaintSystemDataCollection tskDataCollection = GetAllControllers;
            if (tskDataCollection.Count > 0)
            {
                foreach (PaintSystemData itemObj in tskDataCollection)
                {
                    if (itemObj.SystemNode.Type == NodeType.System && (!systemNodeList.Contains(itemObj.SystemNode)))
                    {
                        systemNodeList.Add(itemObj.SystemNode);
                    }
                }
            }
            return systemNodeList;
        }

        /// <summary>
        /// Location: Returns All procedures from the Controller Node
        /// </summary>
        /// <returns></returns>
        internal static List<PaintInstructionNode> GetAllProcedure(PaintSystemNode systemNode)
        {
            // A null node, or a null instruction collection, gives null. Otherwise a controller
            // node matches instructions by their ControllerNode and a task node by their TaskNode,
            // both compared with ==, and only Procedure instructions are kept.
            if (systemNode != null)
            {
                if (systemNode.Type == NodeType.System)
                {
                    List<PaintInstructionNode> ProcedureList = new List<PaintInstructionNode>();
                    if (PaintInstructionNode.PaintNodeCollection != null)
                    {
                        foreach (PaintNodeData itemObj in PaintInstructionNode.PaintNodeCollection)
                        {
                            if (itemObj != null)
                            {
                                PaintInstructionNode pntNode = itemObj.PaintNode;
                                if (pntNode.Type == InstructionType.Procedure)
                                {
                                    if (pntNode.ControllerNode == systemNode && (!ProcedureList.Contains(pntNode)))
                                    {
                                        ProcedureList.Add(pntNode);
                                    }
                                }
                            }
                        }
                        return ProcedureList;
                    }
                }
                else if (systemNode.Type == NodeType.Task)
                {
                    List<PaintInstructionNode> ProcedureList = new List<PaintInstructionNode>();
                    if (PaintInstructionNode.PaintNodeCollection != null)
                    {
                        foreach (PaintNodeData itemObj in PaintInstructionNode.PaintNodeCollection)
                        {
                            PaintInstructionNode pntNode = itemObj.PaintNode;
                            if (pntNode.Type == InstructionType.Procedure)
                            {
                                if (pntNode.TaskNode == systemNode && (!ProcedureList.Contains(pntNode)))
                                {
                                    ProcedureList.Add(pntNode);
                                }
                            }
                        }
                        return ProcedureList;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Looks up the registered node for the station controller and delegates to the overload
        /// above; an unregistered controller gives a null node, and the overload then returns null.
        /// </summary>
        internal static List<PaintInstructionNode> GetAllProcedure(RsIrc5Controller system)
        {
            if (system != null)
            {
                PaintSystemNode systemNode = GetSystemNode(system);

                return GetAllProcedure(systemNode);
            }
            return null;
        }
        /// <summary>
        /// Location: Returns All Programs from the Controller Node
        /// </summary>
        /// <returns></returns>
        internal static List<PaintInstructionNode> GetAllPrograms(PaintSystemNode systemNode)
        {
            // Mirrors GetAllProcedure but keeps only Program instructions; duplicates are dropped
            // by a Contains check on the growing list.
            if (systemNode != null)
            {
                if (systemNode.Type == NodeType.System)
                {
                    List<PaintInstructionNode> proAndFuncList = new List<PaintInstructionNode>();
                    if (PaintInstructionNode.PaintNodeCollection != null)
                    {
                        foreach (PaintNodeData itemObj in PaintInstructionNode.PaintNodeCollection)
                        {
                            PaintInstructionNode pntNode = itemObj.PaintNode;
                            if (pntNode.Type == InstructionType.Program)
                            {
                                if ((pntNode.ControllerNode == systemNode) && (!proAndFuncList.Contains(pntNode)))
                                {
                                    proAndFuncList.Add(pntNode);
                                }
                            }
                        }
                        return proAndFuncList;
                    }
                }
                else if (systemNode.Type == NodeType.Task)
                {
                    List<PaintInstructionNode> proAndFuncList = new List<PaintInstructionNode>();
                    if (PaintInstructionNode.PaintNodeCollection != null)
                    {
                        foreach (PaintNodeData itemObj in PaintInstructionNode.PaintNodeCollection)
                        {
                            PaintInstructionNode pntNode = itemObj.PaintNode;
                            if (pntNode.Type == InstructionType.Program)
                            {
                                if ((pntNode.TaskNode == systemNode) && (!proAndFuncList.Contains(pntNode)))
                                {
                                    proAndFuncList.Add(pntNode);
                                }
                            }
                        }
                        return proAndFuncList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Location: Checks the program module exists in PaintSystem
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        internal static bool IsProgramExistInSystem(PaintSystemNode system)
        {
            // True only for a controller node that has at least one task child with a direct child
            // of its own, since GetNodeCount(false) counts direct children only. Example: a
            // controller with two tasks, the second holding one program node, gives true.
            if (system != null && system.Type == NodeType.System)
            {
                if (system.GetNodeCount(false) > 0)
                {
                    foreach (PaintSystemNode node in system.Nodes)
                    {
                        if (node.GetNodeCount(false) > 0)//If the BaseTask has Program inside it
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        internal static List<PaintInstructionNode> GetAllPrograms(RsIrc5Controller system)
        {
            if (system != null)
            {
                PaintSystemNode systemNode = GetSystemNode(system);

                return GetAllPrograms(systemNode);
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the controller's key from its ToString text, the same text NodeSystem stores as
        /// SystemName, so a controller whose text is Ctrl is found under Ctrl^Ctrl.
        /// </summary>
        private static PaintSystemNode GetSystemNode(RsIrc5Controller system)
        {
            if (system != null)
            {
                string systemName = system.ToString();
                string key = systemName + "^" + systemName;
                if (_systemsCollection == null || !_systemsCollection.Contains(key))
                {
                    return null;
                }
                return _systemsCollection[key].SystemNode;
            }
            return null;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Location: Add new Controller data into the Collection 
        ///		  If already exists updates for new data
        /// </summary>
        internal void AddNewSystem()
        {
            // Creates the registry on first use, so the first node to register is what makes the
            // lookups usable.
            if (_systemsCollection == null)
            {
                _systemsCollection = new PaintSystemDataCollection();
            }
            if (_systemsCollection != null)
            {
                // An existing key is left untouched, so a later node with the same key is not
                // registered and lookups keep returning the first one.
                if (!_systemsCollection.Contains(Key))
                {
                    if (Type == NodeType.System)
                    {
                        _systemsCollection.Add(new PaintSystemData(Key, this));
                    }
                }
            }
        }

        /// <summary>
        /// Same as AddNewSystem but registers task nodes only; calling the method that does not fit
        /// the node's kind does nothing.
        /// </summary>
        internal void AddNewTask()
        {
            if (_systemsCollection == null)
            {
                _systemsCollection = new PaintSystemDataCollection();
            }
            if (_systemsCollection != null)
            {
                if (!_systemsCollection.Contains(Key))
                {
                    if (Type == NodeType.Task)
                    {
                        _systemsCollection.Add(new PaintSystemData(Key, this));
                    }
                }
            }
        }
        /// <summary>
        /// Location: To Remove Node  data from Whole Collection 
        /// </summary>
        private void RemoveSystem()
        {
            // Removes this node's own entry by its Key; an absent key is ignored.
            if (_systemsCollection != null)
            {
                if (_systemsCollection.Contains(Key))
                {
                    _systemsCollection.Remove(Key);
                }
            }
        }
        /// <summary>
        /// Location: To Remove System by Given Controller Name from Whole Collection 
        /// </summary>
        /// <param name="systemName"></param>
        internal static void RemoveSystem(string systemName)
        {
            // Rebuilds the controller key as name^name to match NodeSystem.Key, so only the
            // controller entry is removed and entries with other keys stay.
            string key = systemName + "^" + systemName;

            if (_systemsCollection != null)
            {
                if (_systemsCollection.Contains(key))
                {
                    _systemsCollection.Remove(key);
                }
            }
        }
        /// <summary>
        /// Location: To Remove Task by Given Controller Name from Whole Collection 
        /// </summary>
        /// <param name="systemName"></param>
        internal static void RemoveTask(string systemName)
        {
            // Removes only the entry whose key is the given name, a caret and T_ROB1; entries
            // under any other suffix stay registered.
            string key = systemName + "^T_ROB1";
            if (_systemsCollection != null)
            {
                if (_systemsCollection.Contains(key))
                {
                    _systemsCollection.Remove(key);
                }
            }
        }

        /// <summary>
        /// returns the Active Collection System node 
        /// </summary>
        internal static PaintSystemNode ActiveTask
        {
            get
            {
                // Returns the first task node whose station object is the active station's active
                // task, or null when none matches. Unlike the other lookups, it returns null
                // instead of throwing on a missing or empty registry.
                if (_systemsCollection != null && _systemsCollection.Count > 0)
                {
                    foreach (PaintSystemData resultObj in _systemsCollection)
                    {
                        if (resultObj.SystemNode.Type == NodeType.Task)
                        {
                            // Task nodes without a station object are skipped before the
                            // comparison with the station's active task.
                            if (resultObj.SystemNode.RsNode != null &&
                                resultObj.SystemNode.RsNode as RsTask == (Project.ActiveProject as Station).ActiveTask)
                            {
                                return resultObj.SystemNode;
                            }
                        }
                    }
                    return null;
                }
                return null;
            }
        }
        /// <summary>
        /// Empties the registry without setting it to null, so lookups throw until nodes register
        /// again. Also disposes the image list that all nodes draw their icons from.
        /// </summary>
        internal static void DeInitailizeSystemBase()
        {
            if (_systemsCollection != null)
            {
                _systemsCollection.Clear();
            }
            if (_imageList != null)
            {
                _imageList.Dispose();
                _imageList = null;
            }
        }
        #endregion

    }
}
