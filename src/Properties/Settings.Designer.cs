namespace CampaignGenerator.Properties {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Start a New Campaign")]
        public string PanelStart_StartaNewCampaign {
            get {
                return ((string)(this["PanelStart_StartaNewCampaign"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Settings")]
        public string PanelStart_Settings {
            get {
                return ((string)(this["PanelStart_Settings"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Map Data Editor")]
        public string PanelStart_MapDataEditor {
            get {
                return ((string)(this["PanelStart_MapDataEditor"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Operation Editor")]
        public string PanelStart_OperationEditor {
            get {
                return ((string)(this["PanelStart_OperationEditor"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Quit")]
        public string PanelStart_Quit {
            get {
                return ((string)(this["PanelStart_Quit"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Player Nation")]
        public string PanelCampaign_PlayerNation {
            get {
                return ((string)(this["PanelCampaign_PlayerNation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Theatre")]
        public string PanelCampaign_Theatre {
            get {
                return ((string)(this["PanelCampaign_Theatre"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Computer")]
        public string PanelCampaign_Computer {
            get {
                return ((string)(this["PanelCampaign_Computer"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Operation")]
        public string PanelCampaign_Operation {
            get {
                return ((string)(this["PanelCampaign_Operation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Start a New Campaign")]
        public string PanelCampaign_StartaNewCampaign {
            get {
                return ((string)(this["PanelCampaign_StartaNewCampaign"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Done")]
        public string PanelPurchase_Done {
            get {
                return ((string)(this["PanelPurchase_Done"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Add Empty Squad")]
        public string PanelPurchase_AddEmptySquad {
            get {
                return ((string)(this["PanelPurchase_AddEmptySquad"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Drag soldiers between squads and vehicles.")]
        public string PanelPurchase_DragDropInstructions {
            get {
                return ((string)(this["PanelPurchase_DragDropInstructions"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Disband")]
        public string PanelPurchase_Disband {
            get {
                return ((string)(this["PanelPurchase_Disband"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Force Pool")]
        public string PanelPurchase_ForcePool {
            get {
                return ((string)(this["PanelPurchase_ForcePool"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Done")]
        public string PanelOperation_Done {
            get {
                return ((string)(this["PanelOperation_Done"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Done")]
        public string PanelMission_Done {
            get {
                return ((string)(this["PanelMission_Done"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Blue: setup area. Red: objectives. Cyan: your units. White: the selected unit.")]
        public string PanelMissionKey {
            get {
                return ((string)(this["PanelMissionKey"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Battle Deployment Map")]
        public string PanelMission_BattleDeploymentMap {
            get {
                return ((string)(this["PanelMission_BattleDeploymentMap"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Player Units")]
        public string PanelMission_PlayerUnits {
            get {
                return ((string)(this["PanelMission_PlayerUnits"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Add New Map")]
        public string frmSettings_AddNewMap {
            get {
                return ((string)(this["frmSettings_AddNewMap"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Done")]
        public string frmSettings_Done {
            get {
                return ((string)(this["frmSettings_Done"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Do this only once after install.")]
        public string frmSettings_Dothisonlyonceafterinstall {
            get {
                return ((string)(this["frmSettings_Dothisonlyonceafterinstall"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Easy")]
        public string frmSettings_Easy {
            get {
                return ((string)(this["frmSettings_Easy"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Extract All Maps")]
        public string frmSettings_ExtractAllMaps {
            get {
                return ((string)(this["frmSettings_ExtractAllMaps"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fuel/Ammo Consumption Enabled")]
        public string frmSettings_FuelAmmoComsumptionEnabled {
            get {
                return ((string)(this["frmSettings_FuelAmmoComsumptionEnabled"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Game Folder")]
        public string frmSettings_MenofWarFolder {
            get {
                return ((string)(this["frmSettings_MenofWarFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Mission Folder")]
        public string frmSettings_MissionFolder {
            get {
                return ((string)(this["frmSettings_MissionFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("No Night Battles")]
        public string frmSettings_NoNightBattles {
            get {
                return ((string)(this["frmSettings_NoNightBattles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Player Units Begin with Orders")]
        public string frmSettings_PlayerUnitsBeginwithOrders {
            get {
                return ((string)(this["frmSettings_PlayerUnitsBeginwithOrders"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Save Folder")]
        public string frmSettings_SaveFolder {
            get {
                return ((string)(this["frmSettings_SaveFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Use this to load the data of a new map.")]
        public string frmSettings_Usethistoloadthedata {
            get {
                return ((string)(this["frmSettings_Usethistoloadthedata"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Done")]
        public string frmMapEditor_Done {
            get {
                return ((string)(this["frmMapEditor_Done"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Edge")]
        public string frmMapEditor_Edge {
            get {
                return ((string)(this["frmMapEditor_Edge"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Entrenchment")]
        public string frmMapEditor_Entrenchment {
            get {
                return ((string)(this["frmMapEditor_Entrenchment"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Invasion Beach")]
        public string frmMapEditor_InvasionBeach {
            get {
                return ((string)(this["frmMapEditor_InvasionBeach"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Map Data Editor")]
        public string frmMapEditor_MapDataEditor {
            get {
                return ((string)(this["frmMapEditor_MapDataEditor"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Save Map Properties")]
        public string frmMapEditor_SaveMapProperties {
            get {
                return ((string)(this["frmMapEditor_SaveMapProperties"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select Category")]
        public string frmMapEditor_SelectCategory {
            get {
                return ((string)(this["frmMapEditor_SelectCategory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select Edge to Edit")]
        public string frmMapEditor_SelectEdgetoEdit {
            get {
                return ((string)(this["frmMapEditor_SelectEdgetoEdit"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select Map to Edit")]
        public string frmMapEditor_SelectMaptoEdit {
            get {
                return ((string)(this["frmMapEditor_SelectMaptoEdit"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select Regions")]
        public string frmMapEditor_SelectRegions {
            get {
                return ((string)(this["frmMapEditor_SelectRegions"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Select Season")]
        public string frmMapEditor_SelectSeason {
            get {
                return ((string)(this["frmMapEditor_SelectSeason"]));
            }
        }
    }
}
