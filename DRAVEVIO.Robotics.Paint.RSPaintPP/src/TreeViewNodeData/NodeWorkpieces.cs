/*
 * Provides the single root node for workpiece nodes, together with the collection of their panel
 * data. Instance creates it lazily under a lock, and ClearInstance lets the next Instance call
 * build a fresh one. RemoveAll clears and drops the collection and detaches the node. Adding a
 * workpiece node also adds its panel collection to ComponentCollection and raises Changed. Two
 * helpers derive unused names by finding the highest numeric suffix already present and adding
 * one.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    public sealed class NodeWorkpieces : PntPanel
    {
        /// <summary>
        /// volatile together with the lock in Instance lets every thread see a fully built node
        /// after the double-checked creation.
        /// </summary>
        private static volatile NodeWorkpieces instance;
        /// <summary>
        /// Workpiece data behind ComponentCollection; RemoveAll sets it to null.
        /// </summary>
        WorkPieces _meashedObjectCollection;
        private List<PntPanel> _deleteChildNodeList;
        private static object syncRoot = new object();

        #region Private

        /// <summary>
        /// Takes the largest number after the underscore among matching names and returns one more.
        /// Example: with NewWorkpiece_2 and NewWorkpiece_5 present it returns NewWorkpiece_6; with
        /// no match, or a null collection, it returns NewWorkpiece_1.
        /// </summary>
        internal string GetValidEmptyWorkpieceName()
        {
            int WrkPieceIndex = 0;
            if (ComponentCollection != null)
            {
                foreach (WorkPiece itemPanel in ComponentCollection)
                {
                    if (Regex.Match(itemPanel.Name, @"[N|n][E|e][W|w][W|w][O|o][R|r][K|k][P|p][I|i][E|e][C|c][E|e][_][0-9]+").Success)
                    {
                        // The text between the first and second underscore is read as the number.
                        string[] lstTemp = itemPanel.Name.Split('_');
                        int templstID=0;
                        if (lstTemp.Length >= 2 && Helper.IsInt(lstTemp[1]))
                        {
                            templstID = Convert.ToInt32(lstTemp[1]);
                        }
                        if (templstID > (WrkPieceIndex))
                        {
                            WrkPieceIndex = templstID;
                        }
                    }
                }
                return "NewWorkpiece" + "_" + (WrkPieceIndex + 1);
            }
            return "NewWorkpiece" + "_" + (WrkPieceIndex + 1);
        }

        /// <summary>
        /// Method to give the available name in the string form passed
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal string GetValidNameBasedOnString(string name)
        {

            // Adds a suffix only when some workpiece is called exactly name; then the highest N
            // among names of the form name_N is found and name_(N+1) returned. Example: Door and
            // Door_3 present gives Door_4. When no workpiece is called exactly name, the result is
            // name_1.
            int index = 0;
            foreach (WorkPiece item in ComponentCollection)
            {
                if (item.Name == name)
                {
                    foreach (WorkPiece itemDynamic in ComponentCollection)
                    {
                        if (itemDynamic.Name.StartsWith(name) && itemDynamic.Name.Contains("_"))
                        {
                            // Removing name leaves _N, which splits into an empty part and N.
                            // Other shapes are skipped, such as Door_a, which fails IsInt, or
                            // Door_2_1, which splits into three parts.
                            string tempName = itemDynamic.Name.Replace(name, "");
                            string[] tempstr = tempName.Split('_');
                            if (tempstr.Length == 2 && Helper.IsInt(tempstr[1]))
                            {
                                if (Convert.ToInt32(tempstr[1]) > index)
                                {
                                    index = Convert.ToInt32(tempstr[1]);
                                }
                            }
                        }
                    }
                }
            }
            return name + "_" + (index + 1);
        }

        #endregion

        #region Internals
        string Text
        {
            get
            {
                return base.Text;
            }
            // Both hiding properties, Text and Name, reject null or empty values with an exception
            // before writing the TreeNode's own property.
            set
            {
                if (value != null && value != string.Empty)
                {
                    base.Text = value;
                }
                else
                {
                    throw new Exception("WorkPieces text can not be empty");
                }
            }
        }
        string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                if (value != null && value != string.Empty)
                {
                    base.Name = value;
                }
                else
                {
                    throw new Exception("WorkPieces name can not be empty");
                }
            }
        }
        #endregion

        #region Public
        public override PanelNodeType Type
        {
            get
            {
                return PanelNodeType.WorkPieces;
            }
        }

        /// <summary>
        /// Location: returns the collection of workpieces present in the workpieces node
        /// </summary>
        public WorkPieces ComponentCollection
        {
            get
            {
                return _meashedObjectCollection;
            }
        }

        /// <summary>
        /// Location: retrieves the collection of delete child node list
        /// </summary>
        public List<PntPanel> DeleteChildNodeList
        {
            get
            {
                return _deleteChildNodeList;
            }
        }

        /// <summary>
        /// Location: Sets the tree view
        /// </summary>
        public TreeView TreeView
        {
            set
            {
                // Adds this node as a root of the given tree only if it is not already there, so
                // assigning the same tree again adds no duplicate.
                if (!value.Nodes.Contains(this))
                {
                    value.Nodes.Add(this);
                }
            }
        }
        /// <summary>
        /// Location: Add a node in the workpieces node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool Add(PntPanel node)
        {
            // Accepts only a NodeWorkpiece that is not yet a child; anything else returns false
            // and raises no Changed event.
            if (node != null && (!Nodes.Contains(node)) && node is NodeWorkpiece)
            {
                NodeWorkpiece wrkPieceNode = node as NodeWorkpiece;
                if (!Nodes.Contains(wrkPieceNode))
                {
                    Nodes.Add(wrkPieceNode);
                }
                // The workpiece's panel data joins ComponentCollection only when it is not null,
                // but Changed is raised either way.
                if (wrkPieceNode.PanelCollection != null)
                {
                    ComponentCollection.Add(wrkPieceNode.PanelCollection);
                }
                OnChanged(EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Location: Remove all the workpieces present in the workpiece node
        /// </summary>
        public void RemoveAll()
        {
            // Reading Instance creates the node if needed, so this body always runs. Afterwards
            // ComponentCollection is null until ClearInstance and a new Instance call build a
            // fresh node.
            if (Instance != null)
            {
                _meashedObjectCollection.Clear();
                _meashedObjectCollection = null;
                if (instance.Parent != null)//if has a parent assigned
                {
                    instance.Remove();
                }
                OnChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Location: Remove the workpieces node itself
        /// </summary>
        public void RemoveNode()
        {
            Remove();
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Location: Constructor for the workpiece node
        /// </summary>
        private NodeWorkpieces()
        {
            // On a newly built object both fields are still null here, so the collection and the
            // delete list always start empty.
            if (ComponentCollection == null)
            {
                _meashedObjectCollection = new WorkPieces();
            }
            if (_deleteChildNodeList == null)
            {
                _deleteChildNodeList = new List<PntPanel>();
            }
            // Goes through the hiding Text property, which throws if the resource string is null
            // or empty.
            Text = ResManager.GetString("Workpieces");
        }
        /// <summary>
        /// Location: If workpieces node has been expended property
        /// If any workpiece node has not expanded returns false or else returns true
        /// </summary>
        /// <returns></returns>
        internal bool IsExpended()
        {
            try
            {
                // An expanded node counts as fully expanded only if every child that has children
                // is expanded too. A collapsed node with children gives false, and a node without
                // children gives true. Exceptions are logged and reported as false.
                if (this != null && this.IsExpanded)
                {
                    foreach (PntPanel itemPntNode in this.Nodes)
                    {
                        if (itemPntNode.Nodes.Count > 0 && !itemPntNode.IsExpanded)
                        {
                            return false;
                        }
                    }
                }
                else if (this.Nodes.Count > 0 && !this.IsExpanded)
                {
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                PaintAddin.OutputLog(DRAVEVIO.Robotics.RobotStudio.LogMessageSeverity.Error, "NodeWorkPiece:IsExpended", err.Message);
            }
            return false;
        }
        public int SetImageIndex
        {
            set
            {
                this.ImageIndex = value;
            }
        }

        /// <summary>
        /// Location: Retrieves the instance of NodeWorkpieces
        /// </summary>
        public static NodeWorkpieces Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each creating a node.
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new NodeWorkpieces();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Drops only the static reference; the old node stays in any tree that holds it and keeps
        /// its collection.
        /// </summary>
        public void ClearInstance()
        {
            instance = null;
        }
        #endregion
    }
}
