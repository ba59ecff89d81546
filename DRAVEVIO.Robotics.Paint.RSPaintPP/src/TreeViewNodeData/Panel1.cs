/*
 * A keyed collection of PaintParts indexed by their station part, so each station part appears at
 * most once per panel.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {
    public sealed class Panel1 : global::System.Collections.ObjectModel.KeyedCollection<DRAVEVIO.Robotics.RobotStudio.Stations.Part, PaintPart> {
        
        private string _name;
        
        public string Name {
            get {
                return this._name;
            }
            // A null or empty value is ignored, and the previous name stays in place.
            set {
                if (((value != null) 
                            && (value != string.Empty))) {
                    this._name = value;
                }
            }
        }
        
        protected override DRAVEVIO.Robotics.RobotStudio.Stations.Part GetKeyForItem(PaintPart item) {
            return item.RsPart;
        }
    }
}
