using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ELLATRO.Communication;

namespace ELLATROBLDConfigurator.Tests
{
    /// <summary>
    /// Starts stubs/drive_standin.py on a temporary path and opens a link to it at the drive's
    /// rate. The test host gets stubs/libptyshim.so through LD_PRELOAD (see the project file).
    /// </summary>
    public sealed class DriveStandIn : IDisposable
    {
        public const int Baud = 19200;
        public const int Status = 0x0205;
        public static readonly byte[] Faults = { 4, 16, 2 };

        private readonly Process process;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DriveStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Directory.CreateDirectory(this.folder);
            this.PortName = Path.Combine(this.folder, "ttyDRIVE");
            string args = string.Format("{0} {1} --baud {2} --status {3} --faults {4}", Path.Combine(root, "stubs", "drive_standin.py"), this.PortName, Baud, Status, string.Join(",", Faults));
            this.process = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(this.PortName); i++)
            {
                Thread.Sleep(50);
            }
            this.Link = CommunicationFactory.GetInstance().CreateCommunication(CommunicationFactory.CommunicationType.SerialPort);
            this.Link.Address = this.PortName;
            this.Link.BaudRate = Baud;
            this.Link.Open();
        }

        public string PortName { get; }

        public ICommunication Link { get; }

        public void Dispose()
        {
            this.Link.Close();
            this.process.Kill();
            this.process.WaitForExit();
            Directory.Delete(this.folder, true);
        }
    }
}
