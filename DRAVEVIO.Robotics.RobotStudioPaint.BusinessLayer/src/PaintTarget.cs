/*
 * Wraps a station target as either a non-joint target or a joint target and applies paint-specific
 * reorientations to it. The target kind is fixed by the constructor used, and each method branches
 * on it. Only non-joint targets are updated, rotated or report a real configuration status; for
 * joint targets these calls do nothing. Rotations are computed by PaintTargetMath from the current
 * target and written back to its global matrix, and Flip180 and the clockwise rotations turn about
 * Z by the angle held in the Rotate enum.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;
using System.Drawing.Design;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint Target
    /// </summary>
    public class PaintTarget : PaintProjectObject
    {
        const String _keyRobotConfiguration = "KEY_ROBOT_CONFIGURATION";
        #region private members
		private RsTarget m_target;
        private RsJointTarget m_jointTarget;
		/// <summary>
		/// Set once by the constructor; decides whether the methods below act or do nothing.
		/// </summary>
		private TargetType type;
        #endregion
        /// <summary>
        /// create new paint target of non joint type
        /// </summary>
        /// <param name="target">associated target</param>
        public PaintTarget(RsTarget target)
            : base(target)
        {
            m_target = target;
            type = TargetType.NonJoint;
        }
        /// <summary>
        /// create new paint target of joint type
        /// </summary>
        /// <param name="target">associated target</param>
        public PaintTarget(RsJointTarget target)
            : base(target)
        {
            m_jointTarget = target;
            type = TargetType.Joint;
        }
        public RsTarget Target
        {
            // Reads the wrapped object through the base ProjectObject with an as cast, so it is
            // null when that object is not an RsTarget; JointTarget below works the same way.
            get { return ProjectObject as RsTarget; }
        }
        /// <summary>
        /// gets type of target. joint or non joint
        /// </summary>
        public TargetType Type
        {
            get
            {
                return type;
            }
        }

        public RsJointTarget JointTarget
        {
            get { return ProjectObject as RsJointTarget; }
        }

        /// <summary>
        /// This is a property despite the Get prefix, and it is recomputed on each read.
        /// </summary>
        public ConfigurationStatus GetConfigurationStatus
        {
            get
            {
                ConfigurationStatus configStatus = new ConfigurationStatus();
                switch(type)
                {
                    case TargetType.NonJoint:
                        // A missing target or robtarget yields a default ConfigurationStatus
                        // instead of throwing, and joint targets also get the default.
                        if (m_target == null) return new ConfigurationStatus();
                        RsRobTarget robTarget = m_target.RobTarget;
                        if (robTarget == null) return new ConfigurationStatus();
                        return robTarget.ConfigurationStatus;
                    case TargetType.Joint:
                        break;
                    default:
                        break;
                }
                return configStatus;
            }
        }

        /// <summary>
        /// Updates associated target
        /// </summary>
        /// <param name="refFrame">matrix4</param>
        /// <param name="offset">vector3</param>
        /// <param name="angleXYS">vector3</param>
        public void UpdateTarget(Matrix4 refFrame,Vector3 offset,Vector3 angleXYS)
        {
            switch (type)
            {
                case TargetType.NonJoint:
                    RsTarget target = Target;
                    // A PaintTargetMath built on refFrame receives the offset and angles and then
                    // updates the target it is given.
                    PaintTargetMath tm = new PaintTargetMath(refFrame);
                    tm.Offset = offset;
                    tm.AngleXYS = angleXYS;
                    tm.UpdateTarget(target);
                    break;
                case TargetType.Joint:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rotate Target Around X axis
        /// </summary>
        /// <param name="angle">rotation angle</param>
        public void RotateTargetAroundX(double angle)
        {
            switch (type)
            {
                case TargetType.NonJoint:
                    RsTarget target = Target;
                    PaintTargetMath ptm = new PaintTargetMath(target);
                    // Callers pass degrees; the value is converted to radians before
                    // PaintTargetMath builds the rotated matrix, which replaces the target's
                    // global matrix. The Y and Z variants below follow the same steps.
                    double rotationangle = Globals.DegToRad(angle);
                    Matrix4 newTargetMatrix = ptm.RotateTargetAroundX(rotationangle);
                    target.Transform.GlobalMatrix = newTargetMatrix;
                    break;
                case TargetType.Joint:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rotate Target Around Y axis
        /// </summary>
        /// <param name="angle">rotation angle</param>

        public void RotateTargetAroundY(double angle)
        {
            switch (type)
            {
                case TargetType.NonJoint:
                    RsTarget target = Target;
                    PaintTargetMath ptm = new PaintTargetMath(target);
                    double rotationangle = Globals.DegToRad(angle);
                    Matrix4 newTargetMatrix = ptm.RotateTargetAroundY(rotationangle);
                    target.Transform.GlobalMatrix = newTargetMatrix;
                    break;
                case TargetType.Joint:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rotate Target Around Z axis
        /// </summary>
        /// <param name="angle">rotation angle</param>
        public void RotateTargetAroundZ(double angle)
        {
            switch (type)
            {
                case TargetType.NonJoint:
                    RsTarget target = Target;
                    PaintTargetMath ptm = new PaintTargetMath(target);
                    double rotationangle = Globals.DegToRad(angle);
                    Matrix4 newTargetMatrix = ptm.RotateTargetAroundZ(rotationangle);
                    target.Transform.GlobalMatrix = newTargetMatrix;
                    break;
                case TargetType.Joint:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Flips Target Around Z axis by 180 degree
        /// </summary>
        public void Flip180()
        {
            // The angle in degrees is the integer value of the Rotate enum member; the round trip
            // through a string leaves it unchanged.
            String flipAngle = Convert.ToInt32(Rotate.FLIP180).ToString();
            int angle = Convert.ToInt32(flipAngle);
            RotateTargetAroundZ(angle);
        }
        /// <summary>
        /// Rotates Target Around Z axis 
        /// </summary>
        public void RotateClockwise()
        {
            // Same conversion as Flip180, using the CLOCKWISE member; all three rotations have no
            // effect on joint targets because RotateTargetAroundZ ignores them.
            String rotateAngle = Convert.ToInt32(Rotate.CLOCKWISE).ToString();
            int angle = Convert.ToInt32(rotateAngle);
            RotateTargetAroundZ(angle);
        }
        /// <summary>
        /// Rotate Target Around Z axis 
        /// </summary>
        public void RotateCounterClockwise()
        {
            String rotateAngle = Convert.ToInt32(Rotate.COUNTERCLOCKWISE).ToString();
            int angle = Convert.ToInt32(rotateAngle);
            RotateTargetAroundZ(angle);
        }
    }
}
