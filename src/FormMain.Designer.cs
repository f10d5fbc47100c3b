namespace DNN_Module_Packager
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProjectPath = new System.Windows.Forms.Label();
            this.txtProjectPath = new System.Windows.Forms.TextBox();
            this.btnBrowseProject = new System.Windows.Forms.Button();
            this.lblDnnFile = new System.Windows.Forms.Label();
            this.txtDnnFile = new System.Windows.Forms.TextBox();
            this.btnBrowseDnn = new System.Windows.Forms.Button();
            this.lblExcludeExts = new System.Windows.Forms.Label();
            this.txtExcludeExts = new System.Windows.Forms.TextBox();
            this.lblOtherFiles = new System.Windows.Forms.Label();
            this.lstOtherFiles = new System.Windows.Forms.ListBox();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.txtManifest = new System.Windows.Forms.TextBox();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPackage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProjectPath
            // 
            this.lblProjectPath.AutoSize = true;
            this.lblProjectPath.Location = new System.Drawing.Point(12, 15);
            this.lblProjectPath.Name = "lblProjectPath";
            this.lblProjectPath.Text = "Module project folder:";
            // 
            // txtProjectPath
            // 
            this.txtProjectPath.Location = new System.Drawing.Point(150, 12);
            this.txtProjectPath.Name = "txtProjectPath";
            this.txtProjectPath.Size = new System.Drawing.Size(380, 20);
            // 
            // btnBrowseProject
            // 
            this.btnBrowseProject.Location = new System.Drawing.Point(540, 10);
            this.btnBrowseProject.Name = "btnBrowseProject";
            this.btnBrowseProject.Size = new System.Drawing.Size(80, 23);
            this.btnBrowseProject.Text = "Browse...";
            this.btnBrowseProject.Click += new System.EventHandler(this.btnBrowseProject_Click);
            // 
            // lblDnnFile
            // 
            this.lblDnnFile.AutoSize = true;
            this.lblDnnFile.Location = new System.Drawing.Point(12, 44);
            this.lblDnnFile.Name = "lblDnnFile";
            this.lblDnnFile.Text = "Manifest (.dnn) file:";
            // 
            // txtDnnFile
            // 
            this.txtDnnFile.Location = new System.Drawing.Point(150, 41);
            this.txtDnnFile.Name = "txtDnnFile";
            this.txtDnnFile.Size = new System.Drawing.Size(380, 20);
            // 
            // btnBrowseDnn
            // 
            this.btnBrowseDnn.Location = new System.Drawing.Point(540, 39);
            this.btnBrowseDnn.Name = "btnBrowseDnn";
            this.btnBrowseDnn.Size = new System.Drawing.Size(80, 23);
            this.btnBrowseDnn.Text = "Browse...";
            this.btnBrowseDnn.Click += new System.EventHandler(this.btnBrowseDnn_Click);
            // 
            // lblExcludeExts
            // 
            this.lblExcludeExts.AutoSize = true;
            this.lblExcludeExts.Location = new System.Drawing.Point(12, 73);
            this.lblExcludeExts.Name = "lblExcludeExts";
            this.lblExcludeExts.Text = "Excluded extensions:";
            // 
            // txtExcludeExts
            // 
            this.txtExcludeExts.Location = new System.Drawing.Point(150, 70);
            this.txtExcludeExts.Name = "txtExcludeExts";
            this.txtExcludeExts.Size = new System.Drawing.Size(470, 20);
            this.txtExcludeExts.Text = ".cs, .vb, .csproj, .vbproj, .user, .pdb";
            // 
            // lblOtherFiles
            // 
            this.lblOtherFiles.AutoSize = true;
            this.lblOtherFiles.Location = new System.Drawing.Point(12, 102);
            this.lblOtherFiles.Name = "lblOtherFiles";
            this.lblOtherFiles.Text = "Other files:";
            // 
            // lstOtherFiles
            // 
            this.lstOtherFiles.HorizontalScrollbar = true;
            this.lstOtherFiles.Location = new System.Drawing.Point(150, 99);
            this.lstOtherFiles.Name = "lstOtherFiles";
            this.lstOtherFiles.Size = new System.Drawing.Size(380, 69);
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(540, 97);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(80, 23);
            this.btnAddFiles.Text = "Add...";
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // txtManifest
            // 
            this.txtManifest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtManifest.Location = new System.Drawing.Point(12, 180);
            this.txtManifest.Multiline = true;
            this.txtManifest.Name = "txtManifest";
            this.txtManifest.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtManifest.Size = new System.Drawing.Size(608, 300);
            this.txtManifest.WordWrap = false;
            // 
            // btnGenerate
            // 
            this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGenerate.Location = new System.Drawing.Point(12, 490);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(130, 28);
            this.btnGenerate.Text = "Generate Manifest";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(150, 490);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(130, 28);
            this.btnSave.Text = "Save Manifest";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPackage
            // 
            this.btnPackage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPackage.Location = new System.Drawing.Point(288, 490);
            this.btnPackage.Name = "btnPackage";
            this.btnPackage.Size = new System.Drawing.Size(130, 28);
            this.btnPackage.Text = "Build Package";
            this.btnPackage.Click += new System.EventHandler(this.btnPackage_Click);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(632, 530);
            this.Controls.Add(this.lblProjectPath);
            this.Controls.Add(this.txtProjectPath);
            this.Controls.Add(this.btnBrowseProject);
            this.Controls.Add(this.lblDnnFile);
            this.Controls.Add(this.txtDnnFile);
            this.Controls.Add(this.btnBrowseDnn);
            this.Controls.Add(this.lblExcludeExts);
            this.Controls.Add(this.txtExcludeExts);
            this.Controls.Add(this.lblOtherFiles);
            this.Controls.Add(this.lstOtherFiles);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.txtManifest);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnPackage);
            this.Name = "FormMain";
            this.Text = "DNN Module Packager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblProjectPath;
        private System.Windows.Forms.TextBox txtProjectPath;
        private System.Windows.Forms.Button btnBrowseProject;
        private System.Windows.Forms.Label lblDnnFile;
        private System.Windows.Forms.TextBox txtDnnFile;
        private System.Windows.Forms.Button btnBrowseDnn;
        private System.Windows.Forms.Label lblExcludeExts;
        private System.Windows.Forms.TextBox txtExcludeExts;
        private System.Windows.Forms.Label lblOtherFiles;
        private System.Windows.Forms.ListBox lstOtherFiles;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.TextBox txtManifest;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPackage;
    }
}
