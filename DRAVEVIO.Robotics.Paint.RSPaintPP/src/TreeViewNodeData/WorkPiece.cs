/*
 * A keyed collection of a workpiece's panel part collections, indexed by panel name. The kind of
 * workpiece follows from the component assigned: a group makes it Breaked, a Part makes it
 * Unbreaked, and anything else, including null, sets Undefined and throws.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections.ObjectModel;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {
	public sealed class WorkPiece : System.Collections.ObjectModel.KeyedCollection<string, Panel1> {
		
		public enum Type {

			Undefined,

			Breaked,

			Unbreaked,
		}

		private string _name;

        private DRAVEVIO.Robotics.RobotStudio.ProjectObject _Component;
		
		private Type _workPieceType;

		/// <summary>
		/// Read from the component, so a component must be assigned first; _name is set only for
		/// groups.
		/// </summary>
		public string Name { 
			get {
				return this._Component.Name;
			} 
		}

		public DRAVEVIO.Robotics.RobotStudio.ProjectObject ProjectComponent {
			get {
				return this._Component;
			}
			set {
				if ((value is GraphicComponentGroup)) {
					this._Component = (value as GraphicComponentGroup); 
					this._workPieceType = WorkPiece.Type.Breaked;
					this._name = this._Component.Name;
				}
				else if((value is Part)) {
					this._Component = (value as Part); 
					this._workPieceType = WorkPiece.Type.Unbreaked;
				}
				else {
					this._Component = null;
					this._workPieceType = WorkPiece.Type.Undefined;
					throw new System.Exception("Object can not be null");
				}
			}
		}

		public Type WorkPieceType {
			get {
				return this._workPieceType;
			}

		}

		protected override string GetKeyForItem(Panel1 item) {
			return item.Name;
		}
	}
}
