using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ELLATRO.Utility
{
    /// <summary>
    /// Waiting on the calling thread.
    /// </summary>
    public static class TimeHelper
    {
        /// <summary>
        /// Waits ms milliseconds; with doEvents the window messages keep being handled meanwhile.
        /// </summary>
        public static void Delay(int ms, bool doEvents)
        {
            if (!doEvents)
            {
                Thread.Sleep(ms);
                return;
            }
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }
    }
}
