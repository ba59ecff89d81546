namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    /// <summary>Kind of a node of the paint program browser.</summary>
    internal enum InstructionType { Program, Task, Procedure, Sequence, BeginSequence, EndSequence, PaintStroke, SetBrush, Set, PaintL, Move, Action, SupportInst }

    /// <summary>What the nodes selected together in the browser are.</summary>
    public enum SelectionListNodeType
    {
        Other, Program, Procedure, Sequence, PaintStroke, PaintL, Setbrush, MoveInstruction, ActionInstruction, SupportInstructions,
        MixedInstruction, MixedPaintStroke, MixedPaintStroke_SequenceNodes, MixedPaintStroke_SupportNodes, ExtractPart
    }

    /// <summary>The paint move instruction that a process definition file describes.</summary>
    public enum PaintMoveInstructionType { PaintL, PaintLDO, PaintC }
}
