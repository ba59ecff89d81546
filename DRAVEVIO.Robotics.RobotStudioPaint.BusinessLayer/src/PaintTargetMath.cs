using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// A target's frame given as an offset and three angles (about X, about Y and the spin about Z,
    /// in radians) in a reference frame, which is the target's parent frame when built from a target.
    /// </summary>
    public class PaintTargetMath
    {
        private readonly Matrix4 _refFrame;

        public PaintTargetMath(Matrix4 refFrame)
        {
            _refFrame = refFrame;
        }

        public PaintTargetMath(RsTarget target)
        {
            Matrix4 local = target.Transform.Matrix;
            _refFrame = target.Transform.GlobalMatrix * local.Inverse();
            Offset = local.Translation;
            AngleXYS = local.EulerZYX;
        }

        public Vector3 Offset { get; set; }

        public Vector3 AngleXYS { get; set; }

        public Matrix4 GlobalMatrix => _refFrame * new Matrix4(Offset, AngleXYS);

        public void UpdateTarget(RsTarget target)
        {
            target.Transform.GlobalMatrix = GlobalMatrix;
        }

        public Matrix4 RotateTargetAroundX(double angle) => Rotate(Axis.X, angle);

        public Matrix4 RotateTargetAroundY(double angle) => Rotate(Axis.Y, angle);

        public Matrix4 RotateTargetAroundZ(double angle) => Rotate(Axis.Z, angle);

        private Matrix4 Rotate(Axis axis, double angle)
        {
            Matrix4 matrix = GlobalMatrix;
            matrix.RotateLocal(axis, angle);
            return matrix;
        }
    }
}
