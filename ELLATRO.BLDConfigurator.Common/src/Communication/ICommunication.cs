using System.Collections.Generic;
using ELLATRO.BLDConfigurator.Common;

namespace ELLATRO.Communication
{
    /// <summary>
    /// The link to one drive. SCL commands are text answered by text up to a carriage return; ACL
    /// commands are text answered by a binary block of a known length. Callers put the RS-485
    /// address in front of a command themselves.
    /// </summary>
    public interface ICommunication
    {
        /// <summary>
        /// The port name, e.g. COM1 or /dev/ttyUSB0.
        /// </summary>
        string Address { get; set; }

        int BaudRate { get; set; }

        bool IsOpen { get; }

        /// <summary>
        /// Why the last Open failed; empty when it succeeded.
        /// </summary>
        string ErrorMessage { get; }

        string RS485Address { get; set; }

        /// <summary>
        /// The bytes that last arrived outside a command exchange.
        /// </summary>
        List<byte> ReceivedBuf { get; }

        event ReceiveDataEventHandler OnReceiveData;

        void Open();

        void Close();

        void DiscardInBuffer();

        /// <summary>
        /// Sends the command and a carriage return; returns the reply up to the carriage return,
        /// without it, or what came before the time-out.
        /// </summary>
        List<byte> ExecuteSCLCommand(string cmd, int timeoutMs = AppConst.WaitingForProcessingTimeOut);

        /// <summary>
        /// Sends the command and a carriage return; returns up to expectedLength reply bytes, or what
        /// came before the time-out. With expectedLength 0 no reply is awaited.
        /// </summary>
        List<byte> ExecuteACLCommand(string cmd, int expectedLength, int timeoutMs = AppConst.UploadDownloadTimeOut);

        /// <summary>
        /// Sends the bytes as they are; returns up to expectedLength reply bytes, or what came before
        /// the time-out.
        /// </summary>
        List<byte> ExecuteCommand(byte[] data, int expectedLength, int timeoutMs);

        /// <summary>
        /// Sends the command and a carriage return without waiting for a reply.
        /// </summary>
        void SendSCLCommand(string cmd);

        /// <summary>
        /// Sends the command and a carriage return without waiting for a reply.
        /// </summary>
        void SendACLCommand(string cmd);
    }
}
