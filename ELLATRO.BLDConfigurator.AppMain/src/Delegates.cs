using System.Collections.Generic;

namespace ELLATRO.BLDConfigurator.AppMain
{
    /// <summary>
    /// Hands received bytes to the window's thread.
    /// </summary>
    public delegate void BufferHandler(List<byte> data);

    /// <summary>
    /// Hands received bytes to the window's thread.
    /// </summary>
    public delegate void ByteListHandler(List<byte> data);

    /// <summary>
    /// Calls back on the window's thread.
    /// </summary>
    public delegate void NotifyHandler();

    /// <summary>
    /// Hands one line of text to the window's thread.
    /// </summary>
    public delegate void AppendLineHandler(string line);
}
