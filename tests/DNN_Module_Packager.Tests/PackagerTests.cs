/*
 * Exercises the packager through the main form, the generator and the file helpers, each against
 * its own temp folder. The constructor builds a module holding View.ascx, View.ascx.cs and
 * images/logo.png, and writes a manifest beside it whose only file entry is Old.ascx. AddFile
 * places extra files outside the project for the "other files" list, and Dispose deletes the whole
 * tree. xUnit makes a new instance for each test, so tests never share files.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DNN_Module_Packager.Tests
{
    /// <summary>
    /// Each test gets its own temp folder holding a small module project and a manifest beside it.
    /// </summary>
    public class PackagerTests : IDisposable
    {
        #region Fields

        /// <summary>
        /// The "N" format gives a Guid as 32 hex digits with no hyphens, so each instance gets a
        /// fresh folder name.
        /// </summary>
        private readonly string sRoot = Path.Combine(Path.GetTempPath(), "dnnpkg-" + Guid.NewGuid().ToString("N"));
        private readonly string sProjectPath;
        private readonly string sDnnFilePath;

        #endregion

        #region Setup

        public PackagerTests()
        {
            // Get a module with a subfolder file and a source file to exclude
            sProjectPath = Path.Combine(sRoot, "Module");
            // Creating the images folder creates Module as well, so all three writes below have a
            // parent folder.
            Directory.CreateDirectory(Path.Combine(sProjectPath, "images"));
            File.WriteAllText(Path.Combine(sProjectPath, "View.ascx"), "<%@ Control %>");
            File.WriteAllText(Path.Combine(sProjectPath, "View.ascx.cs"), "class View { }");
            File.WriteAllText(Path.Combine(sProjectPath, "images", "logo.png"), "png");

            sDnnFilePath = Path.Combine(sRoot, "Module.dnn");
            // The files element carries a version attribute and a stale Old.ascx entry. The tests
            // check that the attribute survives a rebuild and that the entry is dropped.
            File.WriteAllText(sDnnFilePath, "<dotnetnuke><folders><folder><name>Module</name>"
                + "<files version=\"1\"><file><name>Old.ascx</name></file></files></folder></folders></dotnetnuke>");
        }

        public void Dispose()
        {
            // The recursive delete also removes the zip and any files that AddFile wrote.
            Directory.Delete(sRoot, true);
        }

        /// <summary>
        /// Writes the file with its own relative path as content and creates any missing folders.
        /// Returns the full path for use as an "other file".
        /// </summary>
        private string AddFile(string sRelPath)
        {
            string sFilePath = Path.Combine(sRoot, sRelPath);
            Directory.CreateDirectory(Path.GetDirectoryName(sFilePath));
            File.WriteAllText(sFilePath, sRelPath);
            return sFilePath;
        }

        #endregion

        #region FormMain

        [Fact]
        public void GenerateButtonShowsRebuiltManifest()
        {
            using (FormMain form = new FormMain())
            {
                // PerformClick raises Click only when the button can be selected, and that needs
                // the form to be shown.
                form.Show();
                form.Controls.Find("txtProjectPath", true)[0].Text = sProjectPath;
                form.Controls.Find("txtDnnFile", true)[0].Text = sDnnFilePath;
                // Only .cs is excluded, so View.ascx.cs drops out while View.ascx and logo.png
                // stay.
                form.Controls.Find("txtExcludeExts", true)[0].Text = ".cs";
                ((Button)form.Controls.Find("btnGenerate", true)[0]).PerformClick();

                string sManifest = form.Controls.Find("txtManifest", true)[0].Text;
                // A file in a subfolder gets a path element, while a file at the project root gets
                // only a name.
                Assert.Contains("<file><path>images</path><name>logo.png</name></file>", sManifest);
                Assert.Contains("<file><name>View.ascx</name></file>", sManifest);
                Assert.DoesNotContain("View.ascx.cs", sManifest);
                Assert.DoesNotContain("Old.ascx", sManifest);
            }
        }

        #endregion

        #region DnnGenerator

        [Fact]
        public void GenerateThrowsForMissingManifestOrProject()
        {
            // Assert.Throws needs the exact Exception type, so these errors must not be
            // subclasses.
            Exception ex = Assert.Throws<Exception>(() => DnnGenerator.GenerateProjectDnnConfig(
                Path.Combine(sRoot, "None.dnn"), sProjectPath, ".cs", new ArrayList()));
            Assert.Equal("Specified .DNN manifest file does not exist!", ex.Message);

            ex = Assert.Throws<Exception>(() => DnnGenerator.GenerateProjectDnnConfig(
                sDnnFilePath, Path.Combine(sRoot, "None"), ".cs", new ArrayList()));
            Assert.Equal("Specified DNN Module project path does not exist!", ex.Message);
        }

        [Fact]
        public void GenerateKeepsFilesAttributesAndPathsAppCodeFiles()
        {
            // A file under an App_Code folder is listed as [app_code], while the dll in bin gets
            // no path element.
            ArrayList aryOtherFiles = new ArrayList { AddFile("Web/App_Code/Helper.cs"), AddFile("bin/Module.dll") };

            string sManifest = DnnGenerator.GenerateProjectDnnConfig(sDnnFilePath, sProjectPath, ".cs", aryOtherFiles);

            Assert.Contains("<files version=\"1\">", sManifest);
            Assert.Contains("<file><path>[app_code]</path><name>Helper.cs</name></file>", sManifest);
            Assert.Contains("<file><name>Module.dll</name></file>", sManifest);
        }

        [Fact]
        public void SaveReplacesManifestOnDisk()
        {
            DnnGenerator.SaveNewDnnConfigFile(sDnnFilePath, "<dotnetnuke />");

            Assert.Equal("<dotnetnuke />", File.ReadAllText(sDnnFilePath));
        }

        [Fact]
        public void PackageZipsProjectAndOtherFilesWithoutExcluded()
        {
            string sZipFilePath = Path.Combine(sRoot, "Module.zip");
            string sLockedFile = Path.Combine(sProjectPath, "View.ascx");
            // The flag is still set after packaging, as the assertion after the zip checks.
            FileUtilities.SetFileLocked(sLockedFile, true);
            ArrayList aryOtherFiles = new ArrayList { AddFile("bin/Module.dll"), AddFile("bin/Module.pdb") };

            // The list is comma-and-space separated, and ".PDB" still removes Module.pdb, so
            // extension matching ignores case.
            DnnGenerator.GenerateDnnModulePackage(sZipFilePath, sProjectPath, ".cs, .PDB", aryOtherFiles);

            using (ZipFile zip = new ZipFile(sZipFilePath))
            {
                // The three entries are stored under bare names, so logo.png sits at the zip root
                // rather than under images.
                Assert.Equal(3, zip.Count);
                Assert.NotNull(zip.GetEntry("View.ascx"));
                Assert.NotNull(zip.GetEntry("logo.png"));
                Assert.NotNull(zip.GetEntry("Module.dll"));
            }
            Assert.True(FileUtilities.GetFileLocked(sLockedFile));

            // A file in use fails the package, yet releases the zip
            using (new FileStream(sLockedFile, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                // FileShare.None keeps View.ascx from being read, so packaging fails with an
                // IOException.
                Assert.Throws<IOException>(() => DnnGenerator.GenerateDnnModulePackage(sZipFilePath, sProjectPath, ".cs", aryOtherFiles));
            }
            // The zip can only be opened exclusively if the failed run closed its handle.
            // Otherwise this line throws.
            new FileStream(sZipFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        #endregion

        #region FileUtilities

        [Fact]
        public void RelativePathToRules()
        {
            string sFrom = Path.Combine(sRoot, "A");

            Assert.Equal(Path.Combine("B", "C"), FileUtilities.RelativePathTo(sFrom, Path.Combine(sFrom, "B", "C")));
            Assert.Equal(Path.Combine("..", "D"), FileUtilities.RelativePathTo(sFrom, Path.Combine(sRoot, "D")));
            // An empty base path yields an empty result rather than an error.
            Assert.Equal(string.Empty, FileUtilities.RelativePathTo("", sFrom));
        }

        [Fact]
        public void FileContentsErrorsAreWrapped()
        {
            // Writing over the existing manifest with false as the third argument fails. The error
            // comes back as a plain Exception whose message is prefixed with the method name.
            Exception ex = Assert.Throws<Exception>(() => FileUtilities.WriteFileContents(sDnnFilePath, "x", false));
            Assert.StartsWith("WriteFileContents() failed with error: Cannot write the file", ex.Message);

            ex = Assert.Throws<Exception>(() => FileUtilities.ReadFileContents(Path.Combine(sRoot, "None.txt")));
            Assert.StartsWith("ReadFileContents() failed with error: Cannot read the file", ex.Message);
        }

        #endregion
    }
}
