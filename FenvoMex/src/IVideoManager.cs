/*
 * Video operations implemented per platform and fetched through DependencyService by CourseVideos
 * and DownloadQueue.
 */
using SQLite;

namespace FenvoMex {
    public partial interface IVideoManager {
        void VideoClick(string name);
        void VideoClickLocal(string name);
        void VideoClickSpecificTime(string name, string time);

        void SetData(VideoData data);
    }
}
