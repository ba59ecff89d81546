// Stand-in for the host program's station model (DRAVEVIO RobotStudio): mechanism base frames, mechanical unit look-up, attachment offsets, materials and look-ups by name.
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
    public partial class Mechanism
    {
        public Matrix4 ModelBaseFrame => Transform.GlobalMatrix;
    }

    public partial class RsIrc5Controller
    {
    }

    public partial class RsTask
    {
    }

    public partial class Attachment
    {
        /// <summary>The child's frame relative to the parent.</summary>
        public Matrix4 Offset { get; set; } = Matrix4.Identity;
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
