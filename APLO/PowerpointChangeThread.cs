using System.Threading;

namespace WelteVan.Lite
{
    /// <summary>
    /// The background thread that follows a presentation's PowerPoint file while
    /// it is being edited; Main stops it when the presentation is deleted.
    /// </summary>
    public class PowerpointChangeThread
    {
        private Thread worker;

        public PowerpointChangeThread(ThreadStart work)
        {
            worker = new Thread(work);
            // Marked background so an unfinished watch never keeps the process alive; callers must
            // start Worker.
            worker.IsBackground = true;
        }

        public Thread Worker
        {
            get { return worker; }
        }
    }
}
