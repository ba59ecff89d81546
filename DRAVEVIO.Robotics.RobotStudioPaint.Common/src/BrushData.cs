/*
 * Holds one brush's spray settings (distance, pitch, width, length, TCP speed as text and a
 * display brush) in plain get/set properties with no validation. A private helper reads a spray
 * distance from the tool data declared in a RAPID task, falling back to 100.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// Represents the BrushData class
    /// </summary>
    public class BrushData
    {
        int sprayDistance;
        int pitch;
        int width;
        int length;
        string tcpSpeed;
        Brush color;
        /// <summary>
        /// SprayDistance
        /// </summary>
        public int SprayDistance
        {
            get { return sprayDistance; }
            set { sprayDistance =value; }
        }

        /// <summary>
        /// Pitch
        /// </summary>
        public int Pitch
        { 
          get { return pitch; }
          set { pitch = value; }
        }

        /// <summary>
        /// Width
        /// </summary>
        public int Width
        { 
          get { return width; }
          set { width = value; }
        }

        /// <summary>
        /// Length
        /// </summary>
        public int Length
        { 
          get { return length; }
          set { length = value; }
        }

        /// <summary>
        /// TCPSpeed
        /// </summary>
        public string TCPSpeed
        { 
            get { return tcpSpeed; }
            set { tcpSpeed = value; }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        public Brush BackColor
        {
            get { return color; }
            set { color = value; }
        }

         /// <summary>
         /// The first tool data that decides wins: tool0, or a name with no underscore, returns 100
         /// at once; a name whose last underscore-separated part is all digits returns that number;
         /// any other name is skipped. Example: gun_a then gun_250 gives 250, but tool0 then
         /// gun_250 gives 100.
         /// </summary>
         private static int GetSparyDist(RsTask rsTask)
         {
             // Returned unchanged when the task declares no tool data or no tool name yields a
             // number.
             int sprayDist = 100;
             foreach (RsDataDeclaration dec in rsTask.DataDeclarations)
             {
                 if (dec is RsToolData &&
                    !dec.Name.ToLower().Equals("tool0"))
                 {
                     RsToolData tool = (RsToolData)dec;
                     if (tool.Name.Contains("_"))
                     {
                         string[] arrSprayDist = tool.Name.Split('_');
                         // The pattern allows digits only, at least one, so names such as gun_ or
                         // gun_2a never reach the conversion.
                         if (!Regex.Match(arrSprayDist[arrSprayDist.Length - 1], @"^[0-9]+$").Success)
                             continue;

                         sprayDist = Convert.ToInt32(arrSprayDist[arrSprayDist.Length - 1]);
                         return sprayDist;
                     }
                     else
                     {
                         return sprayDist;
                     }
                 }
                 else if (dec is RsToolData &&
                     dec.Name.ToLower().Equals("tool0"))
                 {
                     return sprayDist;
                 }
             }
             return sprayDist;
         }
    }
}
