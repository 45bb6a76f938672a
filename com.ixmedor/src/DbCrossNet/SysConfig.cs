/*
 * Builds per-user folder paths under local application data, creating each directory on every read
 * before returning its path; the call does nothing if the directory already exists.
 */
using System;
using System.IO;

namespace DbCrossNet
{
    public static class SysConfig
    {
        public static string AppDataFolder
        {
            get
            {
                string appDataPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixmedor");
                Directory.CreateDirectory(appDataPath);
                return appDataPath;
            }
        }

        public static string DbDirFolder
        {
            get
            {
                // Reading AppDataFolder first also creates the parent folder, so dbdir is created
                // inside a directory that already exists.
                string dbDirPath = Path.Combine(AppDataFolder, "dbdir");
                Directory.CreateDirectory(dbDirPath);
                return dbDirPath;
            }
        }
    }
}
