/*
 * Models one element of a paint path, which is either a paint stroke or a block of support
 * instructions, and holds the project objects that make it up. Its operations are driven by those
 * contents. AlignPaintStroke reorients the targets of the move instructions along the stroke, and
 * RemoveInstructionsFromRS takes its move and action instructions out of the station's active path
 * procedure. The spray-gun methods pass flips, rotations and target deletion on to each move
 * instruction and skip other kinds of content. The contents list starts empty in the constructor,
 * and callers fill it through PaintStrokeContents.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Paint path element
    /// </summary>
    public class PaintPathElement:PaintProjectObject
    {
        #region private members
        bool isPaintStroke;
        private PaintPath m_path;
        /// <summary>
        /// Mixed list of move and action instructions in stroke order; PaintStrokeContents returns
        /// this same list, so callers add to it directly.
        /// </summary>
        List<PaintProjectObject> paintStrokeContents;
        #endregion
        #region constructor
        public bool IsPaintStroke
        {
            get { return isPaintStroke;}
        }

        public List<PaintProjectObject> PaintStrokeContents
        {
            get{return paintStrokeContents;}
        }
        /// <summary>
        /// indicates whether path element is hidden
        /// </summary>
        public bool IsHidden
        {
            get;
            set;
        }

        /// <summary>
        /// Paint path
        /// </summary>
        public PaintPath Path
        {
            get
            {
                return m_path;
            }
           
        }
        /// <summary>
        /// creates a new instance of path element
        /// </summary>
        /// <param name="path">parent paint path</param>
        /// <param name="isPaintStroke">bool indicating whether path element is paint stroke</param>
        public PaintPathElement(PaintPath path, Boolean isPaintStroke)
        {
            paintStrokeContents = new List<PaintProjectObject>();
            this.isPaintStroke = isPaintStroke;
            // The path is stored before the ID is built because the stroke branch reads it back
            // through the Path property.
            m_path = path;
            if (!this.isPaintStroke)
            {
                Name = "Support Instructions";
                ID = Guid.NewGuid().ToString();
            }
            else
            {
                // A stroke's ID is the parent path's ID followed by one more than the path's
                // current stroke count; for example, path ID "abc" with 2 strokes gives "abc3".
                ID = Path.ID + (path.GetPaintStrokeCount() + 1);
            }
        }
        #endregion
        #region Align Paint Stroke
        /// <summary>
        /// Aligns paint stroke 
        /// </summary>
        public void AlignPaintStroke()
        {   
            // Collects the ToPoint target of each move instruction in content order; action
            // instructions contribute nothing.
            List <RsTarget> PaintStrokeTargets = new List<RsTarget>();

            foreach (PaintProjectObject obj in paintStrokeContents)
            {
                if (obj is PaintMoveInstruction)
                {
                    PaintMoveInstruction instruction = obj as PaintMoveInstruction;
                    PaintStrokeTargets.Add(instruction.ToPoint);
                }
            }
            if (PaintStrokeTargets.Count == 0) return;
            //Last target in a paintstroke
            RsTarget target = PaintStrokeTargets[PaintStrokeTargets.Count - 1];

            RsTarget target0 = PaintStrokeTargets[0];
            // The shared frame has Y running from the first target's position to the last one's, Z
            // taken from the Z column of the first target's global matrix, and X as Y cross Z, so
            // every target in the stroke ends up with the same orientation.
            Vector3 p2 = target.Transform.GlobalMatrix.Translation;
            Vector3 p1 = target0.Transform.GlobalMatrix.Translation;
            Vector3 vn = new Vector3(target0.Transform.GlobalMatrix.z.x, target0.Transform.GlobalMatrix.z.y, target0.Transform.GlobalMatrix.z.z);
            Vector3 y_n = p2.Subtract(p1);
            y_n.Normalize();
            Vector3 x_n = y_n.Cross(vn);
            x_n.Normalize();
            foreach (RsTarget trgt in PaintStrokeTargets)
            {
                // Each target keeps its own global position; the shared orientation is multiplied
                // by the inverted work-object frame because the value written to RobTarget.Frame
                // is expressed relative to the target's work object.
                Matrix4 inv_wo = trgt.WorkObject.ObjectFrame.GlobalMatrix;
                Matrix4 mtx2 = new Matrix4(x_n, y_n, vn, trgt.Transform.GlobalMatrix.Translation);
                inv_wo.InvertRigid();
                trgt.RobTarget.Frame.Matrix = inv_wo * mtx2;
            }
        }

        public void RemoveInstructionsFromRS()
        {
            // Each move or action instruction is removed from whatever path procedure is currently
            // active in the station's active task.
            foreach (PaintProjectObject obj in PaintStrokeContents)
            {
                RsInstruction toRemove = null;
                if (obj is PaintMoveInstruction)
                {
                    toRemove = (obj as PaintMoveInstruction).MoveInstruction;
                }
                else if (obj is PaintActionInstruction)
                {
                    toRemove = (obj as PaintActionInstruction).ActionInstruction;
                }
                PaintStation.Instance.Station.ActiveTask.ActivePathProcedure.Instructions.Remove(toRemove);
            }
        }
        #endregion
        #region spray gun action
        /// <summary>
        /// Flips Paint Stroke by 180 degree
        /// </summary>
        public void Flip180()
        {
            // Only move instructions are flipped and action instructions are left untouched; both
            // rotations and DeleteTargets below follow the same pattern.
            foreach (PaintProjectObject obj in paintStrokeContents)
            {
                if (obj is PaintMoveInstruction)
                {
                    (obj as PaintMoveInstruction).Flip180();
                }
            }
        }
        /// <summary>
        /// Rotates clockwise
        /// </summary>
        public void RotateClockwise()
        {
            foreach (PaintProjectObject obj in paintStrokeContents)
            {
                if (obj is PaintMoveInstruction)
                {
                    (obj as PaintMoveInstruction).RotateClockwise();
                }
            }
        }
        /// <summary>
        /// Rotate Counter Clockwise
        /// </summary>
        public void RotateCounterClockwise()
        {
            foreach (PaintProjectObject obj in paintStrokeContents)
            {
                if (obj is PaintMoveInstruction)
                {
                    (obj as PaintMoveInstruction).RotateCounterClockwise();
                }
            }
        }
        /// <summary>
        /// Deletes Targetassociated with PaintPathElement
        /// </summary>
        public void DeleteTargets()
        {
            foreach (PaintProjectObject obj in paintStrokeContents)
            {
                if (obj is PaintMoveInstruction)
                {
                    (obj as PaintMoveInstruction).DeleteTarget();
                }
            }
        }
        #endregion
    }
}
