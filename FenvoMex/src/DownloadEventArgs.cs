/*
 * Event data carrying a download's progress percentage, an arbitrary payload object and a
 * cancellation flag.
 */
using System;
using PCLStorage;


namespace FenvoMex
{
    public class DownloadEventArgs : EventArgs
    {
        public double CurrentPercentage { get; set; }
        public object DataObject { get; set; }
        public bool DownloadCancelled { get; set; }
    }
}
