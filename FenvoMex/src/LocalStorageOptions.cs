/*
 * Returns the named folder in PCLStorage's app-local storage. It creates the folder if it is
 * missing and opens the existing one otherwise.
 */
using System;
using System.Threading.Tasks;

using PCLStorage;

namespace FenvoMex
{
    public class LocalStorageOptions
    {
        public async static Task<IFolder> NavigateToFolder(string targetFolder) 
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(targetFolder, PCLStorage.CreationCollisionOption.OpenIfExists);
            return folder;
        }

    }
}
