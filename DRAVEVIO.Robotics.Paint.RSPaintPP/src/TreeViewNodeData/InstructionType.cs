namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    /// <summary>Kind of a node of the paint program browser.</summary>
    internal enum InstructionType { Program, Task, Procedure, Sequence, BeginSequence, EndSequence, PaintStroke, SetBrush, Set, PaintL, Move, Action, SupportInst }

    /// <summary>What the nodes selected together in the browser are.</summary>
    public enum SelectionListNodeType
    {
        Other, Program, Procedure, Sequence, PaintStroke, PaintL, Setbrush, MoveInstruction, ActionInstruction, SupportInstructions,
        MixedInstruction, MixedPaintStroke, MixedPaintStroke_SequenceNodes, MixedPaintStroke_SupportNodes, ExtractPart
    }
}
