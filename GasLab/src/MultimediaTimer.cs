namespace GasLab
{
    /// <summary>
    /// The logging timer that switchView stops when a log is opened. Nothing starts it: logging
    /// runs on logginBackgroundWorker.
    /// </summary>
    public class MultimediaTimer
    {
        public bool IsRunning { get; private set; }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
