// Stand-in for the host program's station model (DRAVEVIO RobotStudio): mechanism kinematics, mechanical units, attachments, materials and look-ups by name.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectObjectCollection<T>
    {
        public bool TryGetDataDeclaration(string name, out T item) => TryGetObjectFromName(name, out item);
        public bool TryGetIrc5Controller(string name, out T item) => TryGetObjectFromName(name, out item);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum ForwardKinematicsResult { NoError, WrongNumberOfJoints }

    /// <summary>A mechanism as a serial chain: joint i turns about, or for a linear one moves along, the Z axis of its frame, which is given relative to the joint before.</summary>
    public partial class Mechanism
    {
        public List<Matrix4> JointFrames { get; } = new List<Matrix4>();
        public bool LinearJoints { get; set; }
        public Matrix4 FlangeFrame { get; set; } = Matrix4.Identity;
        public double[] JointValues { get; set; } = new double[0];
        /// <summary>The track this mechanism rides on, and its frame on the track's flange.</summary>
        public Mechanism Track { get; set; }
        public Matrix4 TrackOffset { get; set; } = Matrix4.Identity;
        public Matrix4 ModelBaseFrame => Transform.GlobalMatrix;
        public double[] GetJointValues() => (double[])JointValues.Clone();
        public Mechanism GetTrackAndOffset(out Matrix4 offset) { offset = TrackOffset; return Track; }
        /// <summary>The flange frame for the joint values, relative to the mechanism's base.</summary>
        public Matrix4 CalculateForwardKinematics(double[] jointValues, out ForwardKinematicsResult result)
        {
            var m = Matrix4.Identity;
            result = jointValues.Length < JointFrames.Count ? ForwardKinematicsResult.WrongNumberOfJoints : ForwardKinematicsResult.NoError;
            if (result != ForwardKinematicsResult.NoError) return m;
            for (int i = 0; i < JointFrames.Count; i++)
            {
                m = m.Multiply(JointFrames[i]);
                if (LinearJoints) m.TranslateLocal(0, 0, jointValues[i]); else m.RotateLocal(Axis.Z, jointValues[i]);
            }
            return m.Multiply(FlangeFrame);
        }
    }

    public partial class RsMechanicalUnit
    {
        public Mechanism Mechanism { get; set; }
    }

    public partial class RsIrc5Controller
    {
        public RsMechanicalUnit[] FindMechanicalUnitsByMechanism(Mechanism mechanism) => MechanicalUnits.Where(u => u.Mechanism == mechanism).ToArray();
    }

    public partial class RsTask
    {
        public bool IsMotionTask => Mechanism != null;
        public string EntryPoint { get; set; } = "main";
    }

    /// <summary>An object attached to another (a tool or workpiece to a mechanism's link), with its offset.</summary>
    public partial class Attachment
    {
        public ProjectObject AttachmentParent { get; set; }
        public ProjectObject AttachmentChild { get; set; }
        public Matrix4 Offset { get; set; } = Matrix4.Identity;
    }

    public partial class Station
    {
        public List<Attachment> Attachments { get; } = new List<Attachment>();
    }

    public partial class Texture
    {
        public Texture(Bitmap image) { Image = image; }
        public Bitmap Image { get; }
    }

    public partial class Material
    {
        public Material() { }
        public Material(Texture texture) { Texture = texture; }
        public Texture Texture { get; }
    }

    public partial class Part { public Material Material { get; private set; } public void SetMaterial(Material material) => Material = material; }
    public partial class Body { public Material Material { get; private set; } public void SetMaterial(Material material) => Material = material; }
    public partial class Face { public Material Material { get; private set; } public void SetMaterial(Material material) => Material = material; }

    public partial class MeshFace
    {
        public List<Vector2> TextureCoordinates { get; } = new List<Vector2>();
    }
}
