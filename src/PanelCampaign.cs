/*
 * Walks the user through a chain of choices (player nation, theatre, opponent nation, start date,
 * operation) and writes each pick into the shared Campaign object. Picking a player nation enables
 * the theatre list and disables the later steps; picking a theatre enables the opponent list and
 * the calendar. Nations are addressed by 1-based id, and getNation reads list position id - 1.
 * Theatre, opponent and date changes all run CheckEntryDates, which narrows the calendar to the
 * dates both sides' theatres share and then has updateOperations refill the operation list and
 * decide whether the start button is enabled. The start click copies the final choices into the
 * campaign, sets starting currency, picks an operation template and logs the result.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CampaignGenerator
{
    public class PanelCampaign : UserControl
    {
        #region Construction

        public PanelCampaign(Settings settings, List<Nation> nations, Campaign campaign, Boolean newCampaign)
        {
            InitializeComponent();

            _settings = settings;
            _nations = nations;

            _campaign = campaign;
            _newCampaign = newCampaign;

            // The full template list is loaded once; updateOperations filters it again for each
            // calendar date.
            _templates = _campaign.getOperationTemplates();

            // Nations are added in list order, so combo index i corresponds to nation id i + 1.
            foreach(Nation nation in _nations)
            {
                this.cboPlayer.Items.Add(nation.Name);
            }

            // Restore from current campaign?
            if (_newCampaign)
            {
                this.cboPlayer.Enabled = true;
                this.cboTheatre.Enabled = false;
                this.cboComputer.Enabled = false;
                this.calendar.Enabled = false;
                this.cboOperation.Enabled = false;
                this.btnStartCampaign.Enabled = false;
            }
            else
            {
                this.btnStartCampaign.Text = "Continue the Current Campaign";
                // Playernation is 1-based. Changing SelectedIndex from its initial -1 raises
                // cboPlayer_SelectedIndexChanged, which fills the theatre list for the saved
                // player.
                this.cboPlayer.SelectedIndex = _campaign.Playernation - 1;
                this.cboPlayer.Enabled = false;
                this.cboTheatre.Enabled = true;
                this.cboComputer.Enabled = false;
                this.calendar.Enabled = false;
                this.cboOperation.Enabled = false;
                this.btnStartCampaign.Enabled = false;
            }

            // Selects the campaign's date; CheckEntryDates later clamps the calendar's range
            // around it.
            calendar.SetDate(_campaign.Date);
        }

        /// <summary>
        /// Assumes the nation with id n sits at list position n - 1. An id of 0, -1 or one past the
        /// count throws ArgumentOutOfRangeException.
        /// </summary>
        private Nation getNation(int id)
        {
            return _nations[id - 1];
        }

        #endregion

        #region Events

        /// <summary>
        /// A new player choice invalidates everything after it, so the theatre list is rebuilt and
        /// the opponent, date, operation and start controls are disabled.
        /// </summary>
        private void cboPlayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._campaign.Playernation = this.cboPlayer.SelectedIndex + 1;

            this.cboTheatre.Enabled = true;
            this.cboComputer.Enabled = false;

            this.calendar.Enabled = false;
            this.cboOperation.Enabled = false;

            this.btnStartCampaign.Enabled = false;

            Nation nation = getNation(this._campaign.Playernation);

            this.cboTheatre.Text = String.Empty;
            this.cboTheatre.Items.Clear();

            foreach (Theatre theatre in nation.Theatres)
            {
                if (_newCampaign)
                {                    
                    this.cboTheatre.Items.Add(theatre.Name);
                }
                else
                {
                    // A continued campaign lists only theatres that end strictly after the
                    // campaign date; a theatre ending on that same day is left out.
                    if (theatre.Enddate.CompareTo(this._campaign.Date) > 0)
                    {
                        this.cboTheatre.Items.Add(theatre.Name);
                    }
                }
            }
        }

        private void cboTheatre_SelectedIndexChanged(object sender, EventArgs e)
        {
            Theatre theatre = getNation(this._campaign.Playernation).getTheatreByName(this.cboTheatre.Text);
            // Clearing the list for another player nation leaves no theatre chosen.
            if (theatre == null)
            {
                return;
            }
            // The region is recorded here so that later steps can match opponent theatres against
            // it.
            this._campaign.CurrentRegion = theatre.Region;

            this.cboComputer.Enabled = true;
            this.cboComputer.Items.Clear();
            this.cboComputer.Text = String.Empty;

            List<Nation> opponents = getOpponentsByTheatre(theatre);
            foreach (Nation opponent in opponents)
            {
                this.cboComputer.Items.Add(opponent.Name);
            }

            this.calendar.Enabled = true;
            this.cboOperation.Enabled = false;
            this.btnStartCampaign.Enabled = false;

            CheckEntryDates();
        }

        /// <summary>
        /// An opponent must meet three tests: it is not the player, it is not in the theatre's
        /// Allies array (null means no allies), and it has at least one theatre matching this one's
        /// region at the campaign date, not at the calendar date.
        /// </summary>
        private List<Nation> getOpponentsByTheatre(Theatre theatre)
        {
            List<Nation> ret = new List<Nation>();

            Nation player = getNation(this._campaign.Playernation);

            foreach(Nation nation in _nations)
            {
                if (!nation.Equals(player))
                   if (theatre.Allies == null || (Array.IndexOf<Int32>(theatre.Allies, nation.Id) == -1))
                       if (nation.getMatchingTheatreByRegion(theatre, _campaign.Date).Count > 0)
                       {
                            ret.Add(nation);
                       }
            }

            return ret;
        }

        /// <summary>
        /// Returns -1 when no nation has this name, for example when the opponent box is empty.
        /// CheckEntryDates treats any id not above 0 as no opponent.
        /// </summary>
        private Int32 getNationIdByName(String name)
        {
            foreach(Nation nation in _nations)
            {              
                if (nation.Name.Equals(name))
                {
                    return nation.Id;
                }               
            }

            return -1;
        }

        /// <summary>
        /// Returns null when no name matches.
        /// </summary>
        private Nation getNationByName(String name)
        {
            foreach (Nation nation in _nations)
            {
                if (nation.Name.Equals(name))
                {
                    return nation;
                }
            }

            return null;
        }

        private void cboComputer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The id comes from the displayed name, because opponent list indexes do not line up
            // with nation ids.
            this._campaign.Computernation = getNationIdByName(cboComputer.Text);

            this.cboOperation.Enabled = true;

            CheckEntryDates();
        }

        private void updateOperations()
        {
            // Templates are filtered against the single selected day. MaxSelectionCount is 1, so
            // SelectionRange.Start is that day.
            _availableTemplates = _campaign.getAvailableTemplates(_templates, this.calendar.SelectionRange.Start);
            // The start button is enabled only when an opponent is chosen and at least one operation
            // template fits the chosen date.
            if (_availableTemplates.Count > 0)
            {
                this.cboOperation.Items.Clear();
                // Index 0 is always this random entry, so named templates start at index 1.
                this.cboOperation.Items.Add("Allow Operation to be Selected Randomly");
                foreach (OperationTemplate template in _availableTemplates)
                {
                    if (template.Name != null && template.Name != String.Empty )
                    {
                        this.cboOperation.Items.Add(template.Name);
                    }
                }

                this.cboOperation.SelectedIndex = 0;
                // At least one template fits the date, but starting also requires a chosen
                // opponent.
                this.btnStartCampaign.Enabled = this.cboComputer.SelectedIndex > -1;
            }
            else
            {
                this.cboOperation.Items.Clear();
                this.cboOperation.Items.Add("None Available");
                this.cboOperation.SelectedIndex = 0;
                this.btnStartCampaign.Enabled = false;
            }
        }

        /// <summary>
        /// Calendar bounds start as the player theatre's dates. If a chosen opponent has a matching
        /// theatre whose dates overlap, the bounds shrink to the overlap. For example, a player
        /// theatre spanning months 1 to 24 and an opponent theatre spanning months 6 to 40 give
        /// months 6 to 24. If the two theatres do not overlap, the player's range stands.
        /// </summary>
        private void CheckEntryDates()
        {
            Nation player = getNation(this._campaign.Playernation);

            String theatreName = this.cboTheatre.Text;
            Theatre playerTheatre = player.getTheatreByName(theatreName);

            if (playerTheatre != null)
            {
                DateTime minDate = playerTheatre.Startdate;
                DateTime maxDate = playerTheatre.Enddate;     

                if (this._campaign.Computernation > 0)
                {
                    Nation computer = getNation(this._campaign.Computernation);

                    // Only the first matching opponent theatre is considered.
                    List<Theatre> computerTheatres = computer.getMatchingTheatreByRegion(playerTheatre, _campaign.Date);
                    if (computerTheatres.Count > 0)
                    {
                        // The two strict comparisons count theatres that merely touch at one end
                        // as not overlapping.
                        Boolean startTest = computerTheatres[0].Startdate.CompareTo(playerTheatre.Enddate) < 0;
                        Boolean endTest = computerTheatres[0].Enddate.CompareTo(playerTheatre.Startdate) > 0;

                        if (startTest && endTest)
                        {
                            if (computerTheatres[0].Startdate.CompareTo(playerTheatre.Startdate) > 0)
                            {
                                minDate = computerTheatres[0].Startdate;
                            }

                            if (computerTheatres[0].Enddate.CompareTo(playerTheatre.Enddate) < 0)
                            {
                                maxDate = computerTheatres[0].Enddate;
                            }
                        }
                    }
                }

                // Can't select a date before the current one
                if (this._campaign.Date.CompareTo(minDate) > 0)
                {
                    minDate = this._campaign.Date;
                }

                // Order the setting of the start and end dates matter
                // Just ensuring the current lower range can't be set above the new top range
                if (minDate.CompareTo(this.calendar.MaxDate) < 0)
                {
                    this.calendar.MinDate = minDate;
                    this.calendar.MaxDate = maxDate;
                }
                else
                {
                    // MonthCalendar throws if MinDate would exceed MaxDate. When the new minimum
                    // is at or past the current maximum, raising MaxDate first keeps the pair
                    // valid at every step.
                    this.calendar.MaxDate = maxDate;
                    this.calendar.MinDate = minDate;
                }
                
            }

            // Runs even when no theatre matched, so the operation list always reflects the current
            // calendar selection.
            updateOperations();
        }

        private void calendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            CheckEntryDates();
        }

        private void btnStartCampaign_Click(object sender, EventArgs e)
        {
            // The nation is re-read from the combo box rather than trusting the value held by the
            // campaign.
            Int32 playerNation = this.cboPlayer.SelectedIndex + 1;
            this._campaign.Playernation = playerNation;

            Theatre playerTheatre = getNation(this._campaign.Playernation).getTheatreByName(this.cboTheatre.Text);
            this._campaign.CurrentRegion = playerTheatre.Region;
            this._campaign.PlayerTheatre = playerTheatre;

            // Base currency is 50, or 100 with the theatre's bonus; Easy multiplies by 1.5, giving
            // 75 or 150.
            Int32 currency = 50;

            if (playerTheatre.StartingPointBonus)
            {
                currency = 100;
            }

            if (_settings.Easy)
            {
                currency = Convert.ToInt32(currency * 1.5);
            }

            this._campaign.Currency = currency;

            this._campaign.Computernation = getNationIdByName(this.cboComputer.Text);
            // This name cannot be missing here, because the start button is enabled only once an
            // opponent is selected from the list.
            Nation computerNation = getNationByName(this.cboComputer.Text);

            // Opponent theatres are matched using the campaign date before it is replaced by the
            // calendar choice below.
            List<Theatre> computerTheatres = computerNation.getMatchingTheatreByRegion(playerTheatre, _campaign.Date);
            if (computerTheatres.Count > 0)
            {
                this._campaign.ComputerTheatre = computerTheatres[0];
            }
            else
            {
                // An opponent with no matching theatre falls back to sharing the player's theatre.
                this._campaign.ComputerTheatre = playerTheatre;
            }

            this._campaign.Date = this.calendar.SelectionRange.Start;

            // Index 0 is the random entry, so list index n maps to the n-th named template of
            // _availableTemplates; unnamed templates are not listed.
            if (this.cboOperation.SelectedIndex != 0 && (this.cboOperation.SelectedIndex - 1) < _availableTemplates.Count)
            {
                // 0 means default behaviour of random selection
                String selectedFilename = _availableTemplates.FindAll(delegate(OperationTemplate template) { return template.Name != null && template.Name != String.Empty; })[this.cboOperation.SelectedIndex - 1].XmlFilename;

                // The template is looked up again by its XML filename through the campaign.
                this._campaign.CurrentOperationTemplate = this._campaign.getOperationTemplate(selectedFilename);
            }
            else
            {
                this._campaign.CurrentOperationTemplate = this._campaign.getRandomOperationTemplate();
            }
            
            // Logs the final values actually stored on the campaign.
            Logger.WriteToLog("Currency set: " + _campaign.Currency);
            Logger.WriteToLog("Player set: " + _campaign.Playernation);
            Logger.WriteToLog("Region set: " + _campaign.CurrentRegion);
            Logger.WriteToLog("Computer set: " + _campaign.Computernation);
            Logger.WriteToLog("Date set: " + _campaign.Date.ToShortDateString());            
        }

        #endregion

        #region Properties

        public System.Windows.Forms.Button btnStartCampaign;
        public ComboBox cboPlayer;
        public ComboBox cboTheatre;
        public ComboBox cboOperation;

        Settings _settings = null;
        List<Nation> _nations = new List<Nation>();

        /// <summary>
        /// The campaign is shared and mutated by every handler; its Playernation and Computernation
        /// fields drive most lookups.
        /// </summary>
        Campaign _campaign = null;
        /// <summary>
        /// True hides past theatres from nothing; false restricts theatres to those still running
        /// after the campaign date.
        /// </summary>
        Boolean _newCampaign;

        List<OperationTemplate> _templates;
        /// <summary>
        /// Set by updateOperations and read by the start click to turn a list index back into a
        /// template.
        /// </summary>
        List<OperationTemplate> _availableTemplates;

        #endregion

        #region Windows Designer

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnStartCampaign = new System.Windows.Forms.Button();
            this.calendar = new System.Windows.Forms.MonthCalendar();
            this.cboComputer = new System.Windows.Forms.ComboBox();
            this.cboPlayer = new System.Windows.Forms.ComboBox();
            this.cboTheatre = new System.Windows.Forms.ComboBox();
            this.lblTheatre = new System.Windows.Forms.Label();
            this.lblComputer = new System.Windows.Forms.Label();
            this.lblPlayer = new System.Windows.Forms.Label();
            this.cboOperation = new System.Windows.Forms.ComboBox();
            this.lblOperation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnStartCampaign
            // 
            this.btnStartCampaign.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnStartCampaign.BackColor = System.Drawing.SystemColors.Control;
            this.btnStartCampaign.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelCampaign_StartaNewCampaign", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnStartCampaign.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartCampaign.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartCampaign.Location = new System.Drawing.Point(85, 302);
            this.btnStartCampaign.Name = "btnStartCampaign";
            this.btnStartCampaign.Size = new System.Drawing.Size(228, 34);
            this.btnStartCampaign.TabIndex = 9;
            this.btnStartCampaign.Text = global::CampaignGenerator.Properties.Settings.Default.PanelCampaign_StartaNewCampaign;
            this.btnStartCampaign.UseVisualStyleBackColor = false;
            this.btnStartCampaign.Click += new System.EventHandler(this.btnStartCampaign_Click);
            // 
            // calendar
            // 
            this.calendar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.calendar.Location = new System.Drawing.Point(86, 101);
            this.calendar.MaxSelectionCount = 1;
            this.calendar.Name = "calendar";
            this.calendar.ShowToday = false;
            this.calendar.ShowTodayCircle = false;
            this.calendar.TabIndex = 6;
            this.calendar.TodayDate = new System.DateTime(1944, 6, 6, 0, 0, 0, 0);
            this.calendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.calendar_DateChanged);
            // 
            // cboComputer
            // 
            this.cboComputer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cboComputer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComputer.FormattingEnabled = true;
            this.cboComputer.Location = new System.Drawing.Point(86, 68);
            this.cboComputer.Name = "cboComputer";
            this.cboComputer.Size = new System.Drawing.Size(228, 21);
            this.cboComputer.TabIndex = 5;
            this.cboComputer.SelectedIndexChanged += new System.EventHandler(this.cboComputer_SelectedIndexChanged);
            // 
            // cboPlayer
            // 
            this.cboPlayer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cboPlayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPlayer.FormattingEnabled = true;
            this.cboPlayer.Location = new System.Drawing.Point(86, 14);
            this.cboPlayer.Name = "cboPlayer";
            this.cboPlayer.Size = new System.Drawing.Size(228, 21);
            this.cboPlayer.TabIndex = 1;
            this.cboPlayer.SelectedIndexChanged += new System.EventHandler(this.cboPlayer_SelectedIndexChanged);
            // 
            // cboTheatre
            // 
            this.cboTheatre.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cboTheatre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTheatre.FormattingEnabled = true;
            this.cboTheatre.Location = new System.Drawing.Point(86, 41);
            this.cboTheatre.Name = "cboTheatre";
            this.cboTheatre.Size = new System.Drawing.Size(228, 21);
            this.cboTheatre.TabIndex = 3;
            this.cboTheatre.SelectedIndexChanged += new System.EventHandler(this.cboTheatre_SelectedIndexChanged);
            // 
            // lblTheatre
            // 
            this.lblTheatre.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTheatre.AutoSize = true;
            this.lblTheatre.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelCampaign_Theatre", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblTheatre.Location = new System.Drawing.Point(11, 41);
            this.lblTheatre.Name = "lblTheatre";
            this.lblTheatre.Size = new System.Drawing.Size(44, 13);
            this.lblTheatre.TabIndex = 2;
            this.lblTheatre.Text = global::CampaignGenerator.Properties.Settings.Default.PanelCampaign_Theatre;
            // 
            // lblComputer
            // 
            this.lblComputer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblComputer.AutoSize = true;
            this.lblComputer.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelCampaign_Computer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblComputer.Location = new System.Drawing.Point(11, 68);
            this.lblComputer.Name = "lblComputer";
            this.lblComputer.Size = new System.Drawing.Size(52, 13);
            this.lblComputer.TabIndex = 4;
            this.lblComputer.Text = global::CampaignGenerator.Properties.Settings.Default.PanelCampaign_Computer;
            // 
            // lblPlayer
            // 
            this.lblPlayer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblPlayer.AutoSize = true;
            this.lblPlayer.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelCampaign_PlayerNation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblPlayer.Location = new System.Drawing.Point(11, 14);
            this.lblPlayer.Name = "lblPlayer";
            this.lblPlayer.Size = new System.Drawing.Size(70, 13);
            this.lblPlayer.TabIndex = 0;
            this.lblPlayer.Text = global::CampaignGenerator.Properties.Settings.Default.PanelCampaign_PlayerNation;
            // 
            // cboOperation
            // 
            this.cboOperation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cboOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOperation.FormattingEnabled = true;
            this.cboOperation.Location = new System.Drawing.Point(86, 275);
            this.cboOperation.Name = "cboOperation";
            this.cboOperation.Size = new System.Drawing.Size(228, 21);
            this.cboOperation.TabIndex = 8;
            // 
            // lblOperation
            // 
            this.lblOperation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblOperation.AutoSize = true;
            this.lblOperation.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::CampaignGenerator.Properties.Settings.Default, "PanelCampaign_Operation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblOperation.Location = new System.Drawing.Point(11, 278);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(53, 13);
            this.lblOperation.TabIndex = 7;
            this.lblOperation.Text = global::CampaignGenerator.Properties.Settings.Default.PanelCampaign_Operation;
            // 
            // PanelCampaign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblOperation);
            this.Controls.Add(this.cboOperation);
            this.Controls.Add(this.lblTheatre);
            this.Controls.Add(this.cboTheatre);
            this.Controls.Add(this.btnStartCampaign);
            this.Controls.Add(this.lblComputer);
            this.Controls.Add(this.lblPlayer);
            this.Controls.Add(this.calendar);
            this.Controls.Add(this.cboComputer);
            this.Controls.Add(this.cboPlayer);
            this.Name = "PanelCampaign";
            this.Size = new System.Drawing.Size(400, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Label lblComputer;
        private Label lblPlayer;
        /// <summary>
        /// Configured for a single-day selection; its MinDate and MaxDate are set only by
        /// CheckEntryDates.
        /// </summary>
        private MonthCalendar calendar;
        private ComboBox cboComputer;
        private Label lblTheatre;        
        private Label lblOperation;
        #endregion
    }
}
