/*
 * Runs the turn cycle of a campaign for Men of War from one window. The constructor loads nation
 * and unit definitions from XML files next to the executable, then reads settings, loads maps, and
 * either restores the serialized campaign or starts a new one. It then replaces the form's content
 * with one panel at a time: campaign setup, purchase, operation, mission, and back to the start
 * panel. Each step's button handler is removed on its first click and only re-added where the step
 * is cancelled or fails. While the start panel waits, a timer watches the game's save file. A
 * change there processes the finished mission and starts the next turn.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Media;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CampaignGenerator
{
    public partial class frmMain : Form
    {
        // Define how to bring a window to the front
        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_MINIMIZE = 6;
        /// <summary>
        /// Of these, DisplayPurchase uses SW_FORCEMINIMIZE and RestoreGame uses SW_SHOWNORMAL.
        /// </summary>
        private const int SW_FORCEMINIMIZE = 11;

        /// <summary>
        /// Set from the game process in DisplayPurchase. While it is IntPtr.Zero, the game window
        /// is neither minimized nor restored.
        /// </summary>
        private IntPtr gameWindowHandle;

        [DllImport("User32")]
        private static extern bool ShowWindow(IntPtr hWnd, int iCmdShow);
        /// <summary>
        /// Posts the show request and returns without waiting, so a busy game window cannot block
        /// this form's UI thread.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        public static string startupPath = Application.StartupPath;
        private string _defaultMissionFolder = @"mods\Campaign\resource\map\single\DCG\DCGmission";
        /// <summary>
        /// Process.GetProcessesByName expects the name without an extension.
        /// </summary>
        private string gameProcessName = "MOW";
        
        private Campaign _campaign;
        private MapManager _mapmanager;
        private Settings _settings;
        /// <summary>
        /// Write time of mission.scn as last seen by saveFileTimer_Tick. If the file was absent at
        /// startup, this stays DateTime.MinValue, so the first save the game writes counts as a
        /// change.
        /// </summary>
        private DateTime _lastWrite;

        /// <summary>
        /// These four lists are filled once in the constructor and then passed by reference to
        /// Campaign, the panels and the editors. Clearing or rebuilding them elsewhere affects all
        /// of these.
        /// </summary>
        private List<Nation> _nations = new List<Nation>();
        private List<EntityType> _vehicletypes = new List<EntityType>();
        private List<EntityType> _squadtypes = new List<EntityType>();
        private List<EntityType> _humantypes = new List<EntityType>();

        /// <summary>
        /// Keys are the vehicle type, the human type, the squad name, and "default" for the
        /// fallback image.
        /// </summary>
        private ImageList imgList = new ImageList();
        private PanelStart _panelStart;
        private PanelCampaign _panelCampaign;
        private PanelPurchase _panelPurchase;
        private PanelOperation _panelOperation;
        private PanelMission _panelMission;

        /// <summary>
        /// True only after RestoreGame has written a mission. Closing the form in the middle of a
        /// turn therefore leaves Campaign.dat as it was last serialized.
        /// </summary>
        private bool _saveOnExit = false;
        private string _version;
        
        // Method delegates that are used to remove the click events from the buttons
        private EventHandler btnStartCampaign_ClickEvent;
        private EventHandler PanelCampaign_btnStartCampaign_ClickEvent;
        /// <summary>
        /// Kept separate from PanelCampaign_btnStartCampaign_ClickEvent because the campaign panel
        /// for a later turn generates a new operation rather than starting a campaign.
        /// </summary>
        private EventHandler FollowupPanelCampaign_btnStartCampaign_ClickEvent;
        private EventHandler PanelPurchase_btnDone_ClickEvent; 
        private EventHandler PanelOperation_btnDone_ClickEvent;
        private EventHandler PanelMission_btnDone_ClickEvent;       

        /// <summary>
        /// The order matters. Campaign.Setup and MapManager need the settings and the four loaded
        /// lists, so a saved campaign can only be restored after all of these exist.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            #region Initial Panel
            
            _panelStart = new PanelStart();
            PanelSetup(_panelStart);
            _panelStart.btnStartCampaign.Focus();
            // This one delegate instance is reused when RestoreGame builds a new start panel, and
            // it is removed and re-added in btnStartCampaign_Click.
            btnStartCampaign_ClickEvent = new EventHandler(btnStartCampaign_Click);
            _panelStart.btnStartCampaign.Click += btnStartCampaign_ClickEvent;
            _panelStart.btnSettings.Click += btnSettings_Click;
            _panelStart.btnMapEditor.Click += btnMapEditor_Click;
            _panelStart.btnOperationEditor.Click += btnOperationEditor_Click;
            _panelStart.btnQuit.Click += btnQuit_Click;
            #endregion

            Version appversion = Assembly.GetExecutingAssembly().GetName().Version; 
            // Only the major and minor parts are kept, so build and revision never reach the log
            // or the settings dialog.
            _version = appversion.Major + "." + appversion.Minor;
            
            Logger.WriteToLog("Starting DCG version " + _version);
            Logger.WriteToLog("Loading xml data");
            FileHandlerXML filereader;
            // Every file matching the pattern contributes, so definitions may be split across
            // several files. GetNations appends into the list it is given, whereas the entity
            // readers return lists that are appended here.
            foreach (String file in Directory.GetFiles(Application.StartupPath, @"Nations*.xml"))
            {
                filereader = new FileHandlerXML(file);
                filereader.ReadXML();
                filereader.GetNations(_nations);
            }

            foreach (String file in Directory.GetFiles(Application.StartupPath, @"Vehicles*.xml"))
            {
                filereader = new FileHandlerXML(file);
                filereader.ReadXML();
                _vehicletypes.AddRange(filereader.GetEntityTypes(@"/vehicles/vehicle"));
            }
            foreach (String file in Directory.GetFiles(Application.StartupPath, @"Squads*.xml"))
            {
                filereader = new FileHandlerXML(file);
                filereader.ReadXML();
                _squadtypes.AddRange(filereader.GetEntityTypes(@"/squads/squad"));
            }
            foreach (String file in Directory.GetFiles(Application.StartupPath, @"Humans*.xml"))
            {
                filereader = new FileHandlerXML(file);
                filereader.ReadXML();
                _humantypes.AddRange(filereader.GetEntityTypes(@"/humans/human"));
            }

            // First time here, load settings.
            try
            {
                _settings = new Settings(Application.StartupPath + @"\Settings.xml", _defaultMissionFolder);
                // The settings dialog opens when any one of the four files it depends on is
                // missing.
                if (!File.Exists(_settings.Savefolder + @"\mission.scn") ||
                    !File.Exists(_settings.Missionfolder + @"\map") ||
                    !File.Exists(_settings.GameFolder + @"\resource\game.pak") ||
                    !File.Exists(_settings.Missionfolder + @"\0.mi"))
                {
                    _settings.settingsDialog(this, _version);
                    LoadIcons();
                }
                else
                    LoadIcons();
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Settings error:" + e.Message);
                // A null _settings means the Settings constructor itself threw. Otherwise the
                // error came later, and the dialog is offered again.
                if (_settings == null)
                {
                    // Without readable settings there are no folders to work with.
                    MessageBox.Show("Unable to read " + Application.StartupPath + @"\Settings.xml: " + e.Message, "Settings Error");
                    Environment.Exit(1);
                }
                _settings.settingsDialog(this, _version);
                LoadIcons();
            }


            // Records the current save time so that a save already present at startup is not taken
            // as a newly finished mission.
            if (File.Exists(_settings.Savefolder + @"\mission.scn"))
                _lastWrite = File.GetLastWriteTime(_settings.Savefolder + @"\mission.scn");
            
            List<String> resourcepaths = new List<string>();
            resourcepaths.Add(@"\resource\game.pak");
            // The resource paths are relative to the game folder, so the entry used here resolves
            // to GameFolder\resource\game.pak.
            _mapmanager = new MapManager(_settings.Missionfolder + @"\map", _settings.GameFolder, resourcepaths);
            foreach (String file in Directory.GetFiles(Application.StartupPath, @"Maps*.xml"))
            {
                _mapmanager.LoadMaps(file);
            }

            // SerializeCampaign opens the file with FileMode.Create, which fails if the Save
            // folder does not exist.
            if (!Directory.Exists(Application.StartupPath + @"\Save"))
                Directory.CreateDirectory(Application.StartupPath + @"\Save");

            if (File.Exists(Application.StartupPath + @"\Save\Campaign.dat"))
            {
                // DeserializeCampaign returns null after showing an error, and that leads to
                // NewCampaign below.
                _campaign = DeserializeCampaign(Application.StartupPath + @"\Save\Campaign.dat");
                _panelStart.lblStartText.Text = @"A campaign is in progress. Continue the campaign in Men of War or click the '" + 
                    _panelStart.btnStartCampaign.Text + @"' button to begin a new campaign.";
            }
            // A saved campaign that can't be read is replaced by a new one, as if none existed.
            if (_campaign == null)
                NewCampaign();

            // Together with the next three status lines, this matches what StartTimer sets.
            SaveFileTimer.Enabled = true;

            statusDate.Text = _campaign.Date.ToLongDateString();
            statusTimer.Text = @"Ready";
            statusProgressBar.MarqueeAnimationSpeed = 50;
        }

        /// <summary>
        /// The splash is shown and DoEvents pumps messages so that it paints before the blocking
        /// loads. Any exception stops loading the remaining icons, but the splash is still closed.
        /// </summary>
        private void LoadIcons()
        {
            // Show the splash screen while loading the icons Men of War uses.
            frmSplash formSplash = new frmSplash();
            formSplash.Show();
            Application.DoEvents();
            try
            {
                Logger.WriteToLog("Loading icons");
                imgList.ImageSize = new Size(26, 13);
                // The path uses forward slashes, which Windows also accepts for file paths.
                System.Drawing.Bitmap noicon = new System.Drawing.Bitmap((Application.StartupPath + @"\icon\_noicon.jpg").Replace('\\', '/'));
                imgList.Images.Add("default", noicon);

                imgList.ColorDepth = ColorDepth.Depth32Bit;
                for (int i = 0; i < _vehicletypes.Count; i++)
                {
                    EntityType entityType = _vehicletypes[i];
                    String path = Application.StartupPath + @"\icon\" + entityType.type + @"_01.dds";
                    // A vehicle icon is copied to icon\<type>_01.dds only when an icon is defined
                    // and that copy does not exist yet. The image is then always read from the
                    // copy.
                    if (entityType.icon != null && !File.Exists(path))
                    {
                        File.Copy(Application.StartupPath + @"\" + entityType.icon, path);
                    }
                    Bitmap newimage = ImageHandler.LoadBitmap(path);
                    // ImageHandler.LoadBitmap returning null leaves the entity without its own
                    // key. Lookups for it then find no image under its key.
                    if (newimage != null)
                        imgList.Images.Add(entityType.type, newimage);
                }
                for (int i = 0; i < _humantypes.Count; i++)
                {
                    EntityType entityType = _humantypes[i];
                    String path = Application.StartupPath + @"\" + entityType.icon;
                    Bitmap newimage = ImageHandler.LoadBitmap(path);
                    if (newimage != null)
                        imgList.Images.Add(entityType.type, newimage);
                }
                for (int i = 0; i < _squadtypes.Count; i++)
                {
                    EntityType entityType = _squadtypes[i];
                    String path = Application.StartupPath + @"\" + entityType.icon;
                    Bitmap newimage = ImageHandler.LoadBitmap(path);
                    if (newimage != null)
                        imgList.Images.Add(entityType.name, newimage);

                }
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Error:" + e.Message);
            }
            formSplash.Close();
            formSplash.Dispose();
        }
        
        private void btnStartCampaign_Click(object sender, EventArgs e)
        {
            // Removed at once so that a second click cannot start another new campaign while the
            // dialog is open.
            _panelStart.btnStartCampaign.Click -= btnStartCampaign_ClickEvent;
            DialogResult result = DialogResult.Yes;
            if (File.Exists(Application.StartupPath + @"\Save\Campaign.dat"))
            {
                result = MessageBox.Show(@"A saved campaign already exists." + "\n" + 
                    @"Starting a new campaign will overwrite it." + 
                    "\n" + "\n" + 
                    @"Continue and start a new campaign?",
                    @"Start a New Campaign",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
            }
            
            // The existing Campaign.dat is not touched here. It is overwritten only when the setup
            // panel's start button is clicked.
            if (result == DialogResult.Yes)
            {
                NewCampaign();
            }
            else
                _panelStart.btnStartCampaign.Click += btnStartCampaign_ClickEvent;
        }
        private void btnSettings_Click(object sender, EventArgs e)
        {
            _settings.settingsDialog(this, _version);
            // Icons are reloaded after every settings dialog, the same as at startup.
            LoadIcons();
        }
        private void btnMapEditor_Click(object sender, EventArgs e)
        {
            // Each editor runs modally on the same MapManager instance the campaign uses, and is
            // disposed when it closes.
            frmMapEditor formMapEditor = new frmMapEditor(_mapmanager);
            formMapEditor.ShowDialog();
            formMapEditor.Dispose();
        }
        private void btnOperationEditor_Click(object sender, EventArgs e)
        {
            frmOperationEditor formOperationEditor = new frmOperationEditor(_mapmanager, _nations);
            formOperationEditor.ShowDialog();
            formOperationEditor.Dispose();
        }
        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }
        public void NewCampaign()
        {
            // Pausing stops save-file changes made during setup from triggering mission
            // processing.
            PauseTimer();   
            Logger.ClearLog();
            _saveOnExit = false;

            _campaign = new Campaign(_settings, _mapmanager,
                _nations, _vehicletypes, _squadtypes, _humantypes);

            _campaign.Date = new DateTime(1939, 9, 1); 
            // Use nation 1 by default for both the player and the computer
            _campaign.Playernation = 1;
            // Until the panel changes them, both sides use nation 1.
            _campaign.Computernation = 1;

            _panelCampaign = new PanelCampaign(_settings, _nations, _campaign, true);
            PanelSetup(_panelCampaign);
            _panelCampaign.cboPlayer.Focus();
            PanelCampaign_btnStartCampaign_ClickEvent = new EventHandler(PanelCampaign_btnStartCampaign_Click);
            _panelCampaign.btnStartCampaign.Click += PanelCampaign_btnStartCampaign_ClickEvent;
            // The button starts disabled, so it can only be clicked once PanelCampaign enables it.
            _panelCampaign.btnStartCampaign.Enabled = false;
        }
        private void PanelCampaign_btnStartCampaign_Click(object sender, EventArgs e)
        {
            _panelCampaign.btnStartCampaign.Click -= PanelCampaign_btnStartCampaign_ClickEvent;
            this.Cursor = Cursors.WaitCursor;
            Logger.WriteToLog("New campaign button clicked");
            _saveOnExit = false;

            // Serialized before the first mission is generated, so Campaign.dat holds the fresh
            // campaign. That is also what it holds if the program closes before RestoreGame.
            SerializeCampaign(Application.StartupPath + @"\Save\Campaign.dat", _campaign);

            _campaign.GenerateNewMissionAndCalculateVictory();
            this.Cursor = Cursors.Default;
            DisplayPurchase();
        }

        public void DisplayCampaign()
        {
            // Cleared because the in-memory campaign is about to change. Campaign.dat keeps the
            // state RestoreGame wrote.
            _saveOnExit = false;
            // When this function is called Men of War will be in the data collector that is part of the 
            // generated mission. This function will process the results of that data collector, calculate
            // the results, and create a new mission for the user to complete and carry onto the next turn.
            if (_campaign.GenerateNewMissionAndCalculateVictory())
            {
                // True leads to the follow-up campaign panel, where a theatre is chosen and a new
                // operation is generated. False goes straight to purchase.
                PauseTimer();

                _panelCampaign = new PanelCampaign(_settings, _nations, _campaign, false);
                PanelSetup(_panelCampaign);
                _panelCampaign.cboTheatre.Focus();
                FollowupPanelCampaign_btnStartCampaign_ClickEvent = new EventHandler(FollowupPanelCampaign_btnStartCampaign_Click);
                _panelCampaign.btnStartCampaign.Click += FollowupPanelCampaign_btnStartCampaign_ClickEvent;
            }
            else
                DisplayPurchase();
        }
        private void FollowupPanelCampaign_btnStartCampaign_Click(object sender, EventArgs e)
        {
            // Removed only after the click. Unlike the first campaign panel, its button is left
            // enabled.
            _panelCampaign.btnStartCampaign.Click -= FollowupPanelCampaign_btnStartCampaign_ClickEvent;
            this.Cursor = Cursors.WaitCursor;
            Logger.WriteToLog("Continue campaign button clicked");
            _campaign.GenerateNewOperation();
            // The save holds the new operation before any purchases are made.
            SerializeCampaign(Application.StartupPath + @"\Save\Campaign.dat", _campaign);
            this.Cursor = Cursors.Default;
            DisplayPurchase();
        }
        public void DisplayPurchase()
        {
            this.Cursor = Cursors.WaitCursor;
            if (_campaign != null)
            {
                statusDate.Text = _campaign.Date.ToLongDateString();
                // The text returned by DeployUnits is appended to the campaign message, which the
                // purchase panel then shows.
                _campaign.Message += _campaign.CurrentOperation.DeployUnits();
            }
            System.Diagnostics.Process[] runningProcesses = System.Diagnostics.Process.GetProcessesByName(gameProcessName);
            foreach (System.Diagnostics.Process process in runningProcesses)
            {
                // With several matching processes, the last one's window handle is used. With
                // none, the previous handle remains.
                gameWindowHandle = process.MainWindowHandle;
            }
            if (!gameWindowHandle.Equals(IntPtr.Zero))
            {
                // Minimizes the game so this form can be seen. The game is shown again in
                // RestoreGame.
                ShowWindowAsync(gameWindowHandle, SW_FORCEMINIMIZE);
            }
            // Pumps messages so the cursor change and the minimize take effect before the purchase
            // panel is built.
            Application.DoEvents();
            bool playerinsupply = _campaign.CurrentOperation.IsPlayerInSupply();
                _panelPurchase = new PanelPurchase(_campaign, _campaign.MissionData,
                    _campaign.Message, imgList, playerinsupply);
                PanelSetup(_panelPurchase);
                this.Cursor = Cursors.Default;
                _panelPurchase.btnDone.Focus();
                PanelPurchase_btnDone_ClickEvent = new EventHandler(PanelPurchase_btnDone_Click);
                // The supply state is read once before the panel is built and then passed to it.
                _panelPurchase.btnDone.Click += PanelPurchase_btnDone_ClickEvent;
            
        }
        private void PanelPurchase_btnDone_Click(object sender, EventArgs e)
        {
            _panelPurchase.btnDone.Click -= PanelPurchase_btnDone_ClickEvent;
            DisplayOperation();
        }
        private void DisplayOperation()
        {
            this.Cursor = Cursors.WaitCursor;
            // Carries the currency left in MissionData after purchasing back into the campaign, so
            // that it persists into the next turn.
            _campaign.Currency = _campaign.MissionData.Currency;
            _panelOperation = new PanelOperation(_mapmanager, _campaign.CurrentOperation);
            PanelSetup(_panelOperation);
            this.Cursor = Cursors.Default;
            _panelOperation.btnDone.Focus();
            PanelOperation_btnDone_ClickEvent = new EventHandler(PanelOperation_btnDone_Click);
            _panelOperation.btnDone.Click += PanelOperation_btnDone_ClickEvent;
        }
        private void PanelOperation_btnDone_Click(object sender, EventArgs e)
        {
            _panelOperation.btnDone.Click -= PanelOperation_btnDone_ClickEvent;
            DisplayMission();
        }
        private void DisplayMission()
        {
            this.Cursor = Cursors.WaitCursor;
            // Double attacks are resolved before AddMap, because the map is chosen for the
            // operation as it stands afterwards.
            _campaign.CurrentOperation.ResolveDoubleAttacks();
            string errormessage = _campaign.AddMap();
            // AddMap returns null on success, or a message on failure. On failure the operation
            // panel stays and its button is re-attached, so the user can change the operation and
            // try again.
            if (errormessage != null)
            {
                MessageBox.Show(errormessage, "Unable to Generate Mission");
                this.Cursor = Cursors.Default;
                _panelOperation.btnDone.Click += PanelOperation_btnDone_ClickEvent;
                return;
            }
            // New units must be added before positioning, so that they receive positions as well.
            _campaign.MissionData.AddNewUnits();
            _campaign.MissionData.PositionEntities();
            // The briefing replaces the campaign message rather than being appended to it.
            _campaign.Message = _campaign.getMissionBriefing();
            _panelMission = new PanelMission(_mapmanager, _campaign.CurrentOperation,
                _campaign.MissionData, _campaign.Message, imgList);
            PanelSetup(_panelMission);
            this.Cursor = Cursors.Default;
            _panelMission.btnDone.Focus();
            PanelMission_btnDone_ClickEvent = new EventHandler(PanelMission_btnDone_Click);
            _panelMission.btnDone.Click += PanelMission_btnDone_ClickEvent;
        }
        private void PanelMission_btnDone_Click(object sender, EventArgs e)
        {
            _panelMission.btnDone.Click -= PanelMission_btnDone_ClickEvent;
            RestoreGame();
        }

        private void RestoreGame()
        {
            if (!gameWindowHandle.Equals(IntPtr.Zero))
            {
                ShowWindowAsync(gameWindowHandle, SW_SHOWNORMAL);
            }
            // The mission is written before serializing, so Campaign.dat matches the mission file
            // the game will load.
            _campaign.WriteMission();
            SerializeCampaign(Application.StartupPath + @"\Save\Campaign.dat", _campaign);

            string soundpath = Application.StartupPath + @"\sound\tada.wav";
            if (File.Exists(soundpath))
            {
                SoundPlayer soundPlay = new SoundPlayer();
                soundPlay.SoundLocation = soundpath;    
                // SoundPlayer.Play returns immediately and plays in the background.
                soundPlay.Play();
            }

            Logger.WriteToLog("New mission generated.");
            // The date advances after serializing. For example, if the file holds day D, memory
            // holds D plus one day, and closing the form saves D plus one day because _saveOnExit
            // is now true.
            _campaign.Date = _campaign.Date.AddDays(1);
            // A new start panel is built, because PanelSetup cleared the old one from the form,
            // and all five handlers are attached to it again.
            _panelStart = new PanelStart();
            PanelSetup(_panelStart);
            _panelStart.lblStartText.Text = @"A campaign is in progress. Continue the campaign in Men of War or click the '" +
                _panelStart.btnStartCampaign.Text + @"' button to begin a new campaign.";
            _panelStart.btnStartCampaign.Focus();
            _panelStart.btnStartCampaign.Click += btnStartCampaign_ClickEvent;
            _panelStart.btnSettings.Click += btnSettings_Click;
            _panelStart.btnMapEditor.Click += btnMapEditor_Click;
            _panelStart.btnOperationEditor.Click += btnOperationEditor_Click;
            _panelStart.btnQuit.Click += btnQuit_Click;
            _saveOnExit = true;
            // Watching the save file resumes only now, once the mission file has been written.
            StartTimer();
        }        
        private Stream TryOpen(string filename)
        {
            if (!File.Exists(filename))
                return null;
            try
            {
                return File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None); 
            }
            catch (FileNotFoundException e)
            {
                Logger.WriteToLog("Error:" + e.Message);
                return null;
            }
        }
        private void PauseTimer()
        {
            // The status bar reflects whether the save file is being watched: the marquee is
            // hidden while paused and animated while waiting.
            SaveFileTimer.Enabled = false;
            if (_campaign != null)
                statusDate.Text = _campaign.Date.ToLongDateString();
            statusTimer.Text = "";
            statusProgressBar.MarqueeAnimationSpeed = 0;
            statusProgressBar.Visible = false;
        }
        private void StartTimer()
        {
            if (_campaign != null)
                statusDate.Text = _campaign.Date.ToLongDateString();
            statusTimer.Text = @"Ready";
            statusProgressBar.MarqueeAnimationSpeed = 50;
            statusProgressBar.Visible = true;
            SaveFileTimer.Enabled = true;

        }
        private void saveFileTimer_Tick(object sender, EventArgs e)
        {
            // The designer sets no interval, so the WinForms timer default of 100 ms applies
            // between checks.
            string missionpath = _settings.Savefolder + @"\mission.scn";
            if (File.Exists(missionpath))
            {
                DateTime write = File.GetLastWriteTime(_settings.Savefolder + @"\mission.scn");
                TimeSpan span = DateTime.Now.Subtract(write);
                // Times are compared as long time strings, so only the time of day to the second
                // counts. For example, 14:05:07.200 and 14:05:07.900 compare as equal.
                if (!_lastWrite.ToLongTimeString().Equals(write.ToLongTimeString()))
                {
                    // The write must be more than 100 ms old before it is processed. For example,
                    // a write at 12:00:00.000 seen at .050 is logged and left until a later tick,
                    // and one seen at .150 is processed.
                    if (span.TotalMilliseconds > 100)
                    {
                        // Paused before DisplayCampaign, so further ticks do not process the same
                        // save again while the panels are open.
                        PauseTimer();
                        Logger.WriteToLog("Save file write time change detected. Old time: " + _lastWrite.ToLongTimeString() +
                            " New time: " + write.ToLongTimeString() + " Milliseconds since save: " + span.TotalMilliseconds +
                            " Generating new mission.");
                        DisplayCampaign();
                        // Updated only after processing. The timer is paused by then, and
                        // RestoreGame restarts it.
                        _lastWrite = write;
                    }
                    else
                    {
                        Logger.WriteToLog("Save file write time change detected. Old time: " + _lastWrite.ToLongTimeString() +
                            " New time: " + write.ToLongTimeString() + " Milliseconds since save: " + span.TotalMilliseconds +
                            " Waiting until > 100...");
                    }
                }
            }
        }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are saved on every close. The campaign is saved only once a mission has
            // been written in this session.
            _settings.Save(Application.StartupPath + @"\Settings.xml");
            if (_campaign != null && _saveOnExit)
            {
                SerializeCampaign(Application.StartupPath + @"\Save\Campaign.dat", _campaign);
                Logger.WriteToLog("Campaign saved on exit.");
            }
            else
                Logger.WriteToLog("Campaign not saved on exit.");
        }

        /// <summary>
        /// This function serializes the campaign setup so the user can continue the campaign 
        /// later.
        /// </summary>
        public void SerializeCampaign(string filename, Campaign toSerialize)
        {
            // FileMode.Create truncates an existing file. Serialization exceptions are not caught
            // and reach the caller.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                bFormatter.Serialize(stream, toSerialize);
            }
        }

        /// <summary>
        /// This function reads the campaign setup from a serialized file.
        /// </summary>
        public Campaign DeserializeCampaign(string filename)
        {
            try
            {
                Campaign campaign = null;
                using (Stream stream = File.Open(filename, FileMode.Open))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    campaign = (Campaign)bFormatter.Deserialize(stream);
                }
                // Setup reattaches the settings, map manager and shared lists after
                // deserialization. Any failure in reading, casting or Setup ends in the catch
                // below.
                campaign.Setup(_settings, _mapmanager,
                _nations, _vehicletypes, _squadtypes, _humantypes);
                return campaign;
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Error:" + e.Message);
                MessageBox.Show(@"Unable to load campaign data from " + filename +
                    @". It may be necessary exit the program and delete " + filename +
                    @".", @"Deserialization Error");
            }

            return null;
        }

        private void PanelSetup(Control control)
        {
            this.SuspendLayout();
            // The status bar reference is kept so that it survives Controls.Clear and is added
            // back first.
            StatusStrip bar = StatusBar;
            Controls.Clear();
            Controls.Add(bar);
            // Added before it is sized, so that its controls are laid out with their handles (Mono).
            Controls.Add(control);

            // The border is the window size minus the client size. With a 16-pixel border and a
            // 600-pixel-wide panel, the form is widened to at least 616 pixels and cannot be
            // resized below that.
            int borderWidth = Width - ClientSize.Width;
            int borderHeight = Height - ClientSize.Height;
            Width = Math.Max(Width, control.Width + borderWidth);
            Height = Math.Max(Height, control.Height + borderHeight);
            MinimumSize = new Size(control.Width + borderWidth,
                control.Height + borderHeight);

            control.Width = ClientSize.Width;
            // The panel fills the client area above the status bar. A 644 by 534 client area gives
            // a 644 by 512 panel with the 22-pixel bar from the designer. Anchoring on all sides
            // keeps it filling the form on later resizes.
            control.Height = ClientSize.Height - StatusBar.Height;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.ResumeLayout();
        }
    }
}
