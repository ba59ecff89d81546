/*
 * Defines a handler signature for change notifications carrying a sender and EventArgs.
 */
using System;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData
{
    public delegate void ChangedEventHandler(object sender, EventArgs e);
}
