/*
 * Sends drive commands over a serial port and reads back their replies, and between commands picks
 * up bytes the drive sends unasked. Each command method takes exchangeLock, writes the command,
 * then polls the port until it has the expected byte count, a carriage return or the time-out. The
 * text commands get a trailing carriage return, and ExecuteCommand sends its raw bytes as they
 * are. Open starts a background thread that takes the same lock every 50 ms, so it cannot take
 * bytes while an exchange is reading its reply. The thread moves any waiting bytes into
 * ReceivedBuf and raises OnReceiveData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using ELLATRO.BLDConfigurator.Common;

namespace ELLATRO.Communication
{
    /// <summary>
    /// The drive link over a serial port. One exchange at a time holds the port; between exchanges
    /// a background thread moves arriving bytes to ReceivedBuf and raises OnReceiveData.
    /// </summary>
    public class SerialPortCommunication : ICommunication
    {
        private readonly SerialPort port = new SerialPort();
        /// <summary>
        /// Every write and read takes this lock, including the background reader, so a reply is
        /// read only by the exchange that asked for it.
        /// </summary>
        private readonly object exchangeLock = new object();

        public event ReceiveDataEventHandler OnReceiveData;

        public string Address
        {
            get { return this.port.PortName; }
            set { this.port.PortName = value; }
        }

        public int BaudRate
        {
            get { return this.port.BaudRate; }
            set { this.port.BaudRate = value; }
        }

        public bool IsOpen
        {
            get { return this.port.IsOpen; }
        }

        public string ErrorMessage { get; private set; } = string.Empty;

        public string RS485Address { get; set; }

        public List<byte> ReceivedBuf { get; } = new List<byte>();

        public void Open()
        {
            // This is cleared on each attempt. A failed open leaves IsOpen false and starts no
            // reader thread.
            this.ErrorMessage = string.Empty;
            try
            {
                this.port.Open();
                // The thread is a background thread, so it does not keep the process alive. Its
                // loop ends once the port is closed.
                new Thread(this.ReadUnsolicited) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
            }
        }

        public void Close()
        {
            lock (this.exchangeLock)
            {
                // Taking the lock makes Close wait for a running exchange to finish.
                this.port.Close();
            }
        }

        public void DiscardInBuffer()
        {
            lock (this.exchangeLock)
            {
                this.port.DiscardInBuffer();
            }
        }

        public List<byte> ExecuteSCLCommand(string cmd, int timeoutMs = AppConst.WaitingForProcessingTimeOut)
        {
            lock (this.exchangeLock)
            {
                this.Write(cmd);
                // A length of int.MaxValue means only a carriage return or the time-out ends the
                // read. The carriage return is dropped, so "AB\r" gives 0x41, 0x42.
                return this.Read(int.MaxValue, true, timeoutMs);
            }
        }

        public List<byte> ExecuteACLCommand(string cmd, int expectedLength, int timeoutMs = AppConst.UploadDownloadTimeOut)
        {
            lock (this.exchangeLock)
            {
                this.Write(cmd);
                // Here a carriage return is kept as a data byte. On a time-out the bytes read so
                // far are returned, which may be fewer than expectedLength.
                return this.Read(expectedLength, false, timeoutMs);
            }
        }

        public List<byte> ExecuteCommand(byte[] data, int expectedLength, int timeoutMs)
        {
            lock (this.exchangeLock)
            {
                this.port.Write(data, 0, data.Length);
                return this.Read(expectedLength, false, timeoutMs);
            }
        }

        public void SendSCLCommand(string cmd)
        {
            lock (this.exchangeLock)
            {
                this.Write(cmd);
            }
        }

        public void SendACLCommand(string cmd)
        {
            lock (this.exchangeLock)
            {
                this.Write(cmd);
            }
        }

        private void Write(string cmd)
        {
            byte[] data = Encoding.ASCII.GetBytes(cmd + "\r");
            this.port.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Reads until length bytes, or with toCarriageReturn until a carriage return (not kept),
        /// or until the time-out.
        /// </summary>
        private List<byte> Read(int length, bool toCarriageReturn, int timeoutMs)
        {
            List<byte> reply = new List<byte>();
            Stopwatch watch = Stopwatch.StartNew();
            // The time-out counts from the start of the read, not from the last byte. A timeoutMs
            // of 0 returns an empty list at once.
            while (reply.Count < length && watch.ElapsedMilliseconds < timeoutMs)
            {
                if (this.port.BytesToRead == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                byte b = (byte)this.port.ReadByte();
                if (toCarriageReturn && b == '\r')
                {
                    break;
                }
                reply.Add(b);
            }
            return reply;
        }

        private void ReadUnsolicited()
        {
            while (this.port.IsOpen)
            {
                byte[] data = null;
                lock (this.exchangeLock)
                {
                    // IsOpen is checked again inside the lock because Close may have run after the
                    // loop's check.
                    if (this.port.IsOpen && this.port.BytesToRead > 0)
                    {
                        data = new byte[this.port.BytesToRead];
                        // Read may return fewer bytes than asked for, so the array is trimmed to
                        // the count actually read.
                        Array.Resize(ref data, this.port.Read(data, 0, data.Length));
                    }
                }
                if (data != null)
                {
                    // Handlers get this same list on the reader thread. The next chunk clears and
                    // refills it, so it holds only the latest chunk.
                    this.ReceivedBuf.Clear();
                    this.ReceivedBuf.AddRange(data);
                    this.OnReceiveData?.Invoke(this.ReceivedBuf);
                }
                // The thread sleeps outside the lock so that exchanges are not held up.
                Thread.Sleep(50);
            }
        }
    }
}
