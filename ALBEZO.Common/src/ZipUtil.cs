/*
 * Packs a folder tree into a zip archive with SharpZipLib, with an optional password, and extracts
 * such archives back into a folder. ZipFiles gathers paths through the recursive GenerateFileList,
 * then writes each file, or each empty-folder marker, as an entry. UnZipFiles walks the entries in
 * order, skips directory entries and .ini names, and uses IsInsideFolder to drop any entry whose
 * resolved path leaves the output folder.
 */
using System;
using System.Collections;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace ALBEZO.Common
{
    public static class ZipUtil
    {
        public static void ZipFiles(string inputFolderPath, string outputPath, string archveName, string password)
        {
            ArrayList ar = GenerateFileList(inputFolderPath);
            // Entry names are cut just past the parent folder, so they keep the input folder's own
            // name: for C:\data\db the parent C:\data is 7 characters, TrimLength becomes 8, and
            // C:\data\db\a.mdb is stored as db\a.mdb.
            int TrimLength = System.IO.Directory.GetParent(inputFolderPath).ToString().Length;
            TrimLength++;

            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);

            FileStream ostream;
            byte[] obuffer;
            string outPath = System.IO.Path.Combine(outputPath, archveName);

            using (FileStream fileStream = File.Create(outPath))
            {

                var stream = new ZipOutputStream(fileStream);

                // A null or empty password leaves the archive unencrypted.
                if (password != null && password != string.Empty)
                {
                    stream.Password = password;
                }

                // Level 9 is SharpZipLib's strongest deflate compression.
                int compressionLevel = 9;
                stream.SetLevel(compressionLevel);

                ZipEntry entry;

                foreach (string item in ar)
                {
                    entry = new ZipEntry(item.Remove(0, TrimLength));
                    stream.PutNextEntry(entry);

                    // Paths ending in a slash are empty-folder markers; they become directory
                    // entries with no data.
                    if (!item.EndsWith("/"))
                    {
                        try
                        {
                            using (ostream = File.OpenRead(item))
                            {
                                // Each file is read whole into one buffer of its length before
                                // being written to the entry.
                                obuffer = new byte[ostream.Length];
                                ostream.Read(obuffer, 0, obuffer.Length);
                                stream.Write(obuffer, 0, obuffer.Length);
                            }
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }

                stream.Finish();
                stream.Close();
            }
        }

        private static ArrayList GenerateFileList(string Dir)
        {
            ArrayList fils = new ArrayList();

            bool Empty = true;

            foreach (string file in Directory.GetFiles(Dir))
            {
                fils.Add(file);
                Empty = false;
            }

            // A folder is listed as a marker only when it has neither files nor subfolders, so
            // empty leaf folders survive the round trip.
            if (Empty)
            {
                if (Directory.GetDirectories(Dir).Length == 0)
                {
                    fils.Add(Dir + "/");
                }
            }

            foreach (string dirs in Directory.GetDirectories(Dir))
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    fils.Add(obj);
                }
            }

            return fils;
        }

        public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
        {

            using (FileStream fileStream = File.OpenRead(zipPathAndFile))
            {
                var s = new ZipInputStream(fileStream);

                if (password != null && password != string.Empty)
                    s.Password = password;

                ZipEntry theEntry;

                string tmpEntry = string.Empty;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = outputFolder;
                    // GetFileName is empty for directory entries, which are then skipped; the
                    // folders they name are created later from file paths.
                    string fileName = Path.GetFileName(theEntry.Name);

                    // create directory 
                    if (directoryName != "")
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    if (fileName != String.Empty)
                    {
                        // Any entry whose name contains .ini anywhere is not extracted.
                        if (theEntry.Name.IndexOf(".ini") < 0)
                        {
                            string fullPath = directoryName + "\\" + theEntry.Name;
                            // Removes a space that directly follows a separator in the joined
                            // path.
                            fullPath = fullPath.Replace("\\ ", "\\");
                            if (!IsInsideFolder(fullPath, directoryName))
                                continue;
                            string fullDirPath = Path.GetDirectoryName(fullPath);
                            if (!Directory.Exists(fullDirPath)) Directory.CreateDirectory(fullDirPath);

                            using (FileStream streamWriter = File.Create(fullPath))
                            {

                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read returns 0 at the end of the current entry, ending the
                                    // copy; bytes are written in chunks of at most 2048.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                s.Close();
            }

            if (deleteZipFile)
                File.Delete(zipPathAndFile);
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // The folder is normalized to a full path with exactly one trailing backslash, so
            // C:\out does not accept C:\output\x, and the comparison ignores case.
            string root = Path.GetFullPath(folder + "\\").TrimEnd('\\') + "\\";
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
