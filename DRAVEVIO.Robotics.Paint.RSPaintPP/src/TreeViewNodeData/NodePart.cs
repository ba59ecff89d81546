/*
 * A tree node for one station part inside a panel node. It holds a PaintPart that the parent
 * panel's keyed collection also holds, so removing the node can drop that same entry.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData {

	public sealed class NodePart : PntPanel {
		
		private PaintPart _paintpart;

		public override DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel.PanelNodeType Type {
			get {
				return DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PntPanel.PanelNodeType.Part;
			}
		}

		public  PaintPart RsPart {
			get {
				return this._paintpart;
			}
		}
		public DRAVEVIO.Robotics.RobotStudio.Stations.Part StationPart {
			get {
				return this.RsPart.RsPart;
			}
		}

		/// <summary>
		/// Reads the parent before detaching, because Parent is null afterwards, so the node must
		/// sit under a NodePanel.
		/// </summary>
		public void Remove() {
		    NodePanel nodepan = (base.Parent as NodePanel);
		    base.Remove();
		    if (((nodepan).PartCollection.Contains(this.RsPart))) {
		        nodepan.PartCollection.Remove(this.RsPart);
		    }
		    this.OnChanged(System.EventArgs.Empty);
		}
		
		/// <summary>
		/// Only a parent of type Panel takes the node. The PaintPart is created and added after the
		/// panel accepts the node.
		/// </summary>
		public NodePart(PntPanel parent, Part part) {
            if ((parent.Type == PntPanel.PanelNodeType.Panel)) {
                this.Text = parent.Name;
                NodePanel parent_panel = ((NodePanel)(parent));
                if ((parent_panel.Add(this))) {
                    this._paintpart = new PaintPart(part);
                    parent_panel.PartCollection.Add(this.RsPart);
                }
            }
        }
	}
}
