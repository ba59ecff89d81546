// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): the robot's position, which the host sets, and the GUI socket's teach commands.
using System;
using System.Linq;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Controllers
{
    internal sealed partial class ControllerSystem
    {
        static readonly string[] teachPositions = { "pHomePos", "pMtrlChPos", "pReadyPos", "pUserPos" };
        RobTarget? robot;
        string guiMaster;

        /// <summary>The host puts the robot of an open system at tool0's pose in the base frame: x, y, z in mm, then q1 to q4.</summary>
        internal static void MoveRobot(Guid id, double[] pose)
        {
            ControllerSystem s;
            lock (systems) if (!systems.TryGetValue(id, out s)) return;
            var p = new RobTarget();
            p.Trans.X = pose[0]; p.Trans.Y = pose[1]; p.Trans.Z = pose[2];
            p.Rot.Q1 = pose[3]; p.Rot.Q2 = pose[4]; p.Rot.Q3 = pose[5]; p.Rot.Q4 = pose[6];
            lock (s.Sync) s.robot = p;
        }

        /// <summary>
        /// Done before the answer. 1 gives the GUI master to the client, 2 takes it back; from the master, 210 with an index 1-4 records the robot's
        /// position as sysdata's pHomePos, pMtrlChPos, pReadyPos or pUserPos. 211 (tool teach) changes nothing: the position is tool0's.
        /// </summary>
        void Teach(string command, string client, string[] args)
        {
            int index;
            if (command == "1") guiMaster = client;
            else if (command == "2" && guiMaster == client) guiMaster = null;
            else if (command == "210" && guiMaster == client && robot != null && args.Length > 0 && int.TryParse(args[0], out index) && index >= 1 && index <= 4)
                Tasks.Select(t => t.FindModule("sysdata")).FirstOrDefault(m => m != null)?.Data.FirstOrDefault(d => d.Name == teachPositions[index - 1])?.SetLiteral(robot.ToString());
        }
    }
}
