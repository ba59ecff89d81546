// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.Controllers): the paint system's GUI socket, through which a client edits the job queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Controllers
{
    internal sealed partial class ControllerSystem
    {
        /// <summary>
        /// When task guisock declares nGuiSocketPort, listens on 127.0.0.1 at a free port written there.
        /// A line "command client number arguments" is answered "command client number 0". On pnttask's
        /// JobQueue (records [id,program,material,option,a,b,quantity]) and nJobQueueSize: 421 appends a job
        /// from "program material option a b quantity", 426 deletes job id, 427 replaces job id (the last
        /// argument) with "program material option a b quantity", 428 clears; the answer goes before the change, as the
        /// controller's program makes it on its own. It stops after a minute without a client.
        /// </summary>
        void StartGuiSocket()
        {
            ModuleState module = FindTask("guisock")?.FindModule("global");
            DataDecl port = module?.Data.FirstOrDefault(d => string.Equals(d.Name, "nGuiSocketPort", StringComparison.OrdinalIgnoreCase));
            if (port == null) return;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port.SetLiteral(((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            new Thread(() =>
            {
                try
                {
                    for (var accept = listener.AcceptTcpClientAsync(); accept.Wait(TimeSpan.FromMinutes(1)); accept = listener.AcceptTcpClientAsync())
                        new Thread(Serve) { IsBackground = true }.Start(accept.Result);
                }
                finally { listener.Stop(); }
            }) { IsBackground = true }.Start();
        }

        void Serve(object client)
        {
            using (var c = (TcpClient)client)
            using (var reader = new StreamReader(c.GetStream()))
            using (var writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" })
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length < 3) continue;
                    Teach(w[0], w[1], w.Skip(3).ToArray());
                    writer.WriteLine(string.Join(" ", w.Take(3)) + " 0");
                    EditJobQueue(w[0], w.Skip(3).ToArray());
                }
        }

        void EditJobQueue(string command, string[] args)
        {
            ModuleState qdata = FindTask("pnttask")?.FindModule("qdata");
            DataDecl queue = qdata?.Data.FirstOrDefault(d => d.Name == "JobQueue"), size = qdata?.Data.FirstOrDefault(d => d.Name == "nJobQueueSize");
            if (queue == null || size == null) return;
            var array = (ArrayData)queue.GetValue();
            List<string[]> jobs = Enumerable.Range(0, Math.Min((int)double.Parse(size.GetValue().ToString()), array.Length))
                .Select(i => array[i].ToString().Trim('[', ']').Split(',')).ToList();
            Func<string[], int> indexOf = a => jobs.FindIndex(j => j[0] == a[a.Length - 1]);
            if (command == "421" && args.Length >= 6 && jobs.Count < array.Length)
                jobs.Add(new[] { (jobs.Select(j => int.Parse(j[0])).DefaultIfEmpty(0).Max() + 1).ToString() }.Concat(args.Take(6)).ToArray());
            else if (command == "426" && args.Length > 0 && indexOf(args) >= 0) jobs.RemoveAt(indexOf(args));
            else if (command == "427" && args.Length >= 8 && indexOf(args) >= 0) jobs[indexOf(args)] = new[] { args[args.Length - 1] }.Concat(args.Take(6)).ToArray();
            else if (command == "428") jobs.Clear();
            else return;
            string empty = "[" + string.Join(",", Enumerable.Repeat("0", 7)) + "]";
            queue.SetLiteral("[" + string.Join(",", jobs.Select(j => "[" + string.Join(",", j) + "]").Concat(Enumerable.Repeat(empty, array.Length - jobs.Count))) + "]");
            size.SetLiteral(jobs.Count.ToString());
        }
    }
}
