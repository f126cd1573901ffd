using System.Text;
using ELLATRO.BLDConfigurator.Common;

namespace ELLATRO.Communication
{
    /// <summary>
    /// SCL exchanges that return the reply as text.
    /// </summary>
    public static class CommunicationHelper
    {
        /// <summary>
        /// Returns the reply's text after its first '=', the whole reply when it has none, or an
        /// empty string when nothing came back.
        /// </summary>
        public static string ExecuteSCLCommandWithResponse(ICommunication communication, string cmd, int timeoutMs = AppConst.WaitingForProcessingTimeOut)
        {
            string reply = Encoding.ASCII.GetString(communication.ExecuteSCLCommand(cmd, timeoutMs).ToArray());
            int index = reply.IndexOf('=');
            return index < 0 ? reply : reply.Substring(index + 1);
        }

        /// <summary>
        /// As ExecuteSCLCommandWithResponse; data is not sent.
        /// </summary>
        public static string ExecuteSCLCommandWithData(ICommunication communication, string cmd, string data, int timeoutMs = AppConst.WaitingForProcessingTimeOut)
        {
            return ExecuteSCLCommandWithResponse(communication, cmd, timeoutMs);
        }
    }
}
