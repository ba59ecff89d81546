/*
 * Sends a numbered operation, with user, password and remote user, to a WCF control service hosted
 * inside RobotStudio, and prints the service's reply message. Main first reads the executable path
 * and startup add-in from the app settings into static fields, then parses the command-line
 * options. For every operation except 5, it makes sure a process named RobotStudio is running,
 * starting one from the configured path if not, and then polls ReadyForCommand until the service
 * answers. Only then is the PaintData sent with SendOperation.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using NDesk.Options;
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;

namespace PaintShopFloorCmd
{
    internal class Program
    {
        // RobotStudio Installation paths may vary depending
        // on the installation type, this is why we use a config file for this

        private static string ROBOTSTUDIO_PATH = string.Empty;
        /// <summary>
        /// Passed to RobotStudio as the /defaultpowerpac argument; it stays empty when the
        /// StartupAddin setting is blank or absent.
        /// </summary>
        private static string STARTUP_ADDIN = string.Empty;



        private static void Main(string[] args)
        {


            // Must run before the launch, because StartRobotStudio reads the static fields this
            // fills.
            ReadAppConfiguration();
            LaunchFromCommandLine(args);
        }

        private static void ReadAppConfiguration()
        {
            // A blank or missing setting leaves the field empty; an empty path then fails
            // File.Exists in StartRobotStudio.
            var path = ConfigurationManager.AppSettings["RobotStudioPath"];
            var addin = ConfigurationManager.AppSettings["StartupAddin"];
            if (!string.IsNullOrWhiteSpace(path))
            {
                ROBOTSTUDIO_PATH = path;
            }

            if (!string.IsNullOrWhiteSpace(addin))
            {
                STARTUP_ADDIN = addin;
            }
        }

        private static void LaunchFromCommandLine(string[] args)
        {
            // Operation 2 is used when -o is not given.
            int operation = 2;
            string user = null;
            string password = null;
            string remoteUser = null;
            bool show_help = false;

            // The "=" suffix marks options that take a value. The typed (int v) handler makes a
            // non-integer operation value raise OptionException during Parse.
            var p = new OptionSet
            {
                {"o|operation=", "the {number} of the operation you want to do\n" +
                                 " 2 = Set RobotStudio topmost\n" +
                                 "3 = clear RobotStudio topmost\n" +
                                 "5 = logout user\n" +
                                 "6 = Change remote user\n"+
                                 "99 = Close RobotStudio",
                                (int v) => operation = v},
                {"u|user=", "ShopFloor user to login",
                                v => user = v},
                {"up|userPassword=", "Password of ShopFloor user to login",
                                v => password = v},
                {"ur|remoteUser=", "Remote user, username that will show up in the changelog",
                                v=> remoteUser=v},

                {"h|help", "show this message and exit",
                                v => show_help = v != null},
            };

            List<string> extra;
            try
            {
                extra = p.Parse(args);
            }
            catch (OptionException e)
            {
                Console.Write("PaintShopFloorCmd: ");
                Console.WriteLine(e.Message);
                ForHelp();
                return;
            }

            // Leftover arguments that match no option stop the program with a hint instead of
            // being ignored.
            if (extra.Count > 0)
            {
                ForHelp();
                return;
            }

            if (operation == -1 && MissingUserAndPassword(user, password))
            {
                Console.WriteLine("Need to provide a operation, username and password");
                show_help = true;
            }

            if (show_help)
            {
                ShowHelp(p);
                return;
            }

            // Operation 5 goes straight to the service without checking that RobotStudio is
            // running or ready.
            if (operation != 5 )
            {
                if (!RoboStudioRunning())
                {
                    if (!StartRobotStudio())
                    {
                        return;
                    }
                }

                if (!WaitForRobotStudioPowerPacToBeReady())

                {
                    Console.WriteLine(
                        "Could not find the Control Service running in RobotStudio. " +
                        "Check 'RobotStudio.exe.config' for StartCmdControlService set to 'True' ");
                    return;
                }
            }
            SendData2Service(operation, user, password, remoteUser);
        }

        private static void SendData2Service(int operation, string user, string password, string remoteUser)
        {
            // The parameterless constructor takes its binding and address from the single
            // IControlService endpoint in the config file.
            var client = new ControlServiceClient();
            var operationData = new PaintData
            {
                Operation = operation,
                User = user,
                Password = password,
                RemoteUser = remoteUser
            };

            try
            {
                var returnData = client.SendOperation(operationData);
                Console.WriteLine(returnData.Message);
            }
            catch(Exception error)
            {
                Console.WriteLine(error.Message);
                Console.WriteLine(error.StackTrace);
            }
            finally
            {
                try
                {
                    // Close on a faulted channel throws, so a faulted client is aborted instead.
                    // Close can also fail on its own, and the catch then aborts.
                    if (client.State == CommunicationState.Faulted)
                        client.Abort();
                    else
                        client.Close();
                }
                catch (Exception)
                {
                    client.Abort();
                }
            }
        }

        private static bool MissingUserAndPassword(string user, string password)
        {
            return user == null || password == null;
        }

        private static bool WaitForRobotStudioPowerPacToBeReady()
        {
            // The counter i is shared by the outer retry loop and the inner polling loop. Every
            // failure or poll raises it.
            var client = new ControlServiceClient();
            var ready = false;
            var i = 0;

            while (!ready)
            {
                // Each failure adds one to i. If the endpoint is never found, that takes about 11
                // tries at 100 ms each, roughly 1.1 s, before returning false. Once i passes 10,
                // any exception ends the wait.
                if (i > 10)
                    return false;

                // A faulted channel cannot be reused, so it is discarded and a fresh client is
                // created for the next attempt.
                if (client.State == CommunicationState.Faulted)
                {
                    client.Abort();
                    client = new ControlServiceClient();
                }

                try
                {
                    while (!ready)
                    {
                        ready = client.ReadyForCommand();

                        // While the service answers but reports not ready, polling goes on every
                        // 100 ms until i passes 200, about 20 s in total.
                        if (i > 200)
                        {
                            return false;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                }
                catch (EndpointNotFoundException)
                {

                    i++;
                    Thread.Sleep(100);
                }
                catch (ConfigurationErrorsException ce)
                {
                    // Config and communication errors are counted without sleeping, so repeated
                    // ones use up the retry budget quickly.
                    Console.WriteLine(ce.Message);
                    Console.WriteLine("There are errors in the config file");
                    i++;
                }
                catch (CommunicationException ce)
                {
                    Console.WriteLine(ce.Message);
                    Console.WriteLine("Error trying to contact RobotStudio, please try again");
                    i++;
                }
                catch (TimeoutException)
                {
                    i++;
                    Thread.Sleep(100);
                }

            }

            client.Close();
            return true;

        }

        private static bool RoboStudioRunning()
        {
            // Any process whose name begins with RobotStudio counts as running, so the service
            // itself is not checked here.
            return Process.GetProcesses().Where(p => p.ProcessName.StartsWith("RobotStudio")).Count() > 0;
        }

        private static bool StartRobotStudio()
        {
            try
            {
                if (!File.Exists(ROBOTSTUDIO_PATH))
                {
                    Console.WriteLine("Could not find file at: {0}", ROBOTSTUDIO_PATH);
                    return false;
                }

                // The add-in name is quoted so that a name containing spaces stays a single
                // argument.
                string arguments = $" /defaultpowerpac:\"{STARTUP_ADDIN}\"";
                var psi = new ProcessStartInfo
                {
                    FileName = ROBOTSTUDIO_PATH,
                    Arguments = arguments,
                    UseShellExecute = true
                };

                var robotStudio = Process.Start(psi);
                if (robotStudio == null)
                    return false;

                // WaitForInputIdle blocks until the new process's message loop is idle and returns
                // its result. A process without a graphical interface throws instead, and the
                // catch turns that into false.
                return robotStudio.WaitForInputIdle();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                return false;
            }
        }

        private static void ForHelp()
        {
            Console.WriteLine("Try `PaintShopFloorCmd --help' for more information.");
        }

        private static void ShowHelp(OptionSet p)
        {
            Console.WriteLine("Usage: PaintShopFloorCmd [OPTIONS]+");
            Console.WriteLine("Options:");
            // Lists each option with its description, as set in the OptionSet built in
            // LaunchFromCommandLine.
            p.WriteOptionDescriptions(Console.Out);
        }
    }
}
