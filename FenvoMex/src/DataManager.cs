/*
 * Adds HTTP helpers for offline course media to the shell DataManager. One reads only the response
 * headers to report a file's size in megabytes; the other streams a file into a PCLStorage folder.
 * Progress goes out through the DownloadEvent delegate with the caller's dataObject attached, so a
 * subscriber can find the view the download belongs to. Cancellation is checked between chunks
 * through the caller's CancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Bravatec.Xamarin.Forms;
using PCLStorage;
using SQLite;
using System.Net.Http;
using Bravatec.Xamarin.Shell;
using System.ComponentModel;

namespace FenvoMex
{
	public class DataManager : Bravatec.Xamarin.Shell.DataManager
	{

        /// <summary>
        /// A public delegate field rather than an event, so handlers are added with += and removed
        /// with -=; MIRIVOCourses does both around its page lifetime.
        /// </summary>
        public EventHandler<DownloadEventArgs> DownloadEvent;

        public void OnDownloadEvent(object sender, DownloadEventArgs args)
        {
            DownloadEvent?.Invoke(sender, args);
        }

		public DataManager(string sessionId,
		                        Bravatec.Xamarin.Shell.Options options,
		                        MultiUserExtended multiUser,
		                        Bravatec.Xamarin.Forms.Single singleUser,
		                        DataAccess dataAccess = null) : base(sessionId, options, multiUser, singleUser, dataAccess)
		{
		}

		//------------------------------------------------------------------------------------------
        public async Task<string> GetDownloadSize(string url)
        {
            // Reads only the headers, so the body is never fetched. Size is ContentLength / 1024 /
            // 1024 rounded to two places: 1,572,864 bytes gives "1.5MB", and a missing length
            // converts to 0 and gives "0MB". A non-success status throws.
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                response.EnsureSuccessStatusCode();
                return Math.Round(Convert.ToDouble(response.Content.Headers.ContentLength) / 1024 / 1024, 2).ToString() +"MB";
            }
        }

		//------------------------------------------------------------------------------------------
        public async Task<string> DownloadFileAsync(IFolder folder, string url, string fileName, CancellationTokenSource cts, object dataObject = null)
        {
            bool isMoreToRead;
            int read;
            long totalReads;
            double totalRead = 0;
            Stream fs;

            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                response.EnsureSuccessStatusCode();
                long? contentLength = response.Content.Headers.ContentLength;
                // ReplaceExisting overwrites a file of the same name, so a repeated download
                // starts from an empty file.
                IFile file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                using (Stream contentStream = await response.Content.ReadAsStreamAsync())
                using (fs = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite, cts.Token))
                {
                    totalReads = 0;
                    var buffer = new byte[4096];
                    isMoreToRead = true;
                    do
                    {
                        // Each read takes up to 4096 bytes. A read of 0 marks the end of the
                        // stream and ends the loop.
                        read = await contentStream.ReadAsync(buffer, 0, buffer.Length);
                        if (0 == read)
                        {
                            isMoreToRead = false;
                        }
                        else
                        {
                            await fs.WriteAsync(buffer, 0, read);
                            totalRead += read;
                            totalReads++;

                            // Raised after every chunk. Percent is bytes so far over
                            // Content-Length: 1,048,576 of 4,194,304 gives 25. With no length or a
                            // zero length it is 0.
                            OnDownloadEvent(this, new DownloadEventArgs()
                            {
                                CurrentPercentage = contentLength.GetValueOrDefault() > 0 ? Math.Round((totalRead / contentLength.Value) * 100) : 0,
                                DataObject = dataObject,
                                DownloadCancelled = cts.IsCancellationRequested
                            });
                        }
                    } while (isMoreToRead && !cts.IsCancellationRequested);

                    // A last event with no percentage, so subscribers can tell whether the loop
                    // ended through cancellation.
                    OnDownloadEvent(this, new DownloadEventArgs()
                    {
                        DownloadCancelled = cts.IsCancellationRequested,
                        DataObject = dataObject
                    });
                }
                // A cancelled download leaves only part of the file: there is nothing to save.
                return isMoreToRead ? null : file.Path;
            }
        }
	}

}
