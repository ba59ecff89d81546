/*
 * Exception whose Message returns a stored string. The parameterless constructor supplies a fixed
 * text about a type not sitting directly under the caller's type.
 */
using System;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    public class HierarchyMismatch : Exception
    {
        string message = string.Empty;

        public HierarchyMismatch(string message)
        {
            this.message = message;
        }

        public HierarchyMismatch()
        {
            message = "Type passed in parameter does not comes immediate under the type of caller object";
        }

        public override string Message
        {
            get
            {
                return message;
            }
        }
    }
}
