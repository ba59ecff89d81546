using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    /// <summary>Reads the controller's job queue on the thread of the job queue window.</summary>
    public delegate void JobQueueHandler(Controller virtualController);

    /// <summary>
    /// Client of the controller's GUI socket: each command is one text line, and ExecuteCommand waits
    /// for the controller's one-line answer.
    /// </summary>
    public class JobQueueCommand
    {
        private readonly IPEndPoint _endPoint;
        private TcpClient _client;
        private StreamReader _reader;
        private StreamWriter _writer;

        public JobQueueCommand(IPAddress address, int port)
        {
            _endPoint = new IPEndPoint(address, port);
        }

        public bool Connected
        {
            get { return _client != null && _client.Connected; }
        }

        public void Connect()
        {
            _client = new TcpClient();
            _client.Connect(_endPoint);
            NetworkStream stream = _client.GetStream();
            _reader = new StreamReader(stream);
            _writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
        }

        /// <summary>Sends a command without waiting for an answer.</summary>
        public void SendCommand(string command)
        {
            _writer.WriteLine(command);
        }

        /// <summary>
        /// Sends a command and returns the controller's answer. A failed exchange closes the
        /// connection before the exception goes on, as the callers disconnect only after an answer.
        /// </summary>
        public string ExecuteCommand(string command)
        {
            try
            {
                SendCommand(command);
                return _reader.ReadLine();
            }
            catch
            {
                Disconnect();
                throw;
            }
        }

        public void Disconnect()
        {
            if (_client != null)
                _client.Close();
            _client = null;
        }
    }
}
