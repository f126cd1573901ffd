namespace ELLATRO.Communication
{
    /// <summary>
    /// Raised with the link's received buffer when bytes arrive outside a command exchange.
    /// </summary>
    public delegate void ReceiveDataEventHandler(object receivedBuf);
}
