/*
 * Tracks one RsTarget against a selectable reference frame, so its pose can be shown and edited in
 * that frame. The constructor records the target's local and global matrices and, when a station
 * is active, its pose relative to the UCS, the active tool and the workobject. These snapshots are
 * not updated later and act as the baseline for GetOffset and for restoring in Execute.
 * SetActiveTransform picks the reference transform, GetAllValues expresses the target in it, and
 * Execute turns entered values back into a global matrix.
 */
using System;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class TargetTransformationRS
    {
        private RsTarget m_target = null;

        private Transform m_currentTransform = null;
        /// <summary>
        /// Field initializers run before the constructor body, so the station that is active at
        /// construction is the one used for the whole life of this object.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.Station stn = (DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation);

        /// <summary>
        /// The snapshots must be taken before any Execute call moves the target, because they
        /// record its starting pose. The starting reference then follows the station-wide
        /// ActiveTransformIndex.
        /// </summary>
        public TargetTransformationRS(RsTarget target)
        {
            m_target = target;
            RefLocalMatrix = m_target.ReferenceFrame.Matrix;
            RefGlobalMatrix = m_target.Transform.GlobalMatrix;
            // With no active station, the three relative snapshots are skipped and keep their
            // default value.
            if (stn != null)
            {
                RefUserDefinedMatrix = m_target.Transform.GetRelativeTransform(stn.UCS);
                RefToolMatrix = m_target.Transform.GetRelativeTransform(stn.ActiveTask.ActiveTool.Frame);
                RefWorkobjectMatrix = m_target.Transform.GetRelativeTransform(m_target.WorkObject.ObjectFrame);
            }
            SetActiveTransform(PaintStation.Instance.ActiveTransformIndex);
        }


        public RsTarget Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public Transform CurrentTransform
        {
            get { return this.m_currentTransform; }
            set { m_currentTransform = value; }
        }

        public ReferenceFrame CurrentFrame { get; set; }
        public Matrix4 RefLocalMatrix { get; set; }
        public Matrix4 RefGlobalMatrix { get; set; }
        public Matrix4 RefUserDefinedMatrix { get; set; }
        public Matrix4 RefToolMatrix { get; set; }
        public Matrix4 RefWorkobjectMatrix { get; set; }

        /// <summary>
        /// Index mapping: 0 is the target's own transform (Local), 1 is the station (Global), 2 is
        /// the workobject frame and 3 is the UCS. Any other index leaves CurrentTransform and
        /// CurrentFrame as they were.
        /// </summary>
        public void SetActiveTransform(int index)
        {

            switch (index)
            {
                case 0:
                    CurrentTransform = this.Target.Transform;
                    CurrentFrame = ReferenceFrame.Local;
                    break;

                case 1:

                    CurrentTransform = this.stn.Transform;
                    CurrentFrame = ReferenceFrame.Global;
                    break;

                case 2:
                    CurrentTransform = this.m_target.WorkObject.ObjectFrame;
                    CurrentFrame = ReferenceFrame.Workobject;
                    break;

                case 3:
                    CurrentTransform = this.stn.UCS;

                    CurrentFrame = ReferenceFrame.UCS;
                    break;
            }
        }
        /// <summary>
        /// Unlike the index overload, this one also covers Tool. Unlisted frames leave the current
        /// selection unchanged.
        /// </summary>
        public void SetActiveTransform(ReferenceFrame frame)
        {
            switch (frame)
            {
                case ReferenceFrame.Global:
                    CurrentTransform = this.stn.Transform;
                    CurrentFrame = ReferenceFrame.Global;
                    break;
                case ReferenceFrame.Local:
                    CurrentTransform = this.Target.Transform;
                    CurrentFrame = ReferenceFrame.Local;
                    break;
                case ReferenceFrame.Tool:
                    CurrentTransform = this.stn.ActiveTask.ActiveTool.Frame;
                    CurrentFrame = ReferenceFrame.Tool;
                    break;
                case ReferenceFrame.UCS:
                    CurrentTransform = this.stn.UCS;
                    CurrentFrame = ReferenceFrame.UCS;
                    break;
                case ReferenceFrame.Workobject:
                    CurrentTransform = this.m_target.WorkObject.ObjectFrame;
                    CurrentFrame = ReferenceFrame.Workobject;
                    break;

            }
        }

        /// <summary>
        /// If the target has no transform, the freshly constructed Matrix4 is returned instead of a
        /// converted one.
        /// </summary>
        internal Matrix4 GetAllValues()
        {

            Matrix4 matrix = new Matrix4();

            Transform objectTrf = m_target.Transform;
            if (objectTrf != null)
            {
                matrix = GetMatrixInReference(objectTrf);
            }
            return matrix;
        }
        /// <summary>
        /// Returns inverse(reference) × target global. For example, a reference translated by
        /// (100,0,0) with no rotation and a target at (150,20,0) give (50,20,0). With no current
        /// transform, the identity is used, so the global matrix comes back unchanged.
        /// </summary>
        private Matrix4 GetMatrixInReference(Transform objectTrf)
        {
            Matrix4 refMatrix = CurrentTransform != null ? CurrentTransform.GlobalMatrix.Inverse() : Matrix4.Identity;
            Matrix4 globalMatrix = objectTrf != null ? objectTrf.GlobalMatrix : Matrix4.Identity;
            return refMatrix * globalMatrix;
        }

        /// <summary>
        /// The translation and orientation are read as values in the current reference and are
        /// converted to global before they are applied.
        /// </summary>
        internal void Execute(Vector3 translation, Vector3 orientation)
        {
            ApplyPosition(m_target.Transform, translation, orientation);
        }


        /// <summary>
        /// In the Local frame, the entered values are ignored and the target is reset toward the
        /// constructor's global snapshot. Position restores only the translation, Rotation restores
        /// only the orientation, and All restores both. Any other frame applies the entered values
        /// through the current reference.
        /// </summary>
        internal void Execute(Vector3 translation, Vector3 orientation, ReferenceFrame frame, ControlType controlType)
        {
            if (frame == ReferenceFrame.Local)
            {
                if (controlType == ControlType.Position)
                {
                    // The new matrix combines the snapshot translation with the target's present
                    // rotation, so only the position is undone.
                    Matrix4 mat1 = Matrix4.Identity;
                    mat1.Translation = RefGlobalMatrix.Translation;
                    mat1.EulerZYX = m_target.Transform.GlobalMatrix.EulerZYX;
                    m_target.Transform.GlobalMatrix = mat1;
                }
                if (controlType == ControlType.Rotation)
                {
                    Matrix4 mat1 = Matrix4.Identity;
                    mat1.Translation = m_target.Transform.GlobalMatrix.Translation;
                    mat1.EulerZYX = RefGlobalMatrix.EulerZYX;
                    m_target.Transform.GlobalMatrix = mat1;

                }
                if (controlType == ControlType.All)
                {
                    m_target.Transform.GlobalMatrix = RefGlobalMatrix;
                }
            }
            else
            {
                ApplyPosition(m_target.Transform, translation, orientation);
            }
        }

        /// <summary>
        /// It computes the global matrix and apply it to the passed transform
        /// </summary>
        /// <param name="trf">The transform where the computed global matrix must be applyed.</param>
        /// <param name="translation">The new traslation.</param>
        /// <param name="orientation">The new rotation.</param>
        private void ApplyPosition(Transform trf, Vector3 translation, Vector3 orientation)
        {
            trf.GlobalMatrix = GetGlobalResult(translation, orientation);
        }

        /// <summary>
        /// The translation is set first and EulerZYX second on an identity matrix, so the result is
        /// a pure pose in the reference frame before conversion.
        /// </summary>
        private Matrix4 GetGlobalResult(Vector3 translation, Vector3 orientation)
        {
            Matrix4 matrix = Matrix4.Identity;
            matrix.Translation = translation;
            matrix.EulerZYX = orientation;
            return GetGlobalMatrixFromReference(matrix);
        }
        /// <summary>
        /// This inverts GetMatrixInReference by computing reference global × mat. For example, a
        /// reference at (100,0,0) and a value of (50,20,0) give the global (150,20,0). With no
        /// current transform, mat is returned as is.
        /// </summary>
        public virtual Matrix4 GetGlobalMatrixFromReference(Matrix4 mat)
        {
            if (CurrentTransform == null)
                return mat;
            else

                return CurrentTransform.GlobalMatrix * mat;
        }

        /// <summary>
        /// Offsets are component-wise differences from the snapshot for the chosen frame. For
        /// example, a display translation of (120,0,0) against a RefToolMatrix translation of
        /// (100,0,0) gives (20,0,0). Euler angles are subtracted per axis rather than composed as
        /// rotations. Local ignores CurrentDisplayMatrix and compares the target's current
        /// ReferenceFrame matrix with RefLocalMatrix. Unmatched frames return the freshly
        /// constructed vectors.
        /// </summary>
        internal Tuple<Vector3, Vector3> GetOffset(ReferenceFrame CurrentReferenceFrame, Matrix4 CurrentDisplayMatrix)
        {
            Vector3 translation = new Vector3();
            Vector3 orientation = new Vector3();

            if (CurrentReferenceFrame == ReferenceFrame.Global)
            {
                translation = (CurrentDisplayMatrix.Translation - RefGlobalMatrix.Translation);
                orientation = (CurrentDisplayMatrix.EulerZYX - RefGlobalMatrix.EulerZYX);
            }
            else if (CurrentReferenceFrame == ReferenceFrame.Local)
            {
                translation = (m_target.ReferenceFrame.Matrix.Translation - RefLocalMatrix.Translation);
                orientation = (m_target.ReferenceFrame.Matrix.EulerZYX - RefLocalMatrix.EulerZYX);
            }
            if (CurrentReferenceFrame == ReferenceFrame.Tool)
            {
                translation = (CurrentDisplayMatrix.Translation - RefToolMatrix.Translation);
                orientation = (CurrentDisplayMatrix.EulerZYX - RefToolMatrix.EulerZYX);
            }
            if (CurrentReferenceFrame == ReferenceFrame.UCS)
            {
                translation = (CurrentDisplayMatrix.Translation - RefUserDefinedMatrix.Translation);
                orientation = (CurrentDisplayMatrix.EulerZYX - RefUserDefinedMatrix.EulerZYX);
            }
            if (CurrentReferenceFrame == ReferenceFrame.Workobject)
            {
                translation = (CurrentDisplayMatrix.Translation - RefWorkobjectMatrix.Translation);
                orientation = (CurrentDisplayMatrix.EulerZYX - RefWorkobjectMatrix.EulerZYX);
            }

            return new Tuple<Vector3, Vector3>(translation, orientation);
        }
    }
}
