using System;
using System.Collections;
using System.Windows.Forms;

namespace DNN_Module_Packager
{
    /// <summary>
    /// The main window: picks the module project folder, its .dnn manifest and any other files,
    /// then rebuilds the manifest's file list, saves it and builds the install package.
    /// </summary>
    partial class FormMain : Form
    {
        #region Constructors

        public FormMain()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the other files list box items as a new list.
        /// </summary>
        private ArrayList GetOtherFiles()
        {
            return new ArrayList(lstOtherFiles.Items);
        }

        /// <summary>
        /// Shows the error's message, which the helpers write for the user.
        /// </summary>
        private void ShowError(Exception ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Event Handlers

        private void btnBrowseProject_Click(object sender, EventArgs e)
        {
            try
            {
                // Get the module project folder
                string sFolderPath = FileUtilities.GetBrowseForPath("Select the DNN module project folder.");
                if (sFolderPath.Length > 0)
                {
                    txtProjectPath.Text = sFolderPath;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnBrowseDnn_Click(object sender, EventArgs e)
        {
            try
            {
                // Get the manifest file and show its current contents
                string sDnnFilePath = FileUtilities.GetOpenDnnFile();
                if (sDnnFilePath.Length > 0)
                {
                    txtDnnFile.Text = sDnnFilePath;
                    txtManifest.Text = FileUtilities.ReadFileContents(sDnnFilePath);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            try
            {
                // Get the other files; null means the user cancelled
                string[] aryFiles = FileUtilities.GetOpenAssemblyFiles();
                if (aryFiles != null)
                {
                    lstOtherFiles.Items.AddRange(aryFiles);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuild the manifest's file list, without writing it to disk
                txtManifest.Text = DnnGenerator.GenerateProjectDnnConfig(txtDnnFile.Text, txtProjectPath.Text,
                    txtExcludeExts.Text, GetOtherFiles());
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Replace the manifest on disk with the text shown
                DnnGenerator.SaveNewDnnConfigFile(txtDnnFile.Text, txtManifest.Text);
                MessageBox.Show(this, "The manifest was saved to '" + txtDnnFile.Text + "'.", Text);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void btnPackage_Click(object sender, EventArgs e)
        {
            try
            {
                // Get the zip file to write
                string sZipFilePath = FileUtilities.GetSaveZipFile();
                if (sZipFilePath.Length > 0)
                {
                    DnnGenerator.GenerateDnnModulePackage(sZipFilePath, txtProjectPath.Text, txtExcludeExts.Text,
                        GetOtherFiles());
                    MessageBox.Show(this, "The package was written to '" + sZipFilePath + "'.", Text);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        #endregion
    }
}
