// Stand-in for the host program's Utils library, with only the members that the plug-in uses.
// Its logs are written in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
namespace Utils
{
    public enum CommunicateWay
    {
        File,
        FTP
    }

    public static class FileUtil
    {
        // Full paths of the files that were asked about, for the life of the process.
        private static HashSet<string> readFiles = new HashSet<string>();

        public static void RecordError(string error)
        {
            File.AppendAllText("error.log", error + Environment.NewLine);
        }

        public static void RecordResolveInfo(List<string> infos)
        {
            File.AppendAllLines("resolve.log", infos);
        }

        // False the first time a file is asked about, true every time after.
        public static bool CheckFileHasRead(string path)
        {
            return !readFiles.Add(Path.GetFullPath(path));
        }
    }
}
