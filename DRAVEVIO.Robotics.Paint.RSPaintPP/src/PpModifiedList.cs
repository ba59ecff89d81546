/*
 * Tracks pending changes to robot program items as PpModifiedData entries held in an ArrayList.
 * Each PpModifiedData constructor wraps one item kind (instruction, action or move instruction,
 * path procedure, rob target) together with its change kind. It fills the name and a typed
 * reference only for certain change kinds. PpModifiedList appends entries with Add and finds them
 * in two ways: by UniqueId for instructions and procedures, or by name plus change kind for
 * targets. Lookups scan in insertion order and stop at the first match, so duplicate entries are
 * removed one per Delete call.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
	/// <summary>
	/// Modified data
	/// </summary>
	public class PpModifiedList : System.Collections.ICollection
	{
		/// <summary>
		/// The main storage for the modified data
		/// </summary>
		private ArrayList List = new ArrayList();

		/// <summary>
		/// Indexer to get items within the collection using array index syntax.
		/// </summary>
		///
		public PpModifiedData this[int index]
		{
			// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1. The cast
			// always succeeds because Add accepts only PpModifiedData.
			get { return (PpModifiedData)List[index]; }
		}

		#region ICollection Members
		/// <summary>
		/// Copies all the elements of the current 1-dimensional 
		/// System.Array to the specified 1-dimensional System.Array 
		///  starting at the specified destination index.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="index"></param>
		public void CopyTo(Array a, int index)
		{
			// Copies entry references in insertion order. The destination must have room for Count
			// elements from index onward, otherwise ArrayList.CopyTo throws.
			List.CopyTo(a, index);
		}

        /// <summary>
		/// Gets the number of elements actually contained in the 
		/// System.Collections.ICollection.
		/// </summary>
		public int Count
		{
			get { return List.Count; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the 
		/// System.Collections.ICollection.
		/// </summary>
		public object SyncRoot
		{
			// Returns the list itself, so locking on SyncRoot and locking on the instance use the
			// same monitor.
			get { return this; }
		}

        /// <summary>
		/// Gets a value indicating whether access to the System.Collections.ICollection 
		/// is synchronized (thread safe).
		/// </summary>
		public bool IsSynchronized
		{
			// No internal locking is done, so concurrent Add and Delete calls need an external
			// lock.
			get { return false; }
		}
		#endregion
		
		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that can iterate through the 
		/// System.Collections.ICollection.
		/// </summary>
		/// <returns></returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Add, Delete or Clear invalidates the ArrayList enumerator, and continuing to
			// enumerate afterwards throws InvalidOperationException.
			return List.GetEnumerator();
		}

		/// <summary>
		/// Adds new data to the list
		/// </summary>
        public void Add(PpModifiedData NewChangedData)
		{
			// There is no duplicate check: adding the same item twice gives two entries, and each
			// Delete call removes only one of them.
			List.Add(NewChangedData);
		}
        
		/// <summary>
		/// Delete the indicated data
		/// </summary>        
		public bool Delete(string Key)
		{
			// Scans in insertion order and removes the first entry whose wrapped instruction or
			// procedure has a UniqueId equal to Key. Target entries are never matched here, and
			// the comparison is ordinal and case-sensitive.
			foreach (PpModifiedData d in List)
			{
				if (d.ChangeObject is RsInstruction)
				{
				    RsInstruction Instr = (RsInstruction)d.ChangeObject;

					string ID = Instr.UniqueId;
					if (ID == Key)
					{
						// Returning right after Remove is required, because letting the foreach
						// advance after the ArrayList has changed would throw
						// InvalidOperationException.
						List.Remove(d);
						return true;
					}
				}

                if (d.ChangeObject is RsActionInstruction)
				{
				    RsActionInstruction Instr = (RsActionInstruction)d.ChangeObject;
					
					string ID = Instr.UniqueId;
					if (ID == Key)
					{
						List.Remove(d);
						return true;
					}
				}

                if (d.ChangeObject is RsMoveInstruction)
                {
                    RsMoveInstruction Instr = (RsMoveInstruction)d.ChangeObject;

                    string ID = Instr.UniqueId;
                    if (ID == Key)
                    {
                        List.Remove(d);
                        return true;
                    }
                }

				if (d.ChangeObject is RsPathProcedure)
				{
					RsPathProcedure PathProc = (RsPathProcedure)d.ChangeObject;

					string ID = PathProc.UniqueId;
					if (ID == Key)
					{
						List.Remove(d);
						return true;
					}
				}
			}

			return false;
		}

        /// <summary>
		/// Delete the indicated data
		/// </summary>        
		public bool Delete(string Name, ProjectObjectChangeType type)
		{
			// Matches only entries wrapping an RsRobTarget whose stored name and change kind both
			// equal the arguments. ChangeObjectName is filled only for Modified and New targets,
			// so a target recorded with any other kind keeps the empty default name and matches
			// only an empty Name.
			foreach (PpModifiedData d in List)
			{
				if (d.ChangeObject is RsRobTarget)
				{
					if (d.ChangeObjectName == Name && d.ChangeType == type)
					{
						List.Remove(d);
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Tells you if the given Key is present in the list
		/// </summary>        
		public bool Contains(string Key)
		{
            // Uses the same matching rule as Delete(string) but removes nothing. True means a
            // later Delete(Key) would remove an entry.
            foreach (PpModifiedData d in List)
			{
				if (d.ChangeObject is RsInstruction)
				{
				    RsInstruction Instr = (RsInstruction)d.ChangeObject;

					string ID = Instr.UniqueId;
					if (ID == Key)
					{
						return true;
					}
				}

                if (d.ChangeObject is RsActionInstruction)
				{
				    RsActionInstruction Instr = (RsActionInstruction)d.ChangeObject;
					
					string ID = Instr.UniqueId;
					if (ID == Key)
					{
						return true;
					}
				}

				if (d.ChangeObject is RsMoveInstruction)
				{
                    RsMoveInstruction Instr = (RsMoveInstruction)d.ChangeObject;

					string ID = Instr.UniqueId;
					if (ID == Key)
					{
						return true;
					}
				}

				if (d.ChangeObject is RsPathProcedure)
				{
					RsPathProcedure PathProc = (RsPathProcedure)d.ChangeObject;

					string ID = PathProc.UniqueId;
					if (ID == Key)
					{
						return true;
					}
				}
			}

			return false;
		}

        /// <summary>
        /// Tells you if the given Target is present in the list
        /// </summary>        
        public bool Contains(string Name, ProjectObjectChangeType type)
        {
            // Uses the same matching rule as Delete(Name, type) and returns on the first
            // RsRobTarget entry with an equal name and change kind.
            foreach (PpModifiedData d in List)
            {
                if (d.ChangeObject is RsRobTarget)
                {
                    if (d.ChangeObjectName == Name && d.ChangeType == type)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// Clear all the data in the list
		/// </summary>
        public void Clear()
        {
            // Drops all entries, and any enumerator obtained earlier becomes invalid.
            List.Clear();
        }

#endregion
	}
}
namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
	/// <summary>
	/// Changed Data
	/// </summary>
	public class PpModifiedData
	{
		/// <summary>
		/// Always replaced by the constructor argument. Lookups test its runtime type to decide how
		/// an entry is matched.
		/// </summary>
		public object ChangeObject = string.Empty;
		public string ChangeObjectName = string.Empty;

        /// <summary>
        /// Every constructor overwrites this default with its argument.
        /// </summary>
        public ProjectObjectChangeType ChangeType = ProjectObjectChangeType.Deleted;
        
		/// <summary>
		/// Each typed reference is set only by its own constructor and only for the change kinds
		/// checked there; otherwise it stays null.
		/// </summary>
		public RsActionInstruction rsActionInstr;
		public RsMoveInstruction rsMoveInstr;
		public RsInstruction rsInst;
		public RsPathProcedure rsProc;
		/// <summary>
		/// Text tag naming the wrapped kind, set unconditionally by each constructor. Targets use
		/// "RobTarget" rather than the class name.
		/// </summary>
		public string ChangeObjectType; 

		/// <summary>
		/// Used for retrieval of Instruction information.
		/// </summary>
		/// <param name="Instr"></param>
		/// <param name="ChangeType"></param>
        public PpModifiedData(RsInstruction Instr, ProjectObjectChangeType ChangeType)
		{
			ChangeObjectType = "RsInstruction";
			this.ChangeType = ChangeType;
			ChangeObject = Instr;
			
			// Modified, Renamed and Deleted record the name and rsInst. For any other change kind
			// ChangeObjectName stays empty and rsInst stays null. Instr is dereferenced only in
			// these branches, so a null Instr throws NullReferenceException only for these kinds.
			if (ChangeType == ProjectObjectChangeType.Modified ||
                ChangeType == ProjectObjectChangeType.Renamed)
			{
				ChangeObjectName = Instr.Name;
			    rsInst = Instr;
			}

            if (ChangeType == ProjectObjectChangeType.Deleted)
			{
				ChangeObjectName = Instr.Name;
			    rsInst = Instr;
			}
		}
			
		/// <summary>
		/// Used for retrieval of procedure information
		/// </summary>
		/// <param name="Procedure"></param>
		/// <param name="ChangeType"></param>
        public PpModifiedData(RsPathProcedure Procedure, ProjectObjectChangeType ChangeType)
		{
			ChangeObjectType = "RsPathProcedure";
			this.ChangeType = ChangeType;
			ChangeObject = Procedure;

			// Only ModifiedChildren records the name. For example, a procedure passed with
			// Modified keeps an empty ChangeObjectName and a null rsProc, though Delete(Key) still
			// finds it through ChangeObject.
			if(ChangeType == ProjectObjectChangeType.ModifiedChildren)
			{
				ChangeObjectName = Procedure.Name;
				rsProc = Procedure;
			}
		}

        /// <summary>
		/// Used for retrieval of action instruction information
        /// </summary>
        /// <param name="actInstr"></param>
        /// <param name="ChangeType"></param>
        public PpModifiedData(RsActionInstruction actInstr, ProjectObjectChangeType ChangeType)
        {
			ChangeObjectType = "RsActionInstruction";
			this.ChangeType = ChangeType;
			ChangeObject = actInstr;

            // Only Modified records the name and rsActionInstr; other kinds leave both at their
            // defaults.
            if (ChangeType == ProjectObjectChangeType.Modified)
            {
                ChangeObjectName = actInstr.Name;
                rsActionInstr = actInstr;
            }
        }

        /// <summary>
        /// Used for retrieval of move instruction information
        /// </summary>
        /// <param name="movInstr"></param>
        /// <param name="ChangeType"></param>
        public PpModifiedData(RsMoveInstruction movInstr, ProjectObjectChangeType ChangeType)
        {
            ChangeObjectType = "RsMoveInstruction";
            this.ChangeType = ChangeType;
            ChangeObject = movInstr;

            // Only Modified records the name and rsMoveInstr; other kinds leave both at their
            // defaults.
            if (ChangeType == ProjectObjectChangeType.Modified)
            {
                ChangeObjectName = movInstr.Name;
                rsMoveInstr = movInstr;
            }
        }

        /// <summary>
        /// Used for retrieval of target information
        /// </summary>
        /// <param name="target"></param>
        /// <param name="ChangeType"></param>
        public PpModifiedData(RsRobTarget target, ProjectObjectChangeType ChangeType)
        {
            ChangeObjectType = "RobTarget";
            this.ChangeType = ChangeType;
            ChangeObject = target;

            // Modified and New both store the name and Target, so Delete(Name, type) and
            // Contains(Name, type) can match these entries. Other kinds leave Target null.
            if (ChangeType == ProjectObjectChangeType.Modified)
            {
                ChangeObjectName = target.Name;
                Target = target;
            }

            if (ChangeType == ProjectObjectChangeType.New)
            {
                ChangeObjectName = target.Name;
                Target = target;
            }
        }

		public RsRobTarget Target;
		public RsJointTarget JointTarget;
	    public RsWorkObject WorkObject;
	    public RsToolData ToolData;
		}
}
