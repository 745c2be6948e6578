/*
 * Lets the user pick the game, mission and save folders, set campaign options through check boxes,
 * and either extract maps and icons from the game's pak files or add a custom map to Maps.xml. The
 * caller passes the default mission subfolder and version text to the constructor, sets the pak
 * file lists through the write-only properties, and reads the public text boxes and check boxes
 * back. Changing the game folder text always rewrites the mission folder text, so the mission
 * folder follows the game folder unless it is chosen afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace CampaignGenerator
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Empty until the Mappakfiles setter runs, so extraction with no list set does nothing for
        /// maps but still reports completion.
        /// </summary>
        private List<string> _mappakfiles = new List<string>();
        private List<string> _iconpakfiles = new List<string>();
        /// <summary>
        /// Joined to the game folder each time the game folder text changes.
        /// </summary>
        private string _defaultMissionFolder;

        public frmSettings(string defaultMissionFolder, string version)
            : base()
        {
            InitializeComponent();

            _defaultMissionFolder = defaultMissionFolder;
            // Appends to the designer text "version:  " rather than replacing it.
            lblVersion.Text += version;
        }

        #region Map paths

        private void btnFolderGame_Click(object sender, EventArgs e)
        {
            // Starting the dialog at the current path means a cancelled dialog leaves SelectedPath
            // at that value, so the text box keeps its old contents.
            this.folderBrowser.SelectedPath = this.txtFolderGame.Text;
            this.folderBrowser.Description = "Select the main Men of War folder";
            this.folderBrowser.ShowDialog(this);

            // Setting this text fires txtFolderGame_TextChanged, which overwrites the mission
            // folder text.
            this.txtFolderGame.Text = this.folderBrowser.SelectedPath;
        }
        private void btnFolderMission_Click(object sender, EventArgs e)
        {
            this.folderBrowser.SelectedPath = this.txtFolderMission.Text;
            this.folderBrowser.Description = "Select the Campaign mod mission folder";
            this.folderBrowser.ShowDialog(this);

            this.txtFolderMission.Text = this.folderBrowser.SelectedPath;
        }
        private void btnFolderSave_Click(object sender, EventArgs e)
        {
            this.folderBrowser.SelectedPath = this.txtFolderSave.Text;
            this.folderBrowser.Description = "Select the Campaign save folder";
            this.folderBrowser.ShowDialog(this);

            this.txtFolderSave.Text = this.folderBrowser.SelectedPath;
        }

        #endregion

        #region Set Map pak files

        /// <summary>
        /// Write-only and replaces the list reference rather than copying its entries.
        /// </summary>
        public List<string> Mappakfiles
        {
            set
            {
                this._mappakfiles = value;
            }
        }

        /// <summary>
        /// Set icon pak files
        /// </summary>
        public List<string> Iconpakfiles
        {
            set
            {
                this._iconpakfiles = value;
            }
        }

        #endregion

        /// <summary>
        /// Extract all original war maps
        /// </summary>
        private void btnExtractAllMaps_Click(object sender, EventArgs e)
        {
            // The label change and DoEvents let the form repaint before the extraction loops block
            // the UI thread.
            this.lblExtractMaps.Text = "Please wait...";
            Application.DoEvents();

            foreach (string s in _mappakfiles)
            {
                // Plain concatenation with no separator added, so game folder "C:\Game" and entry
                // "maps.pak" give "C:\Gamemaps.pak"; each entry must supply its own leading
                // separator.
                string path = this.txtFolderGame.Text + s;
                if (File.Exists(path))
                {
                    FileHandlerPak.ExtractAllMaps(path, Application.StartupPath + "/");
                }
                else
                {
                    // A missing file only shows a message and the loop goes on, so the final
                    // "Done" message appears even when some files were skipped.
                    MessageBox.Show(String.Format("File not found: {0}\nCheck that the Men of War folder is entered correctly and map pak files are listed correctly in Settings.xml.", path), "File Not Found");
                }
            }

            foreach (string s in _iconpakfiles)
            {
                string path = this.txtFolderGame.Text + s;
                if (File.Exists(path))
                {
                    FileHandlerPak.ExtractIcons(path, Application.StartupPath + "/");
                }
                else
                {
                    MessageBox.Show(String.Format("File not found: {0}\nCheck that the Men of War folder is entered correctly and icon pak files are listed correctly in Settings.xml.", path), "File Not Found");
                }
            }

            this.lblExtractMaps.Text = "Done";
            MessageBox.Show("All Original Maps Extracted", "Operation Complete");
        }

        /// <summary>
        /// Add new map of custom submission
        /// </summary>
        private void btnAddNewMap_Click(object sender, EventArgs e)
        {
            // The filter pattern matches files named exactly "map", not files ending in ".map".
            this.openFileDialog.Filter = "Map files (map)|map";
            this.openFileDialog.InitialDirectory = this.txtFolderGame.Text;

            DialogResult res = this.openFileDialog.ShowDialog(this);

            if (res == DialogResult.OK)
            {
                string fullpath = this.openFileDialog.FileName;

                // The map is built with an empty pak file list; only the map file and the game
                // folder are given here.
                List<string> pakfiles = new List<string>();

                // The map gets an empty pak list, so only the chosen file and game folder feed
                // LoadMap.
                Map newmap = new Map(fullpath, this.txtFolderGame.Text, pakfiles);
                newmap.MapFilename = fullpath;

                //load map
                newmap.LoadMap();

                //write the map into the campaign Maps.xml file
                string mapfile = Application.StartupPath + "\\Maps.xml";
                // An existing Maps.xml is read first so the new map is added to its entries;
                // otherwise a new document with root "maps" is started before writing.
                if (File.Exists(mapfile))
                {
                    FileHandlerXML fileHandler = new FileHandlerXML(mapfile);
                    fileHandler.ReadXML();
                    fileHandler.WriteMap(newmap);
                    fileHandler.WriteXML();
                }
                else
                {
                    FileHandlerXML fileHandler = new FileHandlerXML(mapfile);
                    fileHandler.WriteRoot("maps");
                    fileHandler.WriteMap(newmap);
                    fileHandler.WriteXML();
                }
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtFolderGame_TextChanged(object sender, EventArgs e)
        {
            // Example: game folder "C:\Game" with default "missions" gives "C:\Game\missions"; if
            // the default is a rooted path, Path.Combine returns it unchanged.
            this.txtFolderMission.Text = Path.Combine(this.txtFolderGame.Text, this._defaultMissionFolder);
        }

    }
}
