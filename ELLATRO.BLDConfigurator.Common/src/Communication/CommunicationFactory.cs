/*
 * Hands out one shared factory through GetInstance, and its CreateCommunication makes a new
 * serial-port link on each call.
 */
namespace ELLATRO.Communication
{
    /// <summary>
    /// Makes the link for a kind of connection.
    /// </summary>
    public class CommunicationFactory
    {
        private static readonly CommunicationFactory instance = new CommunicationFactory();

        public enum CommunicationType
        {
            SerialPort
        }

        public static CommunicationFactory GetInstance()
        {
            return instance;
        }

        public ICommunication CreateCommunication(CommunicationType type)
        {
            // Whatever type is passed, a SerialPortCommunication is returned, and SerialPort is
            // the enum's only member.
            return new SerialPortCommunication();
        }
    }
}
