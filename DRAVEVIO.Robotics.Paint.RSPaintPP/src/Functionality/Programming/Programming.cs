/*
 * Fills a combo box with the distinct tool data declared across every task of a controller system,
 * then sets the selection in stages where each can override the last. The active task's active
 * tool is tried first, then the tool named by the template's paint tool, and index zero if nothing
 * was chosen. Nothing happens when the system or box is null or the system has no tasks.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming
{
    class Programming
    {

        /// <summary>
        /// This method loads all the tools in the station, into the tool control.
        /// </summary>
        /// <param name="toolControl">System combobox in which all the tool data is to be displayed.</param>
        /// <param name="system">The active controller system.</param>
        /// <param name="template">The active template, since we need to know select the correct tool for that template.</param>
        internal static void LoadTools(ComboBox toolControl, RsIrc5Controller system, DRAVEVIO.Robotics.RobotStudioPaint.Process.PaintTemplate template)
        {
            // The station is used only to find its active task in the selection pass below.
            Station station = Project.ActiveProject as Station;

            if (system != null && toolControl != null && system.Tasks.Count > 0)
            {

                //First, clear the list
                toolControl.Items.Clear();

                foreach (RsTask task in system.Tasks)
                {
                        // A tool reached through several tasks is added once, because Contains
                        // guards each Add.
                        foreach (RsDataDeclaration item in task.DataDeclarations)
                        {
                            //If the declaration is a tooldata type of data declaration, add it.
                            if (item is RsToolData && !toolControl.Items.Contains(item))
                            {
                                toolControl.Items.Add(item);
                            }
                        }
                    
                }

                // The active tool is only looked for when at least one tool was found.
                if (toolControl.Items.Count > 0)
                {
                    //Go through all the tasks one more time. Get the active tool.
                    foreach (RsTask task in system.Tasks)
                    {
                        //If the task we are currently looking at is the active task
                        //and the active tool also is in the toollist we have so far procuded, select the active tool.
                        if (task.Equals(station.ActiveTask) && toolControl.Items.Contains(task.ActiveTool))
                        {
                            // Later steps can still replace this choice when the template names a
                            // tool.
                            toolControl.SelectedItem = task.ActiveTool;
                        }

                    }
                }

                //If the template isnt null, if we are creating a new template for instance, we want to display the correct tool in the tool list.
                if (template != null)
                {

                    // The list holds only tool data, so the cast always yields a tool; the match
                    // is by exact name, stops at the first hit and replaces any active-tool
                    // choice.
                    foreach (object item in toolControl.Items)
                    {
                        RsToolData data = item as RsToolData;

                        //Check if the tool has the same name as the template's paint tool, and select it.
                        if (data.Name == template.PaintTool)
                        {
                            toolControl.SelectedItem = data;
                            break;
                        }
                    }

                }

                //If no specific tool was selected, select the first one.
                if (toolControl.SelectedItem == null)
                {
                    // Index zero is the first tool added, in task order and then declaration
                    // order.
                    toolControl.SelectedIndex = 0;
                }
            }
        }

    }
}
