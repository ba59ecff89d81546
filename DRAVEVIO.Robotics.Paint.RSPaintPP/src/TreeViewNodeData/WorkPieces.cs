/*
 * A keyed collection of workpieces, indexed by each workpiece's project component, whose Name is a
 * localized resource string read at construction.
 */
using DRAVEVIO.Robotics.RobotStudio;
using System.Text;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {
	public sealed class WorkPieces : global::System.Collections.ObjectModel.KeyedCollection<DRAVEVIO.Robotics.RobotStudio.ProjectObject, WorkPiece> {
		
		private readonly string _name;
		
		public string Name {
			get {
				return this._name;
			}
		}
		
		protected override DRAVEVIO.Robotics.RobotStudio.ProjectObject GetKeyForItem(WorkPiece item) {
			return item.ProjectComponent;
		}
		
		public WorkPieces() {
			this._name = ResManager.GetString("Workpieces");
		}
	}
}
