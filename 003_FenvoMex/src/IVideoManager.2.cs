using System.Collections.Generic;

namespace FenvoMex
{
    public interface IVideoManager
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
