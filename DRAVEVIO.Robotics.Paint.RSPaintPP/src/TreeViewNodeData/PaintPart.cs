/*
 * Wraps a station part and records its name when the part is assigned, so Name does not follow
 * later renames.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {
	public sealed class PaintPart {
		
        private string _name;

        private DRAVEVIO.Robotics.RobotStudio.Stations.Part _Part;

		public string Name {
			get {
				return this._name;
			}
		}
		
        public DRAVEVIO.Robotics.RobotStudio.Stations.Part RsPart {
			get {
				return this._Part;
			}
			// Null is ignored, so a PaintPart built from null keeps a null part and a null name.
			set {
				if ((value != null)) {
					this._Part = value;
					this._name = this._Part.Name;
				}
			}
		}

        private PaintPart() {
		}
		
        public PaintPart(DRAVEVIO.Robotics.RobotStudio.Stations.Part partObject) {
			this.RsPart = partObject;
		}
	}
}
