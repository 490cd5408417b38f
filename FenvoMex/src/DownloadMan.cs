/*
 * Describes download jobs and keeps them in a first-in, first-out queue. DownloadQueue only holds
 * that queue, which callers can read or replace through JobQueue, and it resolves the platform's
 * IVideoManager when it is constructed.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Http;

using Xamarin.Forms;


namespace FenvoMex {
    public class DownloadJob {
        public int Id { get; set; }

        public string Url { get; set; }

        public string LocalFile { get; set; }
    }

    public class DownloadQueue {
        private IVideoManager VideoManager { get; set; }

        Queue<DownloadJob> _jobQueue = new Queue<DownloadJob>();
        public Queue<DownloadJob> JobQueue { get { return _jobQueue; } set { _jobQueue = value; } }

        public DownloadQueue() {
            VideoManager = DependencyService.Get<IVideoManager>();
        }
    }
}
