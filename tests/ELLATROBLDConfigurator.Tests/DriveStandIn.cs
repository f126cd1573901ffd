using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ELLATRO.Communication;

namespace ELLATROBLDConfigurator.Tests
{
    /// <summary>
    /// Starts stubs/drive_standin.py on a temporary path; Link, opened on first use, talks to it at
    /// the drive's rate. A pty has room for one opener: a test that lets the program open the path
    /// leaves Link alone. The test host gets stubs/libptyshim.so through LD_PRELOAD (see the
    /// project file).
    /// </summary>
    public sealed class DriveStandIn : IDisposable
    {
        public const int Baud = 19200;
        public const int Status = 0x0205;
        public static readonly byte[] Faults = { 4, 16, 2 };

        private readonly Process process;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private ICommunication link;

        public DriveStandIn()
            : this(string.Empty)
        {
        }

        /// <param name="options">more options of the stand-in, e.g. "--block FILE"</param>
        internal DriveStandIn(string options)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Directory.CreateDirectory(this.folder);
            this.PortName = Path.Combine(this.folder, "ttyDRIVE");
            string args = string.Format("{0} {1} --baud {2} --status {3} --faults {4}", Path.Combine(root, "stubs", "drive_standin.py"), this.PortName, Baud, Status, string.Join(",", Faults)) + " " + options;
            this.process = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(this.PortName); i++)
            {
                Thread.Sleep(50);
            }
        }

        public string PortName { get; }

        public ICommunication Link
        {
            get
            {
                if (this.link == null)
                {
                    this.link = CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort);
                    this.link.Address = this.PortName;
                    this.link.BaudRate = Baud;
                    this.link.Open();
                }
                return this.link;
            }
        }

        /// <summary>
        /// Sends the stand-in a signal: STOP, and it answers nothing until CONT.
        /// </summary>
        public void Signal(string name)
        {
            Process.Start("kill", "-" + name + " " + this.process.Id).WaitForExit();
        }

        public void Dispose()
        {
            this.link?.Close();
            this.process.Kill();
            this.process.WaitForExit();
            Directory.Delete(this.folder, true);
        }
    }
}
