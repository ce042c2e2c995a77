/*
 * Settings form for the tracker: it loads stored settings into a set of stacked pages, lets the
 * user edit them, and writes them back through rtCommon.configuration. ConfigSP_Load builds the
 * shared RTCommon, requires accepted terms and, when a password is stored, a password dialog;
 * loadConfiguration then fills the controls and changeLanguage relabels them from the chosen
 * language file. ChangePanel switches pages from the Options menu, and the SIM page swaps in its
 * own menu, whose Cancel returns to the page recorded in oldPanel (Apply does so after a
 * successful save). saveConfiguration validates and saves for Apply, Exit, SIM Apply and form
 * closing, and shows the Configurations page when a check fails.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;

using JVUtils;
using CommonDLL;

using System.Reflection;
using System.Xml.XPath;
using System.Security.Principal;
using System.Security.Permissions;



namespace RTConfigSP
{
    /// <summary>
    /// One form holds every page; only the control chosen by ChangePanel is visible at a time, and
    /// all persisted values pass through rtCommon.configuration.
    /// </summary>
    public class ConfigSP : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer controls, all created and wired in InitializeComponent; the pnl*, wbHelp and
        /// panel* containers are the pages and rows that ChangePanel shows and hides.
        /// </summary>
        private System.Windows.Forms.MainMenu mmConfig;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.MenuItem miOptions;
        private System.Windows.Forms.MenuItem miSaveConfig;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.LinkLabel lblContact;
        private System.Windows.Forms.LinkLabel lblURL;
        private System.Windows.Forms.Panel pnlConfig;
        private System.Windows.Forms.Panel pnlEMail;
        private System.Windows.Forms.ComboBox cbEMailAccount;
        private System.Windows.Forms.Label lblEMailAccount;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miConfig;
        private System.Windows.Forms.MenuItem miSIM;
        private System.Windows.Forms.MenuItem miEMail;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem miHelp;
        private System.Windows.Forms.MenuItem miAbout;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem miWelcome;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox nuGPSInteractions;
        private System.Windows.Forms.Label lblELTtime;
        private System.Windows.Forms.Label lblGPSInteractions;
        private System.Windows.Forms.TextBox nuELT;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbDefaultNumber;
        private System.Windows.Forms.Label lblDefaultNumber;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tbConfirmPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblConfirmPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox tbSubject;
        private System.Windows.Forms.Label lblDefaultSubject;
        private System.Windows.Forms.TextBox tbRecipientEMail;
        private System.Windows.Forms.Label lblDefaultRecipientEMail;
        private System.Windows.Forms.TextBox tbRecipientName;
        private System.Windows.Forms.Label lblDefaultRecipientName;
        private System.Windows.Forms.WebBrowser wbHelp;
        private System.Windows.Forms.Panel pnlAbout;
        private System.Windows.Forms.Label lblStaff;
        private System.Windows.Forms.Label lblAboutVersion;
        private System.Windows.Forms.Label lblRTAbout;
        private System.Windows.Forms.Panel pnlSIM;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox cbSimSlot;
        private System.Windows.Forms.Label lblSelectSlot;
        private System.Windows.Forms.Label lblSIM1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TextBox tbIMSI4;
        private System.Windows.Forms.Label lblSIM4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TextBox tbIMSI3;
        private System.Windows.Forms.Label lblSIM3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox tbIMSI2;
        private System.Windows.Forms.Label lblSIM2;
        private System.Windows.Forms.TextBox tbIMSI1;
        private System.Windows.Forms.MainMenu mmSIM;
        private System.Windows.Forms.MenuItem miSIM_Options;
        private System.Windows.Forms.MenuItem miSIM_Cancel;
        private System.Windows.Forms.MenuItem miSIM_Refresh;
        private System.Windows.Forms.MenuItem miSIM_Clear;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miSIM_Apply;
        private System.Windows.Forms.CheckBox cbDebug;
        private System.Windows.Forms.MenuItem miGPS;

        /// <summary>
        /// Created in ConfigSP_Load, not in the constructor, so every handler that touches it
        /// depends on Load having run first.
        /// </summary>
        private RTCommon rtCommon;

        /// <summary>
        /// Page number (0 to 5, same numbering as ChangePanel) that was showing before the last
        /// ChangePanel call; the SIM menu's Cancel and Apply use it to go back to the page that
        /// opened the SIM page.
        /// </summary>
        int oldPanel = 0;
        // The SIM slot label fonts, made once for ChangeSIMSlot.
        Font slotFont = new Font("Segoe Condensed", 8F, FontStyle.Regular);
        Font selectedSlotFont = new Font("Segoe Condensed", 10F, FontStyle.Bold);

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form release its own
        /// controls.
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
        /// Builds the layout: the pages are placed side by side at separate X positions and only
        /// get docked to fill the form when ChangePanel runs. Two menus are made: mmConfig for
        /// normal pages and mmSIM, which is swapped in for the SIM page. The IMSI boxes are
        /// read-only, so only Refresh, Clear and loading change them. Setting cbSimSlot or
        /// cbLanguage selection later fires the handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigSP));
            this.mmConfig = new System.Windows.Forms.MainMenu();
            this.miOptions = new System.Windows.Forms.MenuItem();
            this.miWelcome = new System.Windows.Forms.MenuItem();
            this.miConfig = new System.Windows.Forms.MenuItem();
            this.miSIM = new System.Windows.Forms.MenuItem();
            this.miEMail = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miHelp = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.miSaveConfig = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblURL = new System.Windows.Forms.LinkLabel();
            this.lblContact = new System.Windows.Forms.LinkLabel();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.pnlConfig = new System.Windows.Forms.Panel();
            this.cbDebug = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbConfirmPassword = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblConfirmPassword = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.nuELT = new System.Windows.Forms.TextBox();
            this.nuGPSInteractions = new System.Windows.Forms.TextBox();
            this.lblELTtime = new System.Windows.Forms.Label();
            this.lblGPSInteractions = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbDefaultNumber = new System.Windows.Forms.TextBox();
            this.lblDefaultNumber = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.pnlEMail = new System.Windows.Forms.Panel();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.lblDefaultSubject = new System.Windows.Forms.Label();
            this.tbRecipientEMail = new System.Windows.Forms.TextBox();
            this.lblDefaultRecipientEMail = new System.Windows.Forms.Label();
            this.tbRecipientName = new System.Windows.Forms.TextBox();
            this.lblDefaultRecipientName = new System.Windows.Forms.Label();
            this.cbEMailAccount = new System.Windows.Forms.ComboBox();
            this.lblEMailAccount = new System.Windows.Forms.Label();
            this.wbHelp = new System.Windows.Forms.WebBrowser();
            this.pnlAbout = new System.Windows.Forms.Panel();
            this.lblStaff = new System.Windows.Forms.Label();
            this.lblAboutVersion = new System.Windows.Forms.Label();
            this.lblRTAbout = new System.Windows.Forms.Label();
            this.pnlSIM = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.tbIMSI4 = new System.Windows.Forms.TextBox();
            this.lblSIM4 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tbIMSI3 = new System.Windows.Forms.TextBox();
            this.lblSIM3 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tbIMSI2 = new System.Windows.Forms.TextBox();
            this.lblSIM2 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tbIMSI1 = new System.Windows.Forms.TextBox();
            this.lblSIM1 = new System.Windows.Forms.Label();
            this.cbSimSlot = new System.Windows.Forms.ComboBox();
            this.lblSelectSlot = new System.Windows.Forms.Label();
            this.mmSIM = new System.Windows.Forms.MainMenu();
            this.miSIM_Options = new System.Windows.Forms.MenuItem();
            this.miSIM_Refresh = new System.Windows.Forms.MenuItem();
            this.miSIM_Clear = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSIM_Apply = new System.Windows.Forms.MenuItem();
            this.miSIM_Cancel = new System.Windows.Forms.MenuItem();
            this.miGPS = new System.Windows.Forms.MenuItem();
            this.pnlMain.SuspendLayout();
            this.pnlConfig.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlEMail.SuspendLayout();
            this.pnlAbout.SuspendLayout();
            this.pnlSIM.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // mmConfig
            // 
            this.mmConfig.MenuItems.Add(this.miOptions);
            this.mmConfig.MenuItems.Add(this.miExit);
            // 
            // miOptions
            // 
            this.miOptions.MenuItems.Add(this.miWelcome);
            this.miOptions.MenuItems.Add(this.miConfig);
            this.miOptions.MenuItems.Add(this.miSIM);
            this.miOptions.MenuItems.Add(this.miEMail);
            this.miOptions.MenuItems.Add(this.miGPS);
            this.miOptions.MenuItems.Add(this.menuItem4);
            this.miOptions.MenuItems.Add(this.miHelp);
            this.miOptions.MenuItems.Add(this.miAbout);
            this.miOptions.MenuItems.Add(this.menuItem7);
            this.miOptions.MenuItems.Add(this.miSaveConfig);
            this.miOptions.Text = "Options";
            // 
            // miWelcome
            // 
            this.miWelcome.Checked = true;
            this.miWelcome.Text = "Welcome";
            this.miWelcome.Click += new System.EventHandler(this.miWelcome_Click);
            // 
            // miConfig
            // 
            this.miConfig.Text = "Configurations";
            this.miConfig.Click += new System.EventHandler(this.miConfig_Click);
            // 
            // miSIM
            // 
            this.miSIM.Text = "SIM Cards";
            this.miSIM.Click += new System.EventHandler(this.miSIM_Click);
            // 
            // miEMail
            // 
            this.miEMail.Text = "E-Mail";
            this.miEMail.Click += new System.EventHandler(this.miEMail_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // miHelp
            // 
            this.miHelp.Text = "Help";
            this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
            // 
            // miAbout
            // 
            this.miAbout.Text = "About";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "-";
            // 
            // miSaveConfig
            // 
            this.miSaveConfig.Text = "Apply";
            this.miSaveConfig.Click += new System.EventHandler(this.miSaveConfig_Click);
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.lblURL);
            this.pnlMain.Controls.Add(this.lblContact);
            this.pnlMain.Controls.Add(this.lblVersion);
            this.pnlMain.Controls.Add(this.lblProjectName);
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(189, 133);
            // 
            // lblURL
            // 
            this.lblURL.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblURL.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.lblURL.Location = new System.Drawing.Point(0, 96);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(189, 20);
            this.lblURL.TabIndex = 5;
            this.lblURL.Text = "http://tracker.example";
            // 
            // lblContact
            // 
            this.lblContact.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblContact.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.lblContact.Location = new System.Drawing.Point(0, 116);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(189, 17);
            this.lblContact.TabIndex = 4;
            this.lblContact.Text = "Contacts: support@tracker.example";
            // 
            // lblVersion
            // 
            this.lblVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVersion.Location = new System.Drawing.Point(0, 55);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(189, 78);
            this.lblVersion.Text = "Version 0.01";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblProjectName
            // 
            this.lblProjectName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProjectName.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
            this.lblProjectName.Location = new System.Drawing.Point(0, 0);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(189, 55);
            this.lblProjectName.Text = "RTConfig";
            this.lblProjectName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlConfig
            // 
            this.pnlConfig.Controls.Add(this.cbDebug);
            this.pnlConfig.Controls.Add(this.panel2);
            this.pnlConfig.Controls.Add(this.panel3);
            this.pnlConfig.Controls.Add(this.panel1);
            this.pnlConfig.Location = new System.Drawing.Point(433, 19);
            this.pnlConfig.Name = "pnlConfig";
            this.pnlConfig.Size = new System.Drawing.Size(237, 234);
            // 
            // cbDebug
            // 
            this.cbDebug.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbDebug.Location = new System.Drawing.Point(0, 191);
            this.cbDebug.Name = "cbDebug";
            this.cbDebug.Size = new System.Drawing.Size(237, 30);
            this.cbDebug.TabIndex = 3;
            this.cbDebug.Text = "Debug mode";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbConfirmPassword);
            this.panel2.Controls.Add(this.tbPassword);
            this.panel2.Controls.Add(this.lblConfirmPassword);
            this.panel2.Controls.Add(this.lblPassword);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 128);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(237, 63);
            // 
            // tbConfirmPassword
            // 
            this.tbConfirmPassword.Location = new System.Drawing.Point(121, 30);
            this.tbConfirmPassword.Name = "tbConfirmPassword";
            this.tbConfirmPassword.PasswordChar = '*';
            this.tbConfirmPassword.Size = new System.Drawing.Size(112, 30);
            this.tbConfirmPassword.TabIndex = 4;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(3, 30);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(112, 30);
            this.tbPassword.TabIndex = 3;
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new System.Drawing.Point(121, 4);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(112, 21);
            this.lblConfirmPassword.Text = "Confirmation:";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(3, 3);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(112, 22);
            this.lblPassword.Text = "Password:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.nuELT);
            this.panel3.Controls.Add(this.nuGPSInteractions);
            this.panel3.Controls.Add(this.lblELTtime);
            this.panel3.Controls.Add(this.lblGPSInteractions);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 66);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(237, 62);
            // 
            // nuELT
            // 
            this.nuELT.Location = new System.Drawing.Point(121, 29);
            this.nuELT.Name = "nuELT";
            this.nuELT.Size = new System.Drawing.Size(112, 30);
            this.nuELT.TabIndex = 6;
            // 
            // nuGPSInteractions
            // 
            this.nuGPSInteractions.Location = new System.Drawing.Point(3, 29);
            this.nuGPSInteractions.Name = "nuGPSInteractions";
            this.nuGPSInteractions.Size = new System.Drawing.Size(112, 30);
            this.nuGPSInteractions.TabIndex = 5;
            // 
            // lblELTtime
            // 
            this.lblELTtime.Location = new System.Drawing.Point(121, 4);
            this.lblELTtime.Name = "lblELTtime";
            this.lblELTtime.Size = new System.Drawing.Size(112, 22);
            this.lblELTtime.Text = "Time tracking:";
            // 
            // lblGPSInteractions
            // 
            this.lblGPSInteractions.Location = new System.Drawing.Point(3, 3);
            this.lblGPSInteractions.Name = "lblGPSInteractions";
            this.lblGPSInteractions.Size = new System.Drawing.Size(112, 22);
            this.lblGPSInteractions.Text = "GPS attempts:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbDefaultNumber);
            this.panel1.Controls.Add(this.lblDefaultNumber);
            this.panel1.Controls.Add(this.cbLanguage);
            this.panel1.Controls.Add(this.lblLanguage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 66);
            // 
            // tbDefaultNumber
            // 
            this.tbDefaultNumber.Location = new System.Drawing.Point(121, 25);
            this.tbDefaultNumber.Name = "tbDefaultNumber";
            this.tbDefaultNumber.Size = new System.Drawing.Size(115, 30);
            this.tbDefaultNumber.TabIndex = 2;
            // 
            // lblDefaultNumber
            // 
            this.lblDefaultNumber.Location = new System.Drawing.Point(121, 5);
            this.lblDefaultNumber.Name = "lblDefaultNumber";
            this.lblDefaultNumber.Size = new System.Drawing.Size(112, 21);
            this.lblDefaultNumber.Text = "Emergency Cel:";
            // 
            // cbLanguage
            // 
            this.cbLanguage.Location = new System.Drawing.Point(3, 29);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(112, 22);
            this.cbLanguage.TabIndex = 1;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(3, 1);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(112, 25);
            this.lblLanguage.Text = "Language:";
            // 
            // pnlEMail
            // 
            this.pnlEMail.Controls.Add(this.tbSubject);
            this.pnlEMail.Controls.Add(this.lblDefaultSubject);
            this.pnlEMail.Controls.Add(this.tbRecipientEMail);
            this.pnlEMail.Controls.Add(this.lblDefaultRecipientEMail);
            this.pnlEMail.Controls.Add(this.tbRecipientName);
            this.pnlEMail.Controls.Add(this.lblDefaultRecipientName);
            this.pnlEMail.Controls.Add(this.cbEMailAccount);
            this.pnlEMail.Controls.Add(this.lblEMailAccount);
            this.pnlEMail.Location = new System.Drawing.Point(214, 19);
            this.pnlEMail.Name = "pnlEMail";
            this.pnlEMail.Size = new System.Drawing.Size(213, 231);
            // 
            // tbSubject
            // 
            this.tbSubject.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSubject.Location = new System.Drawing.Point(0, 183);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new System.Drawing.Size(213, 30);
            this.tbSubject.TabIndex = 19;
            // 
            // lblDefaultSubject
            // 
            this.lblDefaultSubject.BackColor = System.Drawing.Color.FromArgb(255, 255, 215);
            this.lblDefaultSubject.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDefaultSubject.Location = new System.Drawing.Point(0, 156);
            this.lblDefaultSubject.Name = "lblDefaultSubject";
            this.lblDefaultSubject.Size = new System.Drawing.Size(213, 27);
            this.lblDefaultSubject.Text = "Default subject:";
            // 
            // tbRecipientEMail
            // 
            this.tbRecipientEMail.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbRecipientEMail.Location = new System.Drawing.Point(0, 126);
            this.tbRecipientEMail.Name = "tbRecipientEMail";
            this.tbRecipientEMail.Size = new System.Drawing.Size(213, 30);
            this.tbRecipientEMail.TabIndex = 18;
            // 
            // lblDefaultRecipientEMail
            // 
            this.lblDefaultRecipientEMail.BackColor = System.Drawing.Color.FromArgb(255, 255, 215);
            this.lblDefaultRecipientEMail.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDefaultRecipientEMail.Location = new System.Drawing.Point(0, 99);
            this.lblDefaultRecipientEMail.Name = "lblDefaultRecipientEMail";
            this.lblDefaultRecipientEMail.Size = new System.Drawing.Size(213, 27);
            this.lblDefaultRecipientEMail.Text = "Default recipient e-mail:";
            // 
            // tbRecipientName
            // 
            this.tbRecipientName.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbRecipientName.Location = new System.Drawing.Point(0, 69);
            this.tbRecipientName.Name = "tbRecipientName";
            this.tbRecipientName.Size = new System.Drawing.Size(213, 30);
            this.tbRecipientName.TabIndex = 17;
            // 
            // lblDefaultRecipientName
            // 
            this.lblDefaultRecipientName.BackColor = System.Drawing.Color.FromArgb(255, 255, 215);
            this.lblDefaultRecipientName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDefaultRecipientName.Location = new System.Drawing.Point(0, 42);
            this.lblDefaultRecipientName.Name = "lblDefaultRecipientName";
            this.lblDefaultRecipientName.Size = new System.Drawing.Size(213, 27);
            this.lblDefaultRecipientName.Text = "Default recipient name:";
            // 
            // cbEMailAccount
            // 
            this.cbEMailAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbEMailAccount.Location = new System.Drawing.Point(0, 20);
            this.cbEMailAccount.Name = "cbEMailAccount";
            this.cbEMailAccount.Size = new System.Drawing.Size(213, 22);
            this.cbEMailAccount.TabIndex = 8;
            // 
            // lblEMailAccount
            // 
            this.lblEMailAccount.BackColor = System.Drawing.Color.FromArgb(255, 255, 215);
            this.lblEMailAccount.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEMailAccount.Location = new System.Drawing.Point(0, 0);
            this.lblEMailAccount.Name = "lblEMailAccount";
            this.lblEMailAccount.Size = new System.Drawing.Size(213, 20);
            this.lblEMailAccount.Text = "Default e-mail account:";
            // 
            // wbHelp
            // 
            this.wbHelp.Location = new System.Drawing.Point(676, 19);
            this.wbHelp.Name = "wbHelp";
            this.wbHelp.Size = new System.Drawing.Size(191, 230);
            // 
            // pnlAbout
            // 
            this.pnlAbout.AutoScroll = true;
            this.pnlAbout.Controls.Add(this.lblStaff);
            this.pnlAbout.Controls.Add(this.lblAboutVersion);
            this.pnlAbout.Controls.Add(this.lblRTAbout);
            this.pnlAbout.Location = new System.Drawing.Point(1119, 20);
            this.pnlAbout.Name = "pnlAbout";
            this.pnlAbout.Size = new System.Drawing.Size(240, 230);
            // 
            // lblStaff
            // 
            this.lblStaff.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStaff.Location = new System.Drawing.Point(0, 49);
            this.lblStaff.Name = "lblStaff";
            this.lblStaff.Size = new System.Drawing.Size(240, 163);
            this.lblStaff.Text = "Author: Sam Carter";
            // 
            // lblAboutVersion
            // 
            this.lblAboutVersion.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAboutVersion.Location = new System.Drawing.Point(0, 30);
            this.lblAboutVersion.Name = "lblAboutVersion";
            this.lblAboutVersion.Size = new System.Drawing.Size(240, 19);
            this.lblAboutVersion.Text = "Version 0.01";
            this.lblAboutVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRTAbout
            // 
            this.lblRTAbout.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRTAbout.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
            this.lblRTAbout.Location = new System.Drawing.Point(0, 0);
            this.lblRTAbout.Name = "lblRTAbout";
            this.lblRTAbout.Size = new System.Drawing.Size(240, 30);
            this.lblRTAbout.Text = "RTConfig";
            this.lblRTAbout.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlSIM
            // 
            this.pnlSIM.AutoScroll = true;
            this.pnlSIM.Controls.Add(this.panel7);
            this.pnlSIM.Controls.Add(this.panel6);
            this.pnlSIM.Controls.Add(this.panel5);
            this.pnlSIM.Controls.Add(this.panel4);
            this.pnlSIM.Controls.Add(this.cbSimSlot);
            this.pnlSIM.Controls.Add(this.lblSelectSlot);
            this.pnlSIM.Location = new System.Drawing.Point(873, 19);
            this.pnlSIM.Name = "pnlSIM";
            this.pnlSIM.Size = new System.Drawing.Size(225, 228);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.tbIMSI4);
            this.panel7.Controls.Add(this.lblSIM4);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 164);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(225, 36);
            // 
            // tbIMSI4
            // 
            this.tbIMSI4.BackColor = System.Drawing.SystemColors.GrayText;
            this.tbIMSI4.ReadOnly = true;
            this.tbIMSI4.Location = new System.Drawing.Point(64, 0);
            this.tbIMSI4.Name = "tbIMSI4";
            this.tbIMSI4.Size = new System.Drawing.Size(144, 30);
            this.tbIMSI4.TabIndex = 9;
            // 
            // lblSIM4
            // 
            this.lblSIM4.Location = new System.Drawing.Point(3, 3);
            this.lblSIM4.Name = "lblSIM4";
            this.lblSIM4.Size = new System.Drawing.Size(55, 23);
            this.lblSIM4.Text = "SIM 4:";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.tbIMSI3);
            this.panel6.Controls.Add(this.lblSIM3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 128);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(225, 36);
            // 
            // tbIMSI3
            // 
            this.tbIMSI3.BackColor = System.Drawing.SystemColors.GrayText;
            this.tbIMSI3.ReadOnly = true;
            this.tbIMSI3.Location = new System.Drawing.Point(64, 0);
            this.tbIMSI3.Name = "tbIMSI3";
            this.tbIMSI3.Size = new System.Drawing.Size(144, 30);
            this.tbIMSI3.TabIndex = 9;
            // 
            // lblSIM3
            // 
            this.lblSIM3.Location = new System.Drawing.Point(3, 3);
            this.lblSIM3.Name = "lblSIM3";
            this.lblSIM3.Size = new System.Drawing.Size(55, 23);
            this.lblSIM3.Text = "SIM 3:";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tbIMSI2);
            this.panel5.Controls.Add(this.lblSIM2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 92);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(225, 36);
            // 
            // tbIMSI2
            // 
            this.tbIMSI2.BackColor = System.Drawing.SystemColors.GrayText;
            this.tbIMSI2.ReadOnly = true;
            this.tbIMSI2.Location = new System.Drawing.Point(64, 0);
            this.tbIMSI2.Name = "tbIMSI2";
            this.tbIMSI2.Size = new System.Drawing.Size(144, 30);
            this.tbIMSI2.TabIndex = 9;
            // 
            // lblSIM2
            // 
            this.lblSIM2.Location = new System.Drawing.Point(3, 3);
            this.lblSIM2.Name = "lblSIM2";
            this.lblSIM2.Size = new System.Drawing.Size(55, 23);
            this.lblSIM2.Text = "SIM 2:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tbIMSI1);
            this.panel4.Controls.Add(this.lblSIM1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 56);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(225, 36);
            // 
            // tbIMSI1
            // 
            this.tbIMSI1.BackColor = System.Drawing.SystemColors.GrayText;
            this.tbIMSI1.ReadOnly = true;
            this.tbIMSI1.Location = new System.Drawing.Point(64, 0);
            this.tbIMSI1.Name = "tbIMSI1";
            this.tbIMSI1.Size = new System.Drawing.Size(144, 30);
            this.tbIMSI1.TabIndex = 9;
            // 
            // lblSIM1
            // 
            this.lblSIM1.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.lblSIM1.Location = new System.Drawing.Point(3, 3);
            this.lblSIM1.Name = "lblSIM1";
            this.lblSIM1.Size = new System.Drawing.Size(55, 23);
            this.lblSIM1.Text = "SIM 1:";
            // 
            // cbSimSlot
            // 
            this.cbSimSlot.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbSimSlot.Items.Add("SIM 1");
            this.cbSimSlot.Items.Add("SIM 2");
            this.cbSimSlot.Items.Add("SIM 3");
            this.cbSimSlot.Items.Add("SIM 4");
            this.cbSimSlot.Location = new System.Drawing.Point(0, 26);
            this.cbSimSlot.Name = "cbSimSlot";
            this.cbSimSlot.Size = new System.Drawing.Size(225, 30);
            this.cbSimSlot.TabIndex = 1;
            this.cbSimSlot.SelectedIndexChanged += new System.EventHandler(this.cbSimSlot_SelectedIndexChanged);
            // 
            // lblSelectSlot
            // 
            this.lblSelectSlot.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectSlot.Location = new System.Drawing.Point(0, 0);
            this.lblSelectSlot.Name = "lblSelectSlot";
            this.lblSelectSlot.Size = new System.Drawing.Size(225, 26);
            this.lblSelectSlot.Text = "SIM Slot:";
            // 
            // mmSIM
            // 
            this.mmSIM.MenuItems.Add(this.miSIM_Options);
            this.mmSIM.MenuItems.Add(this.miSIM_Cancel);
            // 
            // miSIM_Options
            // 
            this.miSIM_Options.MenuItems.Add(this.miSIM_Refresh);
            this.miSIM_Options.MenuItems.Add(this.miSIM_Clear);
            this.miSIM_Options.MenuItems.Add(this.menuItem1);
            this.miSIM_Options.MenuItems.Add(this.miSIM_Apply);
            this.miSIM_Options.Text = "Options";
            // 
            // miSIM_Refresh
            // 
            this.miSIM_Refresh.Text = "Refresh";
            this.miSIM_Refresh.Click += new System.EventHandler(this.miSIM_Refresh_Click);
            // 
            // miSIM_Clear
            // 
            this.miSIM_Clear.Text = "Clear";
            this.miSIM_Clear.Click += new System.EventHandler(this.miSIM_Clear_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // miSIM_Apply
            // 
            this.miSIM_Apply.Text = "Apply";
            this.miSIM_Apply.Click += new System.EventHandler(this.miSIM_Apply_Click);
            // 
            // miSIM_Cancel
            // 
            this.miSIM_Cancel.Text = "Cancel";
            this.miSIM_Cancel.Click += new System.EventHandler(this.miSIM_Cancel_Click);
            // 
            // miGPS
            // 
            this.miGPS.Text = "Config GPS";
            this.miGPS.Click += new System.EventHandler(this.miGPS_Click);
            // 
            // ConfigSP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 256);
            this.Controls.Add(this.pnlSIM);
            this.Controls.Add(this.pnlAbout);
            this.Controls.Add(this.wbHelp);
            this.Controls.Add(this.pnlEMail);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlConfig);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mmConfig;
            this.Name = "ConfigSP";
            this.Text = "RemoteTracker";
            this.Load += new System.EventHandler(this.ConfigSP_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ConfigSP_Closing);
            this.pnlMain.ResumeLayout(false);
            this.pnlConfig.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlEMail.ResumeLayout(false);
            this.pnlAbout.ResumeLayout(false);
            this.pnlSIM.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Only builds the controls; settings, language and rtCommon are set up in ConfigSP_Load.
        /// </summary>
        public ConfigSP()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Used by the Exit menu item.
        /// </summary>
        private void CloseConfig()
        {

            // Exits only when the save passes validation. Otherwise the form stays open on the
            // page of the field that failed. ExitThread raises no Closing, which would save
            // again.
            if (saveConfiguration())
            {
                Application.ExitThread();
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            CloseConfig();
        }

        /// <summary>
        /// Saves without leaving the current page unless validation moves to the Configurations
        /// page; the result is ignored here.
        /// </summary>
        private void miSaveConfig_Click(object sender, EventArgs e)
        {
            saveConfiguration();
        }

        private void ConfigSP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // As with Exit, the form closes only when the save passes validation.
            e.Cancel = !saveConfiguration();
        }

        /// <summary>
        /// Startup order matters: the menu and SIM slot are set first, rtCommon is created, the
        /// Welcome page is shown, and only then are terms and password checked.
        /// </summary>
        private void ConfigSP_Load(object sender, EventArgs e)
        {
            this.Menu = mmConfig;
            // Setting the index fires cbSimSlot_SelectedIndexChanged, which bolds the SIM 1 label;
            // that handler does not use rtCommon, so it is fine to run before rtCommon exists.
            cbSimSlot.SelectedIndex = 0;

            // Shared helper built from the full path of this assembly's file. Everything below
            // that uses rtCommon depends on it.
            rtCommon = new RTCommon(Path.GetFullPath(Assembly.GetExecutingAssembly().Location));


            ChangePanel(0);
            // Without accepted terms the thread exits and nothing is loaded.
            if (rtCommon.TermOfServiceWasAccepted())
            {
                // Fills the controls before the password prompt, so the stored password read on
                // the next line has already been loaded.
                loadConfiguration();
                // A password prompt is shown only when a non-empty password is stored; an empty or
                // null one opens the form directly.
                if (rtCommon.configuration.defaultPassword != "" && rtCommon.configuration.defaultPassword != null)
                {
                    JVUtils.Forms.Password p = new JVUtils.Forms.Password(this, false);
                    p.userPassword = rtCommon.configuration.defaultPassword;
                    p.invalidPassword = Messages.msg_PasswordDoesNotMatch;
                    p.lblPassword.Text = rtCommon.languageXML.getColumn("password_label", "Password:");

                    p.btOK.Text = Messages.msg_Ok;
                    p.btCancel.Text = Messages.msg_Cancel;
                    // Cancelling the dialog ends the application.
                    if (p.ShowDialog() == DialogResult.Cancel)
                    {
                        Application.ExitThread();
                    }
                }
            }
            else
            {
                Application.ExitThread();
            }
        }


        /// <summary>
        /// Order matters: the account list is filled before the stored account is matched against
        /// it, and the language list is built only when LoadConfiguration returns 0.
        /// </summary>
        private void loadConfiguration()
        {

            rtCommon.LoadAccountList(cbEMailAccount);
            lblVersion.Text = "Version " + rtCommon.version;
            lblAboutVersion.Text = lblVersion.Text;

            int loadConfigResult = rtCommon.configuration.LoadConfiguration();

            tbDefaultNumber.Text = rtCommon.configuration.defaultNumber;
            tbPassword.Text = rtCommon.configuration.defaultPassword;
            // Confirmation starts equal to the stored password, so an untouched form passes the
            // match check in saveConfiguration.
            tbConfirmPassword.Text = tbPassword.Text;
            nuGPSInteractions.Text = rtCommon.configuration.defaultGPSInteractions.ToString();
            nuELT.Text = rtCommon.configuration.TimeELTCommand.ToString();

            tbIMSI1.Text = rtCommon.configuration.IMSI1;
            tbIMSI2.Text = rtCommon.configuration.IMSI2;
            tbIMSI3.Text = rtCommon.configuration.IMSI3;
            tbIMSI4.Text = rtCommon.configuration.IMSI4;

            cbDebug.Checked = rtCommon.configuration.DebugMode;

            // An empty stored IMSI1 is filled with the value GetIMSI returns, so slot 1 starts
            // populated.
            if (tbIMSI1.Text == "")
            {
                tbIMSI1.Text = rtCommon.GetIMSI();
            }

            // Case-insensitive search of the account list; for example a stored value of "Work"
            // selects an item shown as "WORK". With no match the selection is left as it was.
            if (rtCommon.configuration.defaultEMailAccount != "")
            {
                for (int i = 0; i < cbEMailAccount.Items.Count; i++)
                {
                    if (cbEMailAccount.Items[i].ToString().ToLower().Equals(rtCommon.configuration.defaultEMailAccount.ToLower()))
                    {
                        cbEMailAccount.SelectedIndex = i;
                        break;
                    }
                }
            }

            tbRecipientName.Text = rtCommon.configuration.defaultRecipientName;
            tbRecipientEMail.Text = rtCommon.configuration.defaultRecipientEMail;
            tbSubject.Text = rtCommon.configuration.defaultSubject;

            // Items.Clear resets the selection, so setting SelectedIndex below fires
            // cbLanguage_SelectedIndexChanged and applies the language. The explicit
            // changeLanguage call covers a stored index that is out of range, where no selection
            // is made.
            if (loadConfigResult == 0)
            {
                cbLanguage.Items.Clear();
                for (int i = 0; i < rtCommon.languages.count; i++)
                {
                    cbLanguage.Items.Add(rtCommon.languages.name(i));
                }
                if (rtCommon.configuration.defaultLanguage < cbLanguage.Items.Count)
                {
                    cbLanguage.SelectedIndex = rtCommon.configuration.defaultLanguage;
                }
                changeLanguage();
            }
            else
            {
                // With a non-zero load result the language box is disabled and the designer
                // captions stay.
                cbLanguage.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true only after saving. The checks run in order and stop at the first failure,
        /// which shows a message, switches to the Configurations page and focuses the bad field;
        /// nothing is written in that case.
        /// </summary>
        private bool saveConfiguration()
        {
            bool ret = false;

            if (!JVUtils.Utils.IsNumberValid(nuGPSInteractions.Text))
            {

                MessageBox.Show(string.Format(Messages.msg_invalidvalue, lblGPSInteractions.Text));
                ChangePanel(1);

                nuGPSInteractions.Focus();
            }
            else if (!JVUtils.Utils.IsNumberValid(nuELT.Text))
            {

                MessageBox.Show(string.Format(Messages.msg_invalidvalue, lblELTtime.Text));
                ChangePanel(1);

                nuELT.Focus();
            }
            else if ((tbPassword.Text != "" || tbConfirmPassword.Text != "") && !tbPassword.Text.Equals(tbConfirmPassword.Text))
            {
                MessageBox.Show(Messages.msg_PasswordDoesNotMatch);
                ChangePanel(1);

                tbPassword.Focus();
            }
            else if (!JVUtils.Utils.OnlyValidChars(tbPassword.Text))
            {
                MessageBox.Show(Messages.msg_PasswordWithIllegalChar);
                ChangePanel(1);

                tbPassword.Focus();
            }
            else
            {
                rtCommon.configuration.defaultLanguage = cbLanguage.SelectedIndex;
                rtCommon.configuration.defaultNumber = tbDefaultNumber.Text;
                rtCommon.configuration.defaultPassword = tbPassword.Text;
                // Converted only after IsNumberValid accepted both texts earlier in this method.
                rtCommon.configuration.defaultGPSInteractions = Convert.ToInt32(nuGPSInteractions.Text);
                rtCommon.configuration.defaultEMailAccount = cbEMailAccount.Text;
                rtCommon.configuration.defaultRecipientName = tbRecipientName.Text;
                rtCommon.configuration.defaultRecipientEMail = tbRecipientEMail.Text;
                rtCommon.configuration.defaultSubject = tbSubject.Text;
                rtCommon.configuration.TimeELTCommand = Convert.ToInt32(nuELT.Text);
                rtCommon.configuration.DebugMode = cbDebug.Checked;
                // The stored IMSI1 is overwritten only when it was empty or the box has text; for
                // example stored "X" with an empty box keeps "X", so Clear on slot 1 does not
                // erase a stored value. Slots 2 to 4 are always copied as they stand.
                if (rtCommon.configuration.IMSI1 == "" || tbIMSI1.Text != "")
                {
                    rtCommon.configuration.IMSI1 = tbIMSI1.Text;
                }
                rtCommon.configuration.IMSI2 = tbIMSI2.Text;
                rtCommon.configuration.IMSI3 = tbIMSI3.Text;
                rtCommon.configuration.IMSI4 = tbIMSI4.Text;

                rtCommon.configuration.SaveConfiguration();

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Loads the language file for the selected index from appPath and, on success, relabels
        /// every page and menu; on failure only the version labels are reset to English.
        /// </summary>
        private void changeLanguage()
        {
            if (rtCommon.languageXML.LoadLanguageXML(rtCommon.appPath + rtCommon.languages.fileName(cbLanguage.SelectedIndex)))
            {
                // Must run before the lines below that read Messages fields such as msg_DebugMode
                // and msg_Cancel.
                Messages.ChangeLanguage(rtCommon.languageXML);

                lblVersion.Text = rtCommon.languageXML.getColumn("version", "Version") + " " + rtCommon.version;
                lblAboutVersion.Text = lblVersion.Text;
                // Each getColumn call passes the control's current text as its second argument.
                lblContact.Text = rtCommon.languageXML.getColumn("contacts", lblContact.Text) + ": support@tracker.example";

                lblLanguage.Text = rtCommon.languageXML.getColumn("language_label", lblLanguage.Text);
                lblDefaultNumber.Text = rtCommon.languageXML.getColumn("default_number_label", lblDefaultNumber.Text);
                lblPassword.Text = rtCommon.languageXML.getColumn("password_label", lblPassword.Text);
                lblConfirmPassword.Text = rtCommon.languageXML.getColumn("confirm_password_label", lblConfirmPassword.Text);
                lblGPSInteractions.Text = rtCommon.languageXML.getColumn("gps_label", lblGPSInteractions.Text);
                lblELTtime.Text = rtCommon.languageXML.getColumn("elt_label", lblELTtime.Text);
                cbDebug.Text = Messages.msg_DebugMode;
                miGPS.Text = Messages.msg_ConfigGPS;

                lblEMailAccount.Text = rtCommon.languageXML.getColumn("default_account_label", lblEMailAccount.Text);
                lblDefaultRecipientName.Text = rtCommon.languageXML.getColumn("default_recipient_name_label", lblDefaultRecipientName.Text);
                lblDefaultRecipientEMail.Text = rtCommon.languageXML.getColumn("default_recipient_email_label", lblDefaultRecipientEMail.Text);
                lblDefaultSubject.Text = rtCommon.languageXML.getColumn("default_subject_label", lblDefaultSubject.Text);

                miSaveConfig.Text = rtCommon.languageXML.getColumn("save_config_menu", miSaveConfig.Text);
                miOptions.Text = rtCommon.languageXML.getColumn("options_menu", miOptions.Text);
                miExit.Text = rtCommon.languageXML.getColumn("exit_menu", miExit.Text);
                miWelcome.Text = rtCommon.languageXML.getColumn("welcome_folder", miWelcome.Text);
                miConfig.Text = rtCommon.languageXML.getColumn("config_folder", miConfig.Text);
                miSIM.Text = rtCommon.languageXML.getColumn("sim_folder", miSIM.Text);
                miEMail.Text = rtCommon.languageXML.getColumn("email_folder", miEMail.Text);
                miHelp.Text = rtCommon.languageXML.getColumn("help_folder", miHelp.Text);
                miAbout.Text = rtCommon.languageXML.getColumn("about_folder", miAbout.Text);

                // Copies the already translated miOptions caption, so it has to stay after the
                // miOptions line above.
                miSIM_Options.Text = miOptions.Text;
                miSIM_Cancel.Text = Messages.msg_Cancel;
                miSIM_Refresh.Text = rtCommon.languageXML.getColumn("refreshIMSI_button", miSIM_Refresh.Text);
                miSIM_Clear.Text = rtCommon.languageXML.getColumn("clearIMSI_button", miSIM_Clear.Text);
                miSIM_Apply.Text = rtCommon.languageXML.getColumn("save_config_menu", miSaveConfig.Text);

                // The staff list is rebuilt from empty on each call, one member per line, so
                // repeated language changes do not duplicate it.
                lblStaff.Text = "";
                foreach (string member in rtCommon.GetStaff())
                {
                    lblStaff.Text = lblStaff.Text + member + '\n';
                }
                // Same manual sizing as the About page in ChangePanel: undocked at the top left,
                // one working area wide and 200 pixels taller than it. For example, a 240 by 294
                // working area gives a 240 by 494 panel, which the form's AutoScroll lets the user
                // scroll.
                pnlAbout.Dock = System.Windows.Forms.DockStyle.None;
                pnlAbout.Top = 0;
                pnlAbout.Left = 0;
                pnlAbout.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                pnlAbout.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height + 200;
                lblStaff.Height = 200;

            }
            else
            {
                lblVersion.Text = "Version " + rtCommon.version;
                lblAboutVersion.Text = lblVersion.Text;
            }
        }

        /// <summary>
        /// Also fires when loadConfiguration sets the index, so the language is applied as soon as
        /// it is selected.
        /// </summary>
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            changeLanguage();
        }

        /// <summary>
        /// First records in oldPanel the page whose menu item is checked, then docks the pages to
        /// fill the form, unchecks all items, and shows the requested page and checks its item. A
        /// page number outside 0 to 5 leaves every item unchecked and the visibility unchanged.
        /// </summary>
        private void ChangePanel(int page)
        {
            // The first checked item in this order wins; if none is checked, oldPanel keeps its
            // previous value.
            if (miWelcome.Checked)
            {
                oldPanel = 0;
            }
            else if (miConfig.Checked)
            {
                oldPanel = 1;
            }
            else if (miSIM.Checked)
            {
                oldPanel = 2;
            }
            else if (miEMail.Checked)
            {
                oldPanel = 3;
            }
            else if (miHelp.Checked)
            {
                oldPanel = 4;
            }
            else if (miAbout.Checked)
            {
                oldPanel = 5;
            }

            // pnlAbout is left out here because the About branch sizes it by hand instead of
            // filling the form.
            pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            wbHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlSIM.Dock = System.Windows.Forms.DockStyle.Fill;

            miWelcome.Checked = false;
            miConfig.Checked = false;
            miSIM.Checked = false;
            miEMail.Checked = false;
            miHelp.Checked = false;
            miAbout.Checked = false;


            if (page == 0)
            {
                pnlMain.Visible = true;
                pnlConfig.Visible = false;
                pnlEMail.Visible = false;
                wbHelp.Visible = false;
                pnlAbout.Visible = false;
                pnlSIM.Visible = false;
                miWelcome.Checked = true;
            }
            else if (page == 1)
            {
                pnlMain.Visible = false;
                pnlConfig.Visible = true;
                pnlEMail.Visible = false;
                wbHelp.Visible = false;
                pnlAbout.Visible = false;
                pnlSIM.Visible = false;
                miConfig.Checked = true;
                cbLanguage.Focus();
            }
            else if (page == 2)
            {
                pnlMain.Visible = false;
                pnlConfig.Visible = false;
                pnlEMail.Visible = false;
                wbHelp.Visible = false;
                pnlAbout.Visible = false;
                pnlSIM.Visible = true;
                // Only this page switches the menu; other pages keep whatever menu is set, and
                // miSIM_Cancel_Click and miSIM_Apply_Click restore mmConfig.
                this.Menu = mmSIM;
                cbSimSlot.Focus();
                miSIM.Checked = true;
                // Highlights the label of the slot that cbSimSlot holds.
                ChangeSIMSlot(cbSimSlot.SelectedIndex + 1);
            }
            else if (page == 3)
            {
                pnlMain.Visible = false;
                pnlConfig.Visible = false;
                pnlEMail.Visible = true;
                wbHelp.Visible = false;
                pnlAbout.Visible = false;
                pnlSIM.Visible = false;
                miEMail.Checked = true;
                cbEMailAccount.Focus();
            }
            else if (page == 4)
            {
                pnlMain.Visible = false;
                pnlConfig.Visible = false;
                pnlEMail.Visible = false;
                wbHelp.Visible = true;
                pnlAbout.Visible = false;
                pnlSIM.Visible = false;
                miHelp.Checked = true;

                // Navigates only when the help file for the selected language exists; otherwise
                // the browser keeps whatever it showed before.
                if (File.Exists(rtCommon.appPath + rtCommon.languages.helpFileName(cbLanguage.SelectedIndex)))
                {
                    // Any exception from building the Uri or navigating is caught and reported in
                    // a message box.
                    try
                    {
                        wbHelp.Navigate(new Uri(rtCommon.appPath + rtCommon.languages.helpFileName(cbLanguage.SelectedIndex)));
                    }
                    catch
                    {
                        MessageBox.Show("Could not open help file. Please verify your PIE configuration.");
                    }
                }
            }
            else if (page == 5)
            {
                pnlAbout.Dock = System.Windows.Forms.DockStyle.None;
                pnlAbout.Top = 0;
                pnlAbout.Left = 0;
                pnlAbout.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                pnlAbout.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height + 200;
                lblStaff.Height = 200;

                pnlMain.Visible = false;
                pnlConfig.Visible = false;
                pnlEMail.Visible = false;
                wbHelp.Visible = false;
                pnlAbout.Visible = true;
                pnlSIM.Visible = false;
                miAbout.Checked = true;
            }
        }

        private void miWelcome_Click(object sender, EventArgs e)
        {
            ChangePanel(0);
        }

        private void miConfig_Click(object sender, EventArgs e)
        {
            ChangePanel(1);
        }

        private void miSIM_Click(object sender, EventArgs e)
        {
            ChangePanel(2);
        }

        private void miEMail_Click(object sender, EventArgs e)
        {
            ChangePanel(3);
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            ChangePanel(4);
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            ChangePanel(5);
        }

        /// <summary>
        /// Resets all four slot labels to the regular font, then bolds the label for nSIM 1 to 4.
        /// For example, SelectedIndex 2 gives nSIM 3 and a bold lblSIM3; a cleared selection (-1)
        /// gives 0 and leaves every label regular.
        /// </summary>
        private void ChangeSIMSlot(int nSIM)
        {
            lblSIM1.Font = slotFont;
            lblSIM2.Font = slotFont;
            lblSIM3.Font = slotFont;
            lblSIM4.Font = slotFont;

            if (nSIM == 1)
            {
                lblSIM1.Font = selectedSlotFont;
            }
            else if (nSIM == 2)
            {
                lblSIM2.Font = selectedSlotFont;
            }
            else if (nSIM == 3)
            {
                lblSIM3.Font = selectedSlotFont;
            }
            else if (nSIM == 4)
            {
                lblSIM4.Font = selectedSlotFont;
            }
        }

        /// <summary>
        /// Restores the main menu and returns to the page that was showing before the SIM page,
        /// without saving; edits in the IMSI boxes stay in the controls.
        /// </summary>
        private void miSIM_Cancel_Click(object sender, EventArgs e)
        {
            this.Menu = mmConfig;
            // oldPanel is passed by value before ChangePanel overwrites it with 2, so the earlier
            // page is the one shown.
            ChangePanel(oldPanel);
        }

        private void cbSimSlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeSIMSlot(cbSimSlot.SelectedIndex + 1);
        }

        /// <summary>
        /// Puts the value returned by GetIMSI into the box of the chosen slot (index 0 to 3 maps to
        /// tbIMSI1 to tbIMSI4); with no selection nothing changes. The value reaches the
        /// configuration only when it is saved.
        /// </summary>
        private void miSIM_Refresh_Click(object sender, EventArgs e)
        {
            if (cbSimSlot.SelectedIndex == 0)
            {
                tbIMSI1.Text = rtCommon.GetIMSI();
            }
            else if (cbSimSlot.SelectedIndex == 1)
            {
                tbIMSI2.Text = rtCommon.GetIMSI();
            }
            else if (cbSimSlot.SelectedIndex == 2)
            {
                tbIMSI3.Text = rtCommon.GetIMSI();
            }
            else if (cbSimSlot.SelectedIndex == 3)
            {
                tbIMSI4.Text = rtCommon.GetIMSI();
            }
        }

        /// <summary>
        /// Empties the box of the chosen slot only; for slot 1 saveConfiguration keeps a non-empty
        /// stored IMSI1.
        /// </summary>
        private void miSIM_Clear_Click(object sender, EventArgs e)
        {
            if (cbSimSlot.SelectedIndex == 0)
            {
                tbIMSI1.Text = "";
            }
            else if (cbSimSlot.SelectedIndex == 1)
            {
                tbIMSI2.Text = "";
            }
            else if (cbSimSlot.SelectedIndex == 2)
            {
                tbIMSI3.Text = "";
            }
            else if (cbSimSlot.SelectedIndex == 3)
            {
                tbIMSI4.Text = "";
            }
        }

        /// <summary>
        /// The menu is restored before saving, so it is already mmConfig whether the save succeeds
        /// or fails.
        /// </summary>
        private void miSIM_Apply_Click(object sender, EventArgs e)
        {
            // A failed save stays on the Configurations page that saveConfiguration shows.
            this.Menu = mmConfig;
            if (saveConfiguration())
            {
                ChangePanel(oldPanel);
            }
        }

        /// <summary>
        /// Hands GPS setup to rtCommon; nothing on this form changes.
        /// </summary>
        private void miGPS_Click(object sender, EventArgs e)
        {
            rtCommon.ConfigureGPS();
        }
    }

}
