/*
 * Part of the platform video-manager contract that deals with local storage; MIRIVOCourses creates
 * its MIRIVOVideos download folder under GetLocalStorageDir.
 */
using System.Collections.Generic;

namespace FenvoMex
{
    public partial interface IVideoManager
    {
    	//------------------------------------------
        string SearchLocalDirForFile(string File);

    	//------------------------------------------
        string GetLocalStorageDir();

    	//------------------------------------------
        List<string> LocalVideoLocations
        {
            get;
            set;
        }
    }
}
