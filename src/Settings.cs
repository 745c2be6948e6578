/*
 * Holds the user's folder paths, gameplay flags and unit and air-attack numbers, loaded from an
 * XML settings file through FileHandlerXML. The constructor reads every value, settingsDialog lets
 * a modal frmSettings form edit the folders and four flags, and Save writes values back key by
 * key. The XML paths used in the constructor and in Save must match for a setting to survive a
 * save and reload. Save writes the three folders, the four flags and seven numeric values, but not
 * the pak file lists or the point ceiling. The properties give direct read and write access
 * without checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CampaignGenerator
{
    // Settings
    //
    // Stores user-configured settings like folder paths.
    // Provides an interface for saving settings to disk.
    //
    public class Settings
    {
        private string _gameFolder;
        private string _missionfolder;
        private string _savefolder;
        private string _defaultMissionFolder;
        private bool _ammofuel;
        private bool _playerorders;
        private bool _easy;
        private bool _nonightbattles;
        private List<string> _mappakfiles = new List<string>();
        private List<string> _iconpakfiles = new List<string>();

        /// <summary>
        /// These initial values are always replaced, because the constructor assigns every one of
        /// these fields from the file.
        /// </summary>
        private int _unitsBaseMin = 3;
        private int _unitsBaseMax = 7;
        private int _unitsRandomComputerBonus = 5;
        private int _unitsMaxComputerTrendBonus = 10;
        private int _unitsReserveComputerBonus = 5;
        private int _airAttackProbability = 10;
        private int _airAttackRunsMax = 20;
        private int _pointCeiling = 200;

        /// <summary>
        /// Conversions run in order and are not guarded. A non-numeric or non-boolean text throws
        /// FormatException and aborts construction.
        /// </summary>
        public Settings(string settingsfilename, string defaultMissionFolder) {
            // Read the Settings XML file.
            FileHandlerXML FH_settingsXML = new FileHandlerXML(settingsfilename);
            FH_settingsXML.ReadXML();

            _gameFolder = FH_settingsXML.GetInnerText("settings/gamefolder");
            _missionfolder = FH_settingsXML.GetInnerText("settings/missionfolder");
            _savefolder = FH_settingsXML.GetInnerText("settings/savefolder");
            // An empty or null save folder falls back to the user's Personal (Documents) folder.
            if (_savefolder == null || _savefolder.Equals("")) {
                _savefolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            _mappakfiles = FH_settingsXML.GetChildNodesText("settings/mappakfiles/mappakfile");
            _iconpakfiles = FH_settingsXML.GetChildNodesText("settings/iconpakfiles/iconpakfile");
            // Convert.ToBoolean on a null string gives false and Convert.ToInt32 on a null string
            // gives 0, so a null from GetInnerText yields those values.
            _ammofuel = Convert.ToBoolean(FH_settingsXML.GetInnerText("settings/ammofuel"));
            _playerorders = Convert.ToBoolean(FH_settingsXML.GetInnerText("settings/playerorders"));
            _easy = Convert.ToBoolean(FH_settingsXML.GetInnerText("settings/easy"));
            _nonightbattles = Convert.ToBoolean(FH_settingsXML.GetInnerText("settings/nonightbattles"));

            _unitsBaseMin = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/unitsbasemin"));
            _unitsBaseMax = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/unitsbasemax"));
            _unitsRandomComputerBonus = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/unitsrandomcomputerbonus"));
            _unitsMaxComputerTrendBonus = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/unitsmaxcomputertrendbonus"));
            _unitsReserveComputerBonus = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/unitsreservecomputerbonus"));
            _airAttackProbability = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/airattackprobability"));
            _airAttackRunsMax = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/airattackrunsmax"));

            _pointCeiling = Convert.ToInt32(FH_settingsXML.GetInnerText("settings/pointceiling"));

            _defaultMissionFolder = defaultMissionFolder;
        }

        /// <summary>
        /// Only the folders and four flags go through the form. The unit, air-attack and point
        /// values are not shown or changed here.
        /// </summary>
        public void settingsDialog(IWin32Window form, string version) {
            frmSettings frmSettings = new frmSettings(_defaultMissionFolder, version);
            frmSettings.Mappakfiles = _mappakfiles;
            frmSettings.Iconpakfiles = _iconpakfiles;
            frmSettings.txtFolderMission.Text = _missionfolder;
            if (_gameFolder == null || _gameFolder.Equals(string.Empty)) {
                // The registry lookup can return a "not found" or "install location unknown"
                // message instead of a path, and that text is put into the game-folder box as is.
                _gameFolder = FindInstallLocation("Men of War (Remove Only)");
            }
            frmSettings.txtFolderGame.Text = _gameFolder;
            frmSettings.txtFolderSave.Text = _savefolder;
            frmSettings.chkConsumption.Checked = _ammofuel;
            frmSettings.chkPlayerOrders.Checked = _playerorders;
            frmSettings.chkEasy.Checked = _easy;
            frmSettings.chkNoNightBattles.Checked = _nonightbattles;
            // The DialogResult is ignored, so the control values are copied back however the
            // dialog was closed.
            frmSettings.ShowDialog(form);
            _gameFolder = frmSettings.txtFolderGame.Text;
            _missionfolder = frmSettings.txtFolderMission.Text;
            _savefolder = frmSettings.txtFolderSave.Text;
            _ammofuel = frmSettings.chkConsumption.Checked;
            _playerorders = frmSettings.chkPlayerOrders.Checked;
            _easy = frmSettings.chkEasy.Checked;
            _nonightbattles = frmSettings.chkNoNightBattles.Checked;
            // Dispose comes last because the controls are read just above.
            frmSettings.Dispose();
        }

        /// <summary>
        /// A fresh FileHandlerXML is used without ReadXML, and each key is written by its own
        /// WriteXML call.
        /// </summary>
        public void Save(string settingsfilename) {
            FileHandlerXML FH_settingsXML = new FileHandlerXML(settingsfilename);
            FH_settingsXML.WriteXML("settings/gamefolder", _gameFolder);
            FH_settingsXML.WriteXML("settings/missionfolder", _missionfolder);
            FH_settingsXML.WriteXML("settings/savefolder", _savefolder);
            FH_settingsXML.WriteXML("settings/ammofuel", _ammofuel.ToString());
            FH_settingsXML.WriteXML("settings/playerorders", _playerorders.ToString());
            FH_settingsXML.WriteXML("settings/easy", _easy.ToString());
            FH_settingsXML.WriteXML("settings/nonightbattles", _nonightbattles.ToString());

            FH_settingsXML.WriteXML("settings/unitsbasemin", _unitsBaseMin.ToString());
            FH_settingsXML.WriteXML("settings/unitsbasemax", _unitsBaseMax.ToString());
            FH_settingsXML.WriteXML("settings/unitsrandomcomputerbonus", _unitsRandomComputerBonus.ToString());
            FH_settingsXML.WriteXML("settings/unitsmaxcomputertrendbonus", _unitsMaxComputerTrendBonus.ToString());
            FH_settingsXML.WriteXML("settings/unitsreservecomputerbonus", _unitsReserveComputerBonus.ToString());
            FH_settingsXML.WriteXML("settings/airattackprobability", _airAttackProbability.ToString());
            FH_settingsXML.WriteXML("settings/airattackrunsmax", _airAttackRunsMax.ToString());
        }

        /// <summary>
        /// Scans each uninstall subkey under HKEY_LOCAL_MACHINE for an exact DisplayName match and
        /// returns its InstallLocation. On no match it returns a message built from name instead of
        /// null, so the result is never null.
        /// </summary>
        private string FindInstallLocation(string name) {
            string registry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registry)) {
                foreach (string subkeyName in key.GetSubKeyNames()) {
                    using (Microsoft.Win32.RegistryKey subkey = key.OpenSubKey(subkeyName)) {
                        string displayName;
                        try {
                            // A subkey without DisplayName gives null, so ToString throws. The
                            // catch logs this and the scan moves on to the next subkey.
                            displayName = subkey.GetValue("DisplayName").ToString();
                            if (displayName != null && displayName.Equals(name)) {
                                if (subkey.GetValue("InstallLocation") == null) {
                                    return name + " install location unknown";
                                }
                                return subkey.GetValue("InstallLocation").ToString();
                            }
                        }
                        catch (Exception ex) {
                            Logger.WriteToLog("Error:" + ex.Message);
                        }
                    }
                }
            }
            return name + " not found";
        }

        public string GameFolder {
            get {
                return _gameFolder;
            }

            set {
                _gameFolder = value;
            }
        }

        public string Missionfolder {
            get {
                return _missionfolder;
            }
            set {
                _missionfolder = value;
            }
        }

        public string Savefolder {
            get {
                return _savefolder;
            }

            set {
                _savefolder = value;
            }
        }

        /// <summary>
        /// The constructor loads this list, but Save does not write it, so changes made through the
        /// setter are not saved to the file.
        /// </summary>
        public List<string> Mappakfiles {
            get {
                return _mappakfiles;
            }

            set {
                _mappakfiles = value;
            }
        }

        public List<string> Iconpakfiles {
            get {
                return _iconpakfiles;
            }

            set {
                _iconpakfiles = value;
            }
        }

        public bool Ammofuel {
            get {
                return _ammofuel;
            }

            set {
                _ammofuel = value;
            }
        }

        public bool Playerorders {
            get {
                return _playerorders;
            }

            set {
                _playerorders = value;
            }
        }

        public bool Easy {
            get {
                return _easy;
            }

            set {
                _easy = value;
            }
        }

        public bool Nonightbattles {
            get {
                return _nonightbattles;
            }

            set {
                _nonightbattles = value;
            }
        }

        /// <summary>
        /// Nothing here checks that UnitsBaseMin is at most UnitsBaseMax.
        /// </summary>
        public int UnitsBaseMin {
            get {
                return _unitsBaseMin;
            }

            set {
                _unitsBaseMin = value;
            }
        }

        public int UnitsBaseMax {
            get {
                return _unitsBaseMax;
            }

            set {
                _unitsBaseMax = value;
            }
        }

        public int UnitsRandomComputerBonus {
            get {
                return _unitsRandomComputerBonus;
            }

            set {
                _unitsRandomComputerBonus = value;
            }
        }

        public int UnitsMaxComputerTrendBonus {
            get {
                return _unitsMaxComputerTrendBonus;
            }

            set {
                _unitsMaxComputerTrendBonus = value;
            }
        }

        public int UnitsReserveComputerBonus {
            get {
                return _unitsReserveComputerBonus;
            }

            set {
                _unitsReserveComputerBonus = value;
            }
        }

        public int AirAttackProbability {
            get {
                return _airAttackProbability;
            }

            set {
                _airAttackProbability = value;
            }
        }

        public int AirAttackRunsMax {
            get {
                return _airAttackRunsMax;
            }

            set {
                _airAttackRunsMax = value;
            }
        }

        /// <summary>
        /// The constructor reads the point ceiling, but Save does not write it back.
        /// </summary>
        public int PointCeiling {
            get {
                return _pointCeiling;
            }

            set {
                _pointCeiling = value;
            }
        }
    }
}
