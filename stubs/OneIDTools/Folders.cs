// Stand-in for the maker's library OneIDTools: known folders of the current user.
using System;

namespace OneIDTools.Folders
{
    public enum KnownFolder
    {
        Documents
    }

    public static class WinFolders
    {
        public static string GetPath(KnownFolder folder)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
