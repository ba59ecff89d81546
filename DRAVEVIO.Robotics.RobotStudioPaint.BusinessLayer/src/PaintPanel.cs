/*
 * Defines a paint panel as a project object whose member parts are stored in its Attributes, keyed
 * by each part's UniqueId. Setting Visible pushes the value to every referenced part, then raises
 * PanelVisibleChange. PartRefs reads the attributes back, casting each to Part.
 */
using DRAVEVIO.Robotics.RobotStudio;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintPanel : CustomProjectObject
    {
        private bool visible = true;
        public bool PathVisible { get; set; } = true;
        public delegate void PanelVisibleChangeEventHandler(PaintPanel paintPanel, bool visible);
        public event PanelVisibleChangeEventHandler PanelVisibleChange;
        public PaintPanel() : base()
        {
            // The new object's UniqueId is kept in OldId; the load constructor below does not set
            // it, so loaded panels get OldId only if a caller sets it.
            OldId = UniqueId;
        }
        public PaintPanel(LoadContext ctx)
            : base(ctx)
        {

        }
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                // Each part is updated before the field changes and before the event fires, so
                // handlers see the parts already switched.
                foreach (GraphicComponent part in PartRefs)
                {
                    part.Visible = value;

                }
                this.visible = value;
                // Raised on every assignment, even when the value is unchanged.
                PanelVisibleChange?.Invoke(this, value);
            }
        }

        public bool IsSelected { get; set; }

        public string SelectedFaces { get; set; }

        public double PanelArea { get; set; }

        public void SetParent(ProjectObject parent)
        {
            InternalParent = parent;
        }

        public void AddPartRef(Part part)
        {
            // Keyed by the part's UniqueId, so removal needs the same part object.
            Attributes.Add(part.UniqueId, part);
        }
        public string OldId { get; set; }

        public void RemovePartRef(Part part)
        {
            Attributes.Remove(part.UniqueId);
        }
        public IEnumerable<GraphicComponent> PartRefs
        {
            get
            {
                // Builds a new list on each read, so callers can add or remove part references
                // while looping over the result. Every attribute is cast to Part, so a non-Part
                // attribute throws InvalidCastException.
                String[] keys = Attributes.GetAttributeKeys();
                List<Part> attributes = new List<Part>(keys.Count());
                attributes.AddRange(keys.Select(key => (Part)Attributes[key]));
                return attributes;
            }
        }
        public void Rename(string name)
        {
            Name = name;
        }
    }
}
