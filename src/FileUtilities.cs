/*
 * Wraps the file-system work of the packager: Windows Forms file and folder dialogs, whole-file
 * text reads and writes, relative-path calculation, recursive file listing and zip creation
 * through SharpZipLib. DnnGenerator builds its file lists with GetFilesInFolder, computes each
 * file's manifest path with RelativePathTo, saves the rewritten manifest through WriteFileContents
 * and packs the filtered list with ZipFiles. Zipping briefly clears each source file's read-only
 * flag with GetFileLocked and SetFileLocked and then restores it. The class keeps no state between
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace DNN_Module_Packager
{
    class FileUtilities
    {
        #region Fields

        /// <summary>
        /// Selects the filter string a dialog shows; UNKNOWN, or any other unlisted value, falls
        /// back to the all-files filter.
        /// </summary>
        enum FILE_TYPES
        {
            UNKNOWN = 0,
            DNN,
            ZIP,
            ASSEMBLY
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Multi-select open dialog; returns null when the user cancels, whereas the single-file
        /// helpers return an empty string, so callers must test for null here.
        /// </summary>
        private static string[] GetOpenFiles(FILE_TYPES fileType)
        {
            string[] saFiles = null;

            // Create the OpenFileDialog
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            // Filter strings are label|pattern pairs, and the first pair is the one selected when
            // the dialog opens.
            ofd.Filter = GetFilterForFileType(fileType);

            // Show the dialog
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                saFiles = ofd.FileNames;
            }

            return saFiles;
        }

        private static string GetOpenFilePath(FILE_TYPES fileType)
        {
            string sFilePath = string.Empty;

            // Create the OpenFileDialog
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = GetFilterForFileType(fileType);

            // Show the dialog
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                sFilePath = ofd.FileName;
            }

            return sFilePath;
        }

        private static string GetFilterForFileType(FILE_TYPES fileType)
        {
            // Preset to the all-files filter, which the default branch also sets, so an unmatched
            // type always yields a usable filter.
            string filter = "All files (*.*)|*.*";
            switch (fileType)
            {
                case FILE_TYPES.DNN:
                    filter = "DNN Config files (*.dnn)|*.dnn|All files (*.*)|*.*";
                    break;
                case FILE_TYPES.ZIP:
                    filter = "Zip Archive files (*.zip)|*.zip|All files (*.*)|*.*";
                    break;
                case FILE_TYPES.ASSEMBLY:
                    // The ASSEMBLY filter also offers C# and VB.NET source files, so this picker
                    // is not limited to compiled DLLs.
                    filter = "Assembly files (*.dll)|*.dll|C# Source files (*.cs)|*.cs|VB.NET Source files (*.vb)|*.vb|All files (*.*)|*.*";
                    break;
                default:
                    filter = "All files (*.*)|*.*";
                    break;
            }

            return filter;
        }

        private static string GetSaveFilePath(FILE_TYPES fileType)
        {
            string sFilePath = string.Empty;

            // Create the SaveFileDialog
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = GetFilterForFileType(fileType);

            // Show the dialog
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                sFilePath = sfd.FileName;
            }

            return sFilePath;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Shows a folder picker whose prompt is sdescr and returns the chosen folder, or an empty
        /// string on cancel.
        /// </summary>
        public static string GetBrowseForPath(string sdescr)
        {
            string sFolderPath = string.Empty;

            // Create the FolderBrowserDialog
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = sdescr;
            fbd.ShowNewFolderButton = true;

            // Show the dialog
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                sFolderPath = fbd.SelectedPath;
            }

            return sFolderPath;
        }

        public static string GetOpenDnnFile()
        {
            return GetOpenFilePath(FILE_TYPES.DNN);
        }

        public static string[] GetOpenAssemblyFiles()
        {
            return GetOpenFiles(FILE_TYPES.ASSEMBLY);
        }

        public static string GetSaveZipFile()
        {
            return GetSaveFilePath(FILE_TYPES.ZIP);
        }

        /// <summary>
        /// Reads the whole file as text and returns it; a missing file and any I/O error both
        /// surface as a plain Exception whose message is the inner message prefixed with the method
        /// name.
        /// </summary>
        public static string ReadFileContents(string sFilePath)
        {
            FileStream fs = null;
            StreamReader sr = null;
            string contents = string.Empty;

            try
            {
                // Validations
                if (!File.Exists(sFilePath))
                {
                    throw new Exception("Cannot read the file '" + sFilePath + "' because it does not exist!");
                }

                // Open file
                fs = new FileStream(sFilePath, FileMode.OpenOrCreate, FileAccess.Read);
                // StreamReader detects a byte-order mark and otherwise reads the bytes as UTF-8.
                sr = new StreamReader(fs);
                contents = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw new Exception("ReadFileContents() failed with error: " + ex.Message);
            }
            finally
            {
                // Cleanup file handles
                if (sr != null) sr.Close();
                // Closing the reader already closes fs, so this second Close is only a fallback
                // for when the reader was never created.
                if (fs != null) fs.Close();
            }

            return contents;
        }

        /// <summary>
        /// Writes sContents as the file's complete content; with bOverwrite false an existing file
        /// is refused, with true FileMode.Create truncates it. SaveNewDnnConfigFile calls this with
        /// true on a fresh temp file.
        /// </summary>
        public static void WriteFileContents(string sFilePath, string sContents, bool bOverwrite)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // Validations
                if (!bOverwrite && File.Exists(sFilePath))
                {
                    throw new Exception("Cannot write the file '" + sFilePath + "' because it already exists!");
                }

                // Open file
                fs = new FileStream(sFilePath, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);
                sw.Write(sContents);
            }
            catch (Exception ex)
            {
                throw new Exception("WriteFileContents() failed with error: " + ex.Message);
            }
            finally
            {
                // Cleanup file handles
                if (sw != null) sw.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Builds a path to toPath relative to fromDirectory by splitting both on the directory
        /// separator, case-insensitively. Example: from C:\Proj to C:\Proj\images\icons shares C:
        /// and Proj (lastCommonRoot 1), adds no "..", and gives images\icons; from C:\a\b to C:\a\c
        /// gives ..\c. When toPath equals fromDirectory the result is empty, which DnnGenerator
        /// uses to leave out the path element.
        /// </summary>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (fromDirectory == null || fromDirectory.Trim() == string.Empty)
            {
                return string.Empty;
            }

            if (toPath == null || toPath.Trim() == string.Empty)
            {
                return string.Empty;
            }

            // Paths on different roots, such as two drive letters, cannot be made relative, so
            // toPath is returned unchanged.
            if (Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath) && String.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true) != 0)
            {
                return toPath;
            }

            StringCollection relativePath = new StringCollection();

            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);
            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            int length = Math.Min(fromDirectories.Length, toDirectories.Length);
            int lastCommonRoot = -1;

            // find common root
            for (int x = 0; x < length; x++)
            {
                if (String.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                {
                    break;
                }

                lastCommonRoot = x;
            }

            // Stays -1 only when the very first segments differ, for example two relative paths
            // starting in different folders.
            if (lastCommonRoot == -1)
            {
                throw new ArgumentException(String.Format("The paths '{0} and '{1}' do not have a common prefix path.", fromDirectory, toPath));
            }

            // add relative folders in from path
            for (int x = (lastCommonRoot + 1); x < fromDirectories.Length; x++)
            {
                // Skips empty segments, so a trailing separator on fromDirectory does not add an
                // extra "..".
                if (fromDirectories[x].Length > 0) relativePath.Add("..");
            }

            // add to folders to path
            for (int x = (lastCommonRoot + 1); x < toDirectories.Length; x++)
            {
                relativePath.Add(toDirectories[x]);
            }

            // create relative path
            string[] relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);

            return String.Join(Path.DirectorySeparatorChar.ToString(), relativeParts);
        }

        /// <summary>
        /// Returns the full paths of all files under path; with recursive true it descends into
        /// every subfolder.
        /// </summary>
        public static ArrayList GetFilesInFolder(string path, bool recursive)
        {
            ArrayList arrayListFiles = new ArrayList();
            DoFileSearch(path, arrayListFiles, recursive);
            return arrayListFiles;
        }

        /// <summary>
        /// Visits subfolders before adding the folder's own files, so files from deeper folders
        /// come earlier in the list than files of the folder itself.
        /// </summary>
        private static void DoFileSearch(string folderPath, ArrayList listFiles, bool recursive)
        {
            if (recursive)
            {
                string[] subDirs = Directory.GetDirectories(folderPath);
                foreach (string subDir in subDirs)
                {
                    // recurse
                    DoFileSearch(subDir, listFiles, recursive);
                }
            }

            listFiles.AddRange(Directory.GetFiles(folderPath));
        }

        /// <summary>
        /// Copies until Read returns 0, writing only bytesRead bytes each time so a short final
        /// read adds no stale buffer bytes.
        /// </summary>
        private static void CopyStream(System.IO.Stream source, System.IO.Stream destination)
        {
            byte[] buffer = new byte[4096];
            int bytesRead;
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// Writes every file in aryFiles as a deflated entry of a new archive, overwriting
        /// destinationFileName. A null or empty password gives an unencrypted archive; DnnGenerator
        /// passes null.
        /// </summary>
        public static void ZipFiles(string destinationFileName, string password, ArrayList aryFiles)
        {
            // Get the output stream for the destination (as zip) file
            FileStream destinationFile = new System.IO.FileStream(destinationFileName, System.IO.FileMode.Create);
            ZipOutputStream outStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(destinationFile);

            // Setup variables
            ZipEntry zipEntry = null;
            bool bEncrypt = false;

            // Setup encryption
            if (password != null && password.Length > 0)
            {
                outStream.Password = password;
                bEncrypt = true;
            }

            try
            {
                // Enumerate all the files
                bool wasLocked = false;
                // wasLocked is reassigned for each file so the finally block restores the flag
                // only on files that had it.
                foreach (string file in aryFiles)
                {
                    // Load file to compress
                    wasLocked = GetFileLocked(file);
                    if (wasLocked)
                    {
                        // The read-only flag is cleared before opening because FileMode.Open with the
                        // default access asks for write access. The flag is restored after the entry
                        // is written, even if the copy throws.
                        FileUtilities.SetFileLocked(file, false);
                    }
                    FileStream sourceFile = null;
                    try
                    {
                        sourceFile = new FileStream(file, FileMode.Open);

                        // Create zip entry
                        zipEntry = new ZipEntry(Path.GetFileName(file));
                        zipEntry.IsCrypted = bEncrypt;
                        zipEntry.CompressionMethod = CompressionMethod.Deflated;
                        outStream.PutNextEntry(zipEntry);

                        // Write to zip
                        CopyStream(sourceFile, outStream);
                        // CloseEntry ends the current entry before the next PutNextEntry starts
                        // another.
                        outStream.CloseEntry();
                    }
                    finally
                    {
                        // Close source file stream
                        if (sourceFile != null)
                        {
                            sourceFile.Close();
                        }
                        // Runs after the source stream is closed, putting the read-only flag back
                        // even when the copy failed.
                        if (wasLocked)
                        {
                            FileUtilities.SetFileLocked(file, true);
                        }
                    }
                }

                // Finish the zip file
                outStream.Finish();
            }
            finally
            {
                // Close the main outstream for the zip file
                outStream.Close();
            }
        }

        /// <summary>
        /// Reports the read-only flag; an empty or whitespace path, or a file that does not exist,
        /// gives false. A null path fails inside Trim and is rethrown as a plain Exception.
        /// </summary>
        public static bool GetFileLocked(string sFilePath)
        {
            bool bFileReadonly = false;
            try
            {
                // Validations
                if (sFilePath.Trim() == string.Empty)
                {
                    return bFileReadonly;
                }

                // Read the file's Readonly flag
                FileInfo fi = new FileInfo(sFilePath);
                if (fi.Exists)
                {
                    bFileReadonly = fi.IsReadOnly;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetFileLocked() failed with error: " + ex.Message);
            }

            return bFileReadonly;
        }

        /// <summary>
        /// Sets or clears the read-only flag, doing nothing for an empty path or a file that does
        /// not exist; other failures are rethrown as a plain Exception with the inner message.
        /// </summary>
        public static void SetFileLocked(string sFilePath, bool bLocked)
        {
            try
            {
                // Validations
                if (sFilePath.Trim() == string.Empty)
                {
                    return;
                }

                // Set the file's Readonly flag
                FileInfo fi = new FileInfo(sFilePath);
                if (fi.Exists)
                {
                    fi.IsReadOnly = bLocked;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SetFileLocked() failed with error: " + ex.Message);
            }
        }

        #endregion
    }
}
