/*
 * Models a workpiece that owns paint panels, stored in its Attributes keyed by panel UniqueId.
 * CreatePanel registers the panel type, builds a named panel, parents it here, stores it and
 * raises PanelModified. Visible cascades from workpiece to panels, which in turn set their parts
 * and raise their own visibility events. RemovePanelRef detaches a panel's parts, drops the panel
 * and raises PanelModified.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintWorkpiece : CustomProjectObject
    {
        public delegate void PanelRemoveEventHandler(ProjectObject projectObject);
        public event PanelRemoveEventHandler PanelModified;
        private bool visible = true;
        public PaintWorkpiece()
        {
        }
        public PaintWorkpiece(LoadContext ctx)
            : base(ctx)
        {

        }
        public void SetParent(ProjectObject parent)
        {
            InternalParent = parent;
        }
        public void AddPanelRef(PaintPanel paintPanel)
        {
            // Re-adds each of the panel's own parts to that same panel before the panel itself is
            // stored here.
            foreach (GraphicComponent pPart in paintPanel.PartRefs)
            {
                Part part = (Part)pPart;
                paintPanel.AddPartRef(part);
            }
            Attributes.Add(paintPanel.UniqueId, paintPanel);
        }

        public void RemovePanelRef(PaintPanel paintPanel)
        {
            // Safe to remove inside the loop because PartRefs returns a fresh list on each read.
            foreach (GraphicComponent pPart in paintPanel.PartRefs)
            {
                Part part = (Part)pPart;
                paintPanel.RemovePartRef(part);
            }
            Attributes.Remove(paintPanel.UniqueId);
            if (PanelModified != null)
            {
                // Raised after the panel is removed, with the removed panel as the argument.
                PanelModified(paintPanel);

            }
        }

        public IEnumerable<PaintPanel> PanelRefs
        {
            get
            {
                // A new list on each read; every attribute is cast to PaintPanel, so any other
                // attribute type throws InvalidCastException.
                String[] keys = Attributes.GetAttributeKeys();
                List<PaintPanel> attributes = new List<PaintPanel>(keys.Count());
                attributes.AddRange(keys.Select(key => (PaintPanel)Attributes[key]));
                return attributes;
            }
        }
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // Each panel's setter also updates its parts and raises that panel's
                // PanelVisibleChange.
                foreach (PaintPanel panel in PanelRefs)
                {
                    panel.Visible = value;
                }
                this.visible = value;
            }
        }

        public bool IdentifyAsWorkpiece
        {
            get;
            set;
        }

        public string WorkPieceUniqueId
        {
            get;
            set;
        }

        public PaintPanel CreatePanel(string name)
        {
            // The type is registered under the panel name before the panel is built.
            CustomProjectObject.RegisterType<PaintPanel>(name);
            PaintPanel paintpanel = new PaintPanel();
            paintpanel.Name = name;
            paintpanel.SetParent(this);
            // The panel is stored only after its parent is set.
            AddPanelRef(paintpanel);
            // Raises PanelModified for the new panel; with no subscribers nothing happens.
            InvokeRequired(paintpanel);
            return paintpanel;
        }

        public void InvokeRequired(ProjectObject pObject)
        {
            if (PanelModified != null)
            {
                PanelModified(pObject);
            }
        }
    }
}
