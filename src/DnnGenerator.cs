using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace DNN_Module_Packager
{
    /// <summary>
    /// Rebuilds a DNN install manifest's file list and zips the listed files into a package. All
    /// members are static.
    /// </summary>
    class DnnGenerator
    {
        #region Class Methods

        /// <summary>
        /// Returns the manifest XML with its first folders/folder/files node rebuilt. The manifest
        /// file on disk is not changed here. Throws if either path is missing, and fails if the
        /// manifest has no such node.
        /// </summary>
        public static string GenerateProjectDnnConfig(string sOldDnnFilePath, string sProjectPath,
            string sExcludeExts, ArrayList aryOtherFiles)
        {
            // Validate input file/paths
            if (!File.Exists(sOldDnnFilePath))
            {
                throw new Exception("Specified .DNN manifest file does not exist!");
            }

            if (!Directory.Exists(sProjectPath))
            {
                throw new Exception("Specified DNN Module project path does not exist!");
            }

            // Load XML DNN manifest
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(sOldDnnFilePath);

            // Get the 'files' node and clear out any existing children
            XmlNode xmlFolderFilesNode = xmlDoc.SelectSingleNode("/dotnetnuke/folders/folder/files");
            xmlFolderFilesNode.InnerXml = string.Empty;

            // Get project files
            ArrayList aryProjFiles = FileUtilities.GetFilesInFolder(sProjectPath, true);

            // Get excluded extensions
            string[] excludeArr = sExcludeExts.Split(',');
            // Exclusions are compared trimmed and lower-cased, and each must include the leading
            // dot, for example ".cs, .PDB" matches "Foo.pdb". An empty string yields one empty
            // entry, which matches files that have no extension.
            ArrayList excludeExts = new ArrayList();
            foreach (string ext in excludeArr)
            {
                excludeExts.Add(ext.Trim().ToLower());
            }

            // Enumerate project files
            foreach (string s in aryProjFiles)
            {
                FileInfo fi = new FileInfo(s);

                // Make sure the file does not have one of the excluded extensions
                if (excludeExts.Contains(fi.Extension.Trim().ToLower()))
                {
                    continue;
                }

                // Create the new child file node
                XmlElement xmlChildFileNode = xmlDoc.CreateElement("file");
                xmlFolderFilesNode.AppendChild(xmlChildFileNode);

                // Create child 'path' and 'name' node
                string relPath = FileUtilities.RelativePathTo(sProjectPath, fi.DirectoryName);

                // Add the path element if we have a subdir path
                if (relPath.Length > 0)
                {
                    XmlElement xmlChildPathNode = xmlDoc.CreateElement("path");
                    xmlChildFileNode.AppendChild(xmlChildPathNode);
                    xmlChildPathNode.InnerText = relPath;
                }

                // Add in the name of the file
                XmlElement xmlChildNameNode = xmlDoc.CreateElement("name");
                xmlChildFileNode.AppendChild(xmlChildNameNode);
                xmlChildNameNode.InnerText = fi.Name;
            }

            // Add the other files
            foreach (string s in aryOtherFiles)
            {
                // Extra files are not filtered by the excluded extensions here. Their path is only
                // set when they sit under an App_Code folder; otherwise just the file name is
                // written.
                FileInfo fi = new FileInfo(s);

                // Create the new child file node
                XmlElement xmlChildFileNode = xmlDoc.CreateElement("file");
                xmlFolderFilesNode.AppendChild(xmlChildFileNode);

                // Create child 'path' and 'name' node
                if (fi.FullName.ToUpper().IndexOf(Path.DirectorySeparatorChar + "APP_CODE" + Path.DirectorySeparatorChar) >= 0)
                {
                    // Add in the path name
                    XmlElement xmlChildPathNode = xmlDoc.CreateElement("path");
                    xmlChildFileNode.AppendChild(xmlChildPathNode);
                    xmlChildPathNode.InnerText = "[app_code]";
                }

                // Add in the name of the file
                XmlElement xmlChildNameNode = xmlDoc.CreateElement("name");
                xmlChildFileNode.AppendChild(xmlChildNameNode);
                xmlChildNameNode.InnerText = fi.Name;
            }

            // return the new XML contents
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Writes to a temp file first, so a failed write leaves the old manifest untouched.
        /// Between the Delete and the Move, though, no manifest exists at the path.
        /// </summary>
        public static void SaveNewDnnConfigFile(string sOldDnnFilePath, string sNewContents)
        {
            // Create new temporary file
            string tempFile = Path.GetTempFileName();
            FileUtilities.WriteFileContents(tempFile, sNewContents, true);

            // Delete the old dnn file and replace it with the new one
            File.Delete(sOldDnnFilePath);
            File.Move(tempFile, sOldDnnFilePath);
        }

        /// <summary>
        /// Unlike the manifest build, the exclusions here also apply to the extra files. Entries
        /// are stored by file name only, so subfolder structure is flattened in the zip.
        /// </summary>
        public static void GenerateDnnModulePackage(string sZipDestFile, string sProjectPath,
            string sExcludeExts, ArrayList aryOtherFiles)
        {
            // Get the project files
            ArrayList aryProjFiles = FileUtilities.GetFilesInFolder(sProjectPath, true);

            // Add in the 'other' files and remove excluded files
            aryProjFiles.AddRange(aryOtherFiles);
            // Replaces the list with a filtered copy, so the caller's aryOtherFiles list is never
            // modified.
            aryProjFiles = RemoveExcludedFiles(sExcludeExts, aryProjFiles);

            // Create the zip file
            FileUtilities.ZipFiles(sZipDestFile, null, aryProjFiles);
        }

        /// <summary>
        /// Returns a new list keeping the input order, without the files whose extension is in the
        /// comma-separated exclusion list.
        /// </summary>
        private static ArrayList RemoveExcludedFiles(string sExcludeExts, ArrayList aryFiles)
        {
            ArrayList aryFiltered = new ArrayList();

            // Get list of excluded file extensions
            string[] excludeArr = sExcludeExts.Split(',');
            ArrayList excludeExts = new ArrayList();
            foreach (string ext in excludeArr)
            {
                excludeExts.Add(ext.Trim().ToLower());
            }

            // Now filter out the incoming files with excluded extensions
            foreach (string file in aryFiles)
            {
                FileInfo fi = new FileInfo(file);
                if (excludeExts.Contains(fi.Extension.Trim().ToLower()))
                {
                    continue;
                }

                aryFiltered.Add(file);
            }

            return aryFiltered;
        }


        #endregion
    }
}
