/*
 * Builds Main's menus, toolbars, panels and background workers, and wires their events to
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;
namespace WelteVan.Lite
{
    public partial class Main : Form
    {
        /// <summary>
        /// Layout is suspended while the controls are set up, then resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.mainMenuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.firstToolStripSeparator = new ToolStripSeparator();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.secondToolStripSeparator = new ToolStripSeparator();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.thirdToolStripSeparator = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.uploadAndShareToolStripMenuItem = new ToolStripMenuItem();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.fourthToolStripSeparator = new ToolStripSeparator();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.upgradeToolStripMenuItem = new ToolStripMenuItem();
            this.installRensaLioToolStripMenuItem = new ToolStripMenuItem();
            this.whyRensaLioToolStripMenuItem = new ToolStripMenuItem();
            this.fifthToolStripSeparator = new ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.quickStartWithRensaLioLiteToolStripMenuItem = new ToolStripMenuItem();
            this.onlineHelpCenterToolStripMenuItem = new ToolStripMenuItem();
            this.reportAProblemToolStripMenuItem = new ToolStripMenuItem();
            this.sixthToolStripSeparator = new ToolStripSeparator();
            this.customerExperienceProgramToolStripMenuItem = new ToolStripMenuItem();
            this.seventhToolStripSeparator = new ToolStripSeparator();
            this.aboutAPLiteToolStripMenuItem = new ToolStripMenuItem();
            this.mainToolStripContainer = new AGToolStripContainer();
            this.statusStrip = new StatusStrip();
            this.statusToolStripLabel = new ToolStripStatusLabel();
            this.statusProgressBarObject = new ToolStripProgressBar();
            this.dummyToolStripStatusLabel = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.presentationSplitContainer = new AGSplitContainer();
            this.presentationsTabStrip = new FarsiLibrary.Win.FATabStrip();
            this.presentationsTabStripItem = new FarsiLibrary.Win.FATabStripItem();
            this.presentationsFlowLayoutPanel = new AGFlowLayoutPanel();
            this.presentationsContextMenu = new ContextMenuStrip(this.components);
            this.viewPopUpToolStripMenuItem = new ToolStripMenuItem();
            this.uploadToaSPopUpToolStripMenutem = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.deletePopUpToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.importMoreToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.showAllToolStripMenuItem = new ToolStripMenuItem();
            this.recentToolStripMenuItem = new ToolStripMenuItem();
            this.slideSplitContainer = new AGSplitContainer();
            this.slidesTabStrip = new FarsiLibrary.Win.FATabStrip();
            this.slidesTabStripItem = new FarsiLibrary.Win.FATabStripItem();
            this.slidesFlowLayoutPanel = new AGFlowLayoutPanel();
            this.mainToolStrip = new ToolStrip();
            this.importToolStripButton = new ToolStripButton();
            this.saveToolStripButton = new ToolStripButton();
            this.viewToolStripButton = new ToolStripButton();
            this.deleteToolStripButton = new ToolStripButton();
            this.eightthToolStripSeparator = new ToolStripSeparator();
            this.uploadAndShareToolStripButton = new ToolStripButton();
            this.loginToolStrip = new ToolStrip();
            this.servertoolStripLabel = new ToolStripLabel();
            this.servertoolStripComboBox = new ToolStripComboBox();
            this.emailToolStripLabel = new ToolStripLabel();
            this.emailIDToolStripTextBox = new ToolStripTextBox();
            this.passwordToolStripLabel = new ToolStripLabel();
            this.pwdToolStripTextBox = new ToolStripTextBox();
            this.signInToolStripButton = new ToolStripButton();
            this.ninthToolStripSeparator = new ToolStripSeparator();
            this.forgotPasswordToolStripButton = new ToolStripButton();
            this.signUpToolStripButton = new ToolStripButton();
            this.closeLoginToolStripButton = new ToolStripButton();
            this.saveChangesBackgroundWorker = new BackgroundWorker();
            this.backgroundWorkerObject = new BackgroundWorker();
            this.miscTimer = new System.Windows.Forms.Timer(this.components);
            this.selectedSlide = new Slide();
            this.presentationSettingsObject = new PresentationSettings();
            this.mainMenuStrip.SuspendLayout();
            this.mainToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.ContentPanel.SuspendLayout();
            this.mainToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.presentationSplitContainer.Panel1.SuspendLayout();
            this.presentationSplitContainer.Panel2.SuspendLayout();
            this.presentationSplitContainer.SuspendLayout();
            this.presentationsTabStrip.BeginInit();
            this.presentationsTabStrip.SuspendLayout();
            this.presentationsTabStripItem.SuspendLayout();
            this.presentationsContextMenu.SuspendLayout();
            this.slideSplitContainer.Panel2.SuspendLayout();
            this.slideSplitContainer.SuspendLayout();
            this.slidesTabStrip.BeginInit();
            this.slidesTabStrip.SuspendLayout();
            this.slidesTabStripItem.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.loginToolStrip.SuspendLayout();
            this.SuspendLayout();
            // mainMenuStrip
            this.mainMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.upgradeToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Location = new Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new Size(858, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "menuStrip1";
            this.mainMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.mainMenuStrip_ItemClicked);
            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.importToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.firstToolStripSeparator,
            this.saveToolStripMenuItem,
            this.secondToolStripSeparator,
            this.deleteToolStripMenuItem,
            this.thirdToolStripSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // importToolStripMenuItem
            this.importToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.import;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(147, 22);
            this.importToolStripMenuItem.Text = "&Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripButton_Click);
            // viewToolStripMenuItem
            this.viewToolStripMenuItem.Enabled = false;
            this.viewToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.view;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(147, 22);
            this.viewToolStripMenuItem.Text = "&View";
            this.viewToolStripMenuItem.Click += new EventHandler(this.viewToolStripMenuItem_Click);
            // firstToolStripSeparator
            this.firstToolStripSeparator.Name = "firstToolStripSeparator";
            this.firstToolStripSeparator.Size = new Size(144, 6);
            // saveToolStripMenuItem
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((Keys) (((Keys.Control | Keys.S))));
            this.saveToolStripMenuItem.Size = new Size(147, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripButton_Click);
            // secondToolStripSeparator
            this.secondToolStripSeparator.Name = "secondToolStripSeparator";
            this.secondToolStripSeparator.Size = new Size(144, 6);
            // deleteToolStripMenuItem
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.cross_btn;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShowShortcutKeys = false;
            this.deleteToolStripMenuItem.Size = new Size(147, 22);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripButton_Click);
            // thirdToolStripSeparator
            this.thirdToolStripSeparator.Name = "thirdToolStripSeparator";
            this.thirdToolStripSeparator.Size = new Size(144, 6);
            // exitToolStripMenuItem
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(147, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // toolsToolStripMenuItem
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.uploadAndShareToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.fourthToolStripSeparator,
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // uploadAndShareToolStripMenuItem
            this.uploadAndShareToolStripMenuItem.Enabled = false;
            this.uploadAndShareToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.share;
            this.uploadAndShareToolStripMenuItem.Name = "uploadAndShareToolStripMenuItem";
            this.uploadAndShareToolStripMenuItem.ShortcutKeys = ((Keys) (((Keys.Control | Keys.U))));
            this.uploadAndShareToolStripMenuItem.Size = new Size(157, 22);
            this.uploadAndShareToolStripMenuItem.Text = "&Upload";
            this.uploadAndShareToolStripMenuItem.Click += new EventHandler(this.uploadShareToolStripButton_Click);
            // refreshToolStripMenuItem
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new Size(157, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            // fourthToolStripSeparator
            this.fourthToolStripSeparator.Name = "fourthToolStripSeparator";
            this.fourthToolStripSeparator.Size = new Size(154, 6);
            // optionsToolStripMenuItem
            this.optionsToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.options;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(157, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            // upgradeToolStripMenuItem
            this.upgradeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.installRensaLioToolStripMenuItem,
            this.whyRensaLioToolStripMenuItem,
            this.fifthToolStripSeparator,
            this.checkForUpdatesToolStripMenuItem});
            this.upgradeToolStripMenuItem.Name = "upgradeToolStripMenuItem";
            this.upgradeToolStripMenuItem.Size = new Size(60, 20);
            this.upgradeToolStripMenuItem.Text = "&Upgrade";
            // installRensaLioToolStripMenuItem
            this.installRensaLioToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.insatll_ap;
            this.installRensaLioToolStripMenuItem.Name = "installRensaLioToolStripMenuItem";
            this.installRensaLioToolStripMenuItem.Size = new Size(this.presenterImageWidth, 22);
            this.installRensaLioToolStripMenuItem.Text = "&Install rensaLio";
            this.installRensaLioToolStripMenuItem.Click += new EventHandler(this.installRensaLioToolStripMenuItem_Click);
            // whyRensaLioToolStripMenuItem
            this.whyRensaLioToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.why;
            this.whyRensaLioToolStripMenuItem.Name = "whyRensaLioToolStripMenuItem";
            this.whyRensaLioToolStripMenuItem.Size = new Size(this.presenterImageWidth, 22);
            this.whyRensaLioToolStripMenuItem.Text = "&Why rensaLio?";
            this.whyRensaLioToolStripMenuItem.Click += new EventHandler(this.whyRensaLioToolStripMenuItem_Click);
            // fifthToolStripSeparator
            this.fifthToolStripSeparator.Name = "fifthToolStripSeparator";
            this.fifthToolStripSeparator.Size = new Size(177, 6);
            // checkForUpdatesToolStripMenuItem
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new Size(this.presenterImageWidth, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "&Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new EventHandler(this.updatesButton_Click);
            // helpToolStripMenuItem
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.quickStartWithRensaLioLiteToolStripMenuItem,
            this.onlineHelpCenterToolStripMenuItem,
            this.reportAProblemToolStripMenuItem,
            this.sixthToolStripSeparator,
            this.customerExperienceProgramToolStripMenuItem,
            this.seventhToolStripSeparator,
            this.aboutAPLiteToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // quickStartWithRensaLioLiteToolStripMenuItem
            this.quickStartWithRensaLioLiteToolStripMenuItem.Name = "quickStartWithRensaLioLiteToolStripMenuItem";
            this.quickStartWithRensaLioLiteToolStripMenuItem.Size = new Size(this.V_SPLIT_DISTANCE, 22);
            this.quickStartWithRensaLioLiteToolStripMenuItem.Text = "&Quick Start with aPLite";
            this.quickStartWithRensaLioLiteToolStripMenuItem.Click += new EventHandler(this.quickStartToolStripMenuItem_Click);
            // onlineHelpCenterToolStripMenuItem
            this.onlineHelpCenterToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.online_help;
            this.onlineHelpCenterToolStripMenuItem.Name = "onlineHelpCenterToolStripMenuItem";
            this.onlineHelpCenterToolStripMenuItem.Size = new Size(this.V_SPLIT_DISTANCE, 22);
            this.onlineHelpCenterToolStripMenuItem.Text = "Online &Help Center";
            this.onlineHelpCenterToolStripMenuItem.Click += new EventHandler(this.onlineHelpCenterToolStripMenuItem_Click);
            // reportAProblemToolStripMenuItem
            this.reportAProblemToolStripMenuItem.Name = "reportAProblemToolStripMenuItem";
            this.reportAProblemToolStripMenuItem.Size = new Size(this.V_SPLIT_DISTANCE, 22);
            this.reportAProblemToolStripMenuItem.Text = "&Report a Problem!";
            this.reportAProblemToolStripMenuItem.Click += new EventHandler(this.reportAProblemToolStripMenuItem_Click);
            // sixthToolStripSeparator
            this.sixthToolStripSeparator.Name = "sixthToolStripSeparator";
            this.sixthToolStripSeparator.Size = new Size(227, 6);
            // customerExperienceProgramToolStripMenuItem
            this.customerExperienceProgramToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.customer;
            this.customerExperienceProgramToolStripMenuItem.Name = "customerExperienceProgramToolStripMenuItem";
            this.customerExperienceProgramToolStripMenuItem.Size = new Size(this.V_SPLIT_DISTANCE, 22);
            this.customerExperienceProgramToolStripMenuItem.Text = "Customer Experience Program";
            this.customerExperienceProgramToolStripMenuItem.Click += new EventHandler(this.customerExpProgToolStripMenuItem_Click);
            // seventhToolStripSeparator
            this.seventhToolStripSeparator.Name = "seventhToolStripSeparator";
            this.seventhToolStripSeparator.Size = new Size(227, 6);
            // aboutAPLiteToolStripMenuItem
            this.aboutAPLiteToolStripMenuItem.Image = global::WelteVan.Lite.Properties.Resources.info;
            this.aboutAPLiteToolStripMenuItem.Name = "aboutAPLiteToolStripMenuItem";
            this.aboutAPLiteToolStripMenuItem.Size = new Size(this.V_SPLIT_DISTANCE, 22);
            this.aboutAPLiteToolStripMenuItem.Text = "About aPLite";
            this.aboutAPLiteToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // mainToolStripContainer.BottomToolStripPanel
            this.mainToolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
            // mainToolStripContainer.ContentPanel
            this.mainToolStripContainer.ContentPanel.BackColor = Color.LightGray;
            this.mainToolStripContainer.ContentPanel.BackgroundImageLayout = ImageLayout.Stretch;
            this.mainToolStripContainer.ContentPanel.BorderStyle = BorderStyle.Fixed3D;
            this.mainToolStripContainer.ContentPanel.Controls.Add(this.presentationSplitContainer);
            this.mainToolStripContainer.ContentPanel.Size = new Size(858, 455);
            this.mainToolStripContainer.Dock = DockStyle.Fill;
            this.mainToolStripContainer.Location = new Point(0, 24);
            this.mainToolStripContainer.Name = "mainToolStripContainer";
            this.mainToolStripContainer.Size = new Size(858, 504);
            this.mainToolStripContainer.TabIndex = 2;
            this.mainToolStripContainer.Text = "toolStripContainer1";
            // mainToolStripContainer.TopToolStripPanel
            this.mainToolStripContainer.TopToolStripPanel.Controls.Add(this.mainToolStrip);
            this.mainToolStripContainer.TopToolStripPanel.Controls.Add(this.loginToolStrip);
            // statusStrip
            this.statusStrip.BackgroundImageLayout = ImageLayout.Stretch;
            this.statusStrip.Dock = DockStyle.None;
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.statusToolStripLabel,
            this.statusProgressBarObject,
            this.dummyToolStripStatusLabel,
            this.progressBar});
            this.statusStrip.Location = new Point(0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(858, 24);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "StatusStrip";
            // statusToolStripLabel
            this.statusToolStripLabel.Name = "statusToolStripLabel";
            this.statusToolStripLabel.Size = new Size(38, 19);
            this.statusToolStripLabel.Text = "Status";
            // statusProgressBarObject
            this.statusProgressBarObject.Name = "statusProgressBarObject";
            this.statusProgressBarObject.Size = new Size(100, 18);
            this.statusProgressBarObject.Style = ProgressBarStyle.Continuous;
            this.statusProgressBarObject.Visible = false;
            // dummyToolStripStatusLabel
            this.dummyToolStripStatusLabel.AutoSize = false;
            this.dummyToolStripStatusLabel.Name = "dummyToolStripStatusLabel";
            this.dummyToolStripStatusLabel.Size = new Size(805, 19);
            this.dummyToolStripStatusLabel.Spring = true;
            this.dummyToolStripStatusLabel.TextAlign = ContentAlignment.MiddleRight;
            // progressBar
            this.progressBar.Alignment = ToolStripItemAlignment.Right;
            this.progressBar.AutoToolTip = true;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(this.logoWidth, 18);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.Visible = false;
            // presentationSplitContainer
            this.presentationSplitContainer.BackColor = Color.WhiteSmoke;
            this.presentationSplitContainer.Dock = DockStyle.Fill;
            this.presentationSplitContainer.Location = new Point(0, 0);
            this.presentationSplitContainer.Name = "presentationSplitContainer";
            // presentationSplitContainer.Panel1
            this.presentationSplitContainer.Panel1.BackColor = Color.Transparent;
            this.presentationSplitContainer.Panel1.Controls.Add(this.presentationsTabStrip);
            this.presentationSplitContainer.Panel1MinSize = 0;
            // presentationSplitContainer.Panel2
            this.presentationSplitContainer.Panel2.AutoScroll = true;
            this.presentationSplitContainer.Panel2.BackColor = Color.Transparent;
            this.presentationSplitContainer.Panel2.Controls.Add(this.slideSplitContainer);
            this.presentationSplitContainer.Panel2MinSize = 0;
            this.presentationSplitContainer.Size = new Size(854, 451);
            this.presentationSplitContainer.SplitterDistance = 0;
            this.presentationSplitContainer.TabIndex = 0;
            this.presentationSplitContainer.SplitterMoved += new SplitterEventHandler(this.presentationSplitContainer_SplitterMoved);
            // presentationsTabStrip
            this.presentationsTabStrip.AlwaysShowClose = false;
            this.presentationsTabStrip.AlwaysShowMenuGlyph = false;
            this.presentationsTabStrip.Dock = DockStyle.Fill;
            this.presentationsTabStrip.Font = new Font("Tahoma", 8.25F);
            this.presentationsTabStrip.Items.AddRange(new FarsiLibrary.Win.FATabStripItem[] {
            this.presentationsTabStripItem});
            this.presentationsTabStrip.Location = new Point(0, 0);
            this.presentationsTabStrip.Name = "presentationsTabStrip";
            this.presentationsTabStrip.SelectedItem = this.presentationsTabStripItem;
            this.presentationsTabStrip.Size = new Size(0, 451);
            this.presentationsTabStrip.TabIndex = 0;
            // presentationsTabStripItem
            this.presentationsTabStripItem.CanClose = false;
            this.presentationsTabStripItem.Controls.Add(this.presentationsFlowLayoutPanel);
            this.presentationsTabStripItem.Name = "presentationsTabStripItem";
            this.presentationsTabStripItem.Selected = true;
            this.presentationsTabStripItem.Size = new Size(0, 430);
            this.presentationsTabStripItem.TabIndex = 0;
            this.presentationsTabStripItem.Title = "Presentations";
            // presentationsFlowLayoutPanel
            this.presentationsFlowLayoutPanel.AllowDrop = true;
            this.presentationsFlowLayoutPanel.AutoScroll = true;
            this.presentationsFlowLayoutPanel.AutoSize = true;
            this.presentationsFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.presentationsFlowLayoutPanel.BackColor = Color.White;
            this.presentationsFlowLayoutPanel.ContextMenuStrip = this.presentationsContextMenu;
            this.presentationsFlowLayoutPanel.Dock = DockStyle.Fill;
            this.presentationsFlowLayoutPanel.Location = new Point(0, 0);
            this.presentationsFlowLayoutPanel.Name = "presentationsFlowLayoutPanel";
            this.presentationsFlowLayoutPanel.Size = new Size(0, 430);
            this.presentationsFlowLayoutPanel.TabIndex = 1;
            this.presentationsFlowLayoutPanel.MouseDown += new MouseEventHandler(this.presentationsFlowLayoutPanel_MouseDown);
            this.presentationsFlowLayoutPanel.MouseEnter += new EventHandler(this.presentationsFlowLayoutPanel_MouseEnter);
            // presentationsContextMenu
            this.presentationsContextMenu.Items.AddRange(new ToolStripItem[] {
            this.viewPopUpToolStripMenuItem,
            this.uploadToaSPopUpToolStripMenutem,
            this.toolStripSeparator6,
            this.deletePopUpToolStripMenuItem,
            this.toolStripSeparator5,
            this.importMoreToolStripMenuItem,
            this.toolStripSeparator7,
            this.showAllToolStripMenuItem,
            this.recentToolStripMenuItem});
            this.presentationsContextMenu.Name = "presentationsContextMenu";
            this.presentationsContextMenu.Size = new Size(207, 154);
            // viewPopUpToolStripMenuItem
            this.viewPopUpToolStripMenuItem.Name = "viewPopUpToolStripMenuItem";
            this.viewPopUpToolStripMenuItem.Size = new Size(206, 22);
            this.viewPopUpToolStripMenuItem.Text = "View";
            this.viewPopUpToolStripMenuItem.Visible = false;
            // uploadToaSPopUpToolStripMenutem
            this.uploadToaSPopUpToolStripMenutem.Name = "uploadToaSPopUpToolStripMenutem";
            this.uploadToaSPopUpToolStripMenutem.Size = new Size(206, 22);
            this.uploadToaSPopUpToolStripMenutem.Text = "Upload to authorSTREAM";
            this.uploadToaSPopUpToolStripMenutem.Visible = false;
            // toolStripSeparator6
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(203, 6);
            this.toolStripSeparator6.Visible = false;
            // deletePopUpToolStripMenuItem
            this.deletePopUpToolStripMenuItem.Name = "deletePopUpToolStripMenuItem";
            this.deletePopUpToolStripMenuItem.Size = new Size(206, 22);
            this.deletePopUpToolStripMenuItem.Text = "Delete";
            this.deletePopUpToolStripMenuItem.Visible = false;
            // toolStripSeparator5
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(203, 6);
            this.toolStripSeparator5.Visible = false;
            // importMoreToolStripMenuItem
            this.importMoreToolStripMenuItem.Name = "importMoreToolStripMenuItem";
            this.importMoreToolStripMenuItem.Size = new Size(206, 22);
            this.importMoreToolStripMenuItem.Text = "Import More...";
            this.importMoreToolStripMenuItem.Visible = false;
            // toolStripSeparator7
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(203, 6);
            this.toolStripSeparator7.Visible = false;
            // showAllToolStripMenuItem
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            this.showAllToolStripMenuItem.Size = new Size(206, 22);
            this.showAllToolStripMenuItem.Text = "Show All";
            this.showAllToolStripMenuItem.Click += new EventHandler(this.showAllToolStripMenuItem_Click);
            // recentToolStripMenuItem
            this.recentToolStripMenuItem.Enabled = false;
            this.recentToolStripMenuItem.Name = "recentToolStripMenuItem";
            this.recentToolStripMenuItem.Size = new Size(206, 22);
            this.recentToolStripMenuItem.Text = "Recent";
            this.recentToolStripMenuItem.Click += new EventHandler(this.recentToolStripMenuItem_Click);
            // slideSplitContainer
            this.slideSplitContainer.BackColor = Color.LightGray;
            this.slideSplitContainer.BorderStyle = BorderStyle.Fixed3D;
            this.slideSplitContainer.Dock = DockStyle.Fill;
            this.slideSplitContainer.Location = new Point(0, 0);
            this.slideSplitContainer.Name = "slideSplitContainer";
            this.slideSplitContainer.Orientation = Orientation.Horizontal;
            // slideSplitContainer.Panel1
            this.slideSplitContainer.Panel1.AutoScroll = true;
            this.slideSplitContainer.Panel1.BackColor = Color.WhiteSmoke;
            this.slideSplitContainer.Panel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.slideSplitContainer.Panel1.MouseEnter += new EventHandler(this.slideSplitContainer_Panel1_MouseEnter);
            this.slideSplitContainer.Panel1MinSize = 0;
            // slideSplitContainer.Panel2
            this.slideSplitContainer.Panel2.AutoScroll = true;
            this.slideSplitContainer.Panel2.BackColor = Color.Transparent;
            this.slideSplitContainer.Panel2.Controls.Add(this.slidesTabStrip);
            this.slideSplitContainer.Panel2MinSize = 0;
            this.slideSplitContainer.Size = new Size(850, 451);
            this.slideSplitContainer.SplitterDistance = 442;
            this.slideSplitContainer.TabIndex = 0;
            // slidesTabStrip
            this.slidesTabStrip.AlwaysShowClose = false;
            this.slidesTabStrip.AlwaysShowMenuGlyph = false;
            this.slidesTabStrip.AutoScroll = true;
            this.slidesTabStrip.Dock = DockStyle.Fill;
            this.slidesTabStrip.Font = new Font("Tahoma", 8.25F);
            this.slidesTabStrip.Items.AddRange(new FarsiLibrary.Win.FATabStripItem[] {
            this.slidesTabStripItem});
            this.slidesTabStrip.Location = new Point(0, 0);
            this.slidesTabStrip.Name = "slidesTabStrip";
            this.slidesTabStrip.SelectedItem = this.slidesTabStripItem;
            this.slidesTabStrip.Size = new Size(846, 1);
            this.slidesTabStrip.TabIndex = 2;
            // slidesTabStripItem
            this.slidesTabStripItem.CanClose = false;
            this.slidesTabStripItem.Controls.Add(this.slidesFlowLayoutPanel);
            this.slidesTabStripItem.IsDrawn = true;
            this.slidesTabStripItem.Name = "slidesTabStripItem";
            this.slidesTabStripItem.Selected = true;
            this.slidesTabStripItem.Size = new Size(844, 0);
            this.slidesTabStripItem.TabIndex = 0;
            this.slidesTabStripItem.Title = "Slides";
            // slidesFlowLayoutPanel
            this.slidesFlowLayoutPanel.AutoScroll = true;
            this.slidesFlowLayoutPanel.AutoSize = true;
            this.slidesFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.slidesFlowLayoutPanel.BackColor = Color.White;
            this.slidesFlowLayoutPanel.Dock = DockStyle.Fill;
            this.slidesFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.slidesFlowLayoutPanel.Location = new Point(0, 0);
            this.slidesFlowLayoutPanel.Name = "slidesFlowLayoutPanel";
            this.slidesFlowLayoutPanel.Size = new Size(844, 0);
            this.slidesFlowLayoutPanel.TabIndex = 3;
            // mainToolStrip
            this.mainToolStrip.Dock = DockStyle.None;
            this.mainToolStrip.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.mainToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new ToolStripItem[] {
            this.importToolStripButton,
            this.saveToolStripButton,
            this.viewToolStripButton,
            this.deleteToolStripButton,
            this.eightthToolStripSeparator,
            this.uploadAndShareToolStripButton});
            this.mainToolStrip.Location = new Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new Size(858, 25);
            this.mainToolStrip.Stretch = true;
            this.mainToolStrip.TabIndex = 0;
            // importToolStripButton
            this.importToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.import;
            this.importToolStripButton.ImageTransparentColor = Color.Magenta;
            this.importToolStripButton.Name = "importToolStripButton";
            this.importToolStripButton.Size = new Size(59, 22);
            this.importToolStripButton.Text = "Import";
            this.importToolStripButton.Click += new EventHandler(this.importToolStripButton_Click);
            // saveToolStripButton
            this.saveToolStripButton.Enabled = false;
            this.saveToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.save;
            this.saveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new Size(51, 22);
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.Click += new EventHandler(this.saveToolStripButton_Click);
            // viewToolStripButton
            this.viewToolStripButton.Enabled = false;
            this.viewToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.view;
            this.viewToolStripButton.ImageTransparentColor = Color.Magenta;
            this.viewToolStripButton.Name = "viewToolStripButton";
            this.viewToolStripButton.Size = new Size(49, 22);
            this.viewToolStripButton.Text = "View";
            this.viewToolStripButton.Click += new EventHandler(this.viewToolStripButton_Click);
            // deleteToolStripButton
            this.deleteToolStripButton.Enabled = false;
            this.deleteToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.cross_btn;
            this.deleteToolStripButton.ImageTransparentColor = Color.Magenta;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            this.deleteToolStripButton.Size = new Size(58, 22);
            this.deleteToolStripButton.Text = "Delete";
            this.deleteToolStripButton.Click += new EventHandler(this.deleteToolStripButton_Click);
            // eightthToolStripSeparator
            this.eightthToolStripSeparator.Name = "eightthToolStripSeparator";
            this.eightthToolStripSeparator.Size = new Size(6, 25);
            // uploadAndShareToolStripButton
            this.uploadAndShareToolStripButton.CheckOnClick = true;
            this.uploadAndShareToolStripButton.Enabled = false;
            this.uploadAndShareToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.share;
            this.uploadAndShareToolStripButton.ImageTransparentColor = Color.Magenta;
            this.uploadAndShareToolStripButton.Name = "uploadAndShareToolStripButton";
            this.uploadAndShareToolStripButton.Size = new Size(60, 22);
            this.uploadAndShareToolStripButton.Text = "Upload";
            this.uploadAndShareToolStripButton.Click += new EventHandler(this.uploadShareToolStripButton_Click);
            // loginToolStrip
            this.loginToolStrip.Dock = DockStyle.None;
            this.loginToolStrip.Font = new Font("Tahoma", 8.25F);
            this.loginToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.loginToolStrip.Items.AddRange(new ToolStripItem[] {
            this.servertoolStripLabel,
            this.servertoolStripComboBox,
            this.emailToolStripLabel,
            this.emailIDToolStripTextBox,
            this.passwordToolStripLabel,
            this.pwdToolStripTextBox,
            this.signInToolStripButton,
            this.ninthToolStripSeparator,
            this.forgotPasswordToolStripButton,
            this.signUpToolStripButton,
            this.closeLoginToolStripButton});
            this.loginToolStrip.Location = new Point(0, 25);
            this.loginToolStrip.Name = "loginToolStrip";
            this.loginToolStrip.Size = new Size(912, 25);
            this.loginToolStrip.Stretch = true;
            this.loginToolStrip.TabIndex = 1;
            this.loginToolStrip.Visible = false;
            // servertoolStripLabel
            this.servertoolStripLabel.Name = "servertoolStripLabel";
            this.servertoolStripLabel.Size = new Size(82, 22);
            this.servertoolStripLabel.Text = "Sharing Server:";
            // servertoolStripComboBox
            this.servertoolStripComboBox.AutoToolTip = true;
            this.servertoolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.servertoolStripComboBox.DropDownWidth = 110;
            this.servertoolStripComboBox.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.servertoolStripComboBox.Items.AddRange(new object[] {
            "authorSTREAM",
            "WiZiQ"});
            this.servertoolStripComboBox.Name = "servertoolStripComboBox";
            this.servertoolStripComboBox.Size = new Size(120, 25);
            this.servertoolStripComboBox.SelectedIndexChanged += new EventHandler(this.servertoolStripComboBox_SelectedIndexChanged);
            // emailToolStripLabel
            this.emailToolStripLabel.AutoSize = false;
            this.emailToolStripLabel.Name = "emailToolStripLabel";
            this.emailToolStripLabel.Size = new Size(50, 22);
            this.emailToolStripLabel.Text = "E-Mail:";
            this.emailToolStripLabel.TextAlign = ContentAlignment.MiddleRight;
            // emailIDToolStripTextBox
            this.emailIDToolStripTextBox.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.emailIDToolStripTextBox.Name = "emailIDToolStripTextBox";
            this.emailIDToolStripTextBox.Size = new Size(150, 25);
            this.emailIDToolStripTextBox.KeyUp += new KeyEventHandler(this.emailIDToolStripTextBox_KeyUp);
            // passwordToolStripLabel
            this.passwordToolStripLabel.Name = "passwordToolStripLabel";
            this.passwordToolStripLabel.Size = new Size(57, 22);
            this.passwordToolStripLabel.Text = "Password:";
            // pwdToolStripTextBox
            this.pwdToolStripTextBox.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.pwdToolStripTextBox.Name = "pwdToolStripTextBox";
            this.pwdToolStripTextBox.Size = new Size(150, 25);
            this.pwdToolStripTextBox.KeyUp += new KeyEventHandler(this.pwdToolStripTextBox_KeyUp);
            // signInToolStripButton
            this.signInToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.signInToolStripButton.Image = ((Image) (resources.GetObject("signInToolStripButton.Image")));
            this.signInToolStripButton.ImageTransparentColor = Color.Magenta;
            this.signInToolStripButton.Name = "signInToolStripButton";
            this.signInToolStripButton.Size = new Size(44, 22);
            this.signInToolStripButton.Text = "Sign In";
            this.signInToolStripButton.Click += new EventHandler(this.signInToolStripButton_Click);
            // ninthToolStripSeparator
            this.ninthToolStripSeparator.Name = "ninthToolStripSeparator";
            this.ninthToolStripSeparator.Size = new Size(6, 25);
            // forgotPasswordToolStripButton
            this.forgotPasswordToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.forgotPasswordToolStripButton.Font = new Font("Tahoma", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte) (0)));
            this.forgotPasswordToolStripButton.ForeColor = Color.Blue;
            this.forgotPasswordToolStripButton.Image = ((Image) (resources.GetObject("forgotPasswordToolStripButton.Image")));
            this.forgotPasswordToolStripButton.ImageTransparentColor = Color.Magenta;
            this.forgotPasswordToolStripButton.Name = "forgotPasswordToolStripButton";
            this.forgotPasswordToolStripButton.Size = new Size(97, 22);
            this.forgotPasswordToolStripButton.Text = "Forgot Password?";
            this.forgotPasswordToolStripButton.Click += new EventHandler(this.forgotPasswordToolStripButton_Click);
            // signUpToolStripButton
            this.signUpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.signUpToolStripButton.Font = new Font("Tahoma", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte) (0)));
            this.signUpToolStripButton.ForeColor = Color.Blue;
            this.signUpToolStripButton.Image = ((Image) (resources.GetObject("signUpToolStripButton.Image")));
            this.signUpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.signUpToolStripButton.Name = "signUpToolStripButton";
            this.signUpToolStripButton.Size = new Size(124, 22);
            this.signUpToolStripButton.Text = "Sign Up for an account!";
            this.signUpToolStripButton.Click += new EventHandler(this.signUpToolStripButton_Click);
            // closeLoginToolStripButton
            this.closeLoginToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.closeLoginToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.closeLoginToolStripButton.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            this.closeLoginToolStripButton.Image = ((Image) (resources.GetObject("closeLoginToolStripButton.Image")));
            this.closeLoginToolStripButton.ImageTransparentColor = Color.Magenta;
            this.closeLoginToolStripButton.Name = "closeLoginToolStripButton";
            this.closeLoginToolStripButton.Size = new Size(23, 22);
            this.closeLoginToolStripButton.Text = "X";
            this.closeLoginToolStripButton.Click += new EventHandler(this.closeLoginToolStripButton_Click);
            // saveChangesBackgroundWorker
            this.saveChangesBackgroundWorker.WorkerReportsProgress = true;
            this.saveChangesBackgroundWorker.WorkerSupportsCancellation = true;
            this.saveChangesBackgroundWorker.DoWork += new DoWorkEventHandler(this.saveChangesBackgroundWorker_DoWork);
            this.saveChangesBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.saveChangesBackgroundWorker_RunWorkerCompleted);
            this.saveChangesBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.saveChangesBackgroundWorker_ProgressChanged);
            // backgroundWorkerObject
            this.backgroundWorkerObject.DoWork += new DoWorkEventHandler(this.backgroundWorkerObject_DoWork);
            this.backgroundWorkerObject.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerObject_RunWorkerCompleted);
            // miscTimer
            this.miscTimer.Tick += new EventHandler(this.miscTimer_Tick);
            // selectedSlide
            this.selectedSlide.AutoSize = true;
            this.selectedSlide.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.selectedSlide.BackColor = Color.Transparent;
            this.selectedSlide.Dock = DockStyle.Fill;
            this.selectedSlide.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.selectedSlide.Location = new Point(0, 0);
            this.selectedSlide.Name = "selectedSlide";
            this.selectedSlide.Size = new Size(596, 439);
            this.selectedSlide.TabIndex = 3;
            this.selectedSlide.Visible = false;
            // presentationSettingsObject
            this.presentationSettingsObject.AutoScroll = true;
            this.presentationSettingsObject.AutoSize = true;
            this.presentationSettingsObject.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.presentationSettingsObject.BackColor = Color.Transparent;
            this.presentationSettingsObject.BackgroundImage = ((Image) (resources.GetObject("presentationSettingsObject.BackgroundImage")));
            this.presentationSettingsObject.BackgroundImageLayout = ImageLayout.Stretch;
            this.presentationSettingsObject.Dock = DockStyle.Right;
            this.presentationSettingsObject.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.presentationSettingsObject.Location = new Point(596, 0);
            this.presentationSettingsObject.Name = "presentationSettingsObject";
            this.presentationSettingsObject.PresentationDescription = null;
            this.presentationSettingsObject.Size = new Size(250, 439);
            this.presentationSettingsObject.TabIndex = 8;
            this.presentationSettingsObject.Visible = false;
            // Main
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(858, 528);
            this.Controls.Add(this.mainToolStripContainer);
            this.Controls.Add(this.mainMenuStrip);
            this.DoubleBuffered = true;
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.Icon = ((Icon) (resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "Main";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "rensaLio Lite";
            this.WindowState = FormWindowState.Maximized;
            this.Deactivate += new EventHandler(this.Main_Deactivate);
            this.Activated += new EventHandler(this.Main_Activated);
            this.FormClosing += new FormClosingEventHandler(this.Main_FormClosing);
            this.KeyUp += new KeyEventHandler(this.Main_KeyUp);
            this.KeyDown += new KeyEventHandler(this.Main_KeyDown);
            this.Load += new EventHandler(this.Main_Load);

            
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.BottomToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ContentPanel.ResumeLayout(false);
            this.mainToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.TopToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ResumeLayout(false);
            this.mainToolStripContainer.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.presentationSplitContainer.Panel1.ResumeLayout(false);
            this.presentationSplitContainer.Panel2.ResumeLayout(false);
            this.presentationSplitContainer.ResumeLayout(false);
            this.presentationsTabStrip.EndInit();
            this.presentationsTabStrip.ResumeLayout(false);
            this.presentationsTabStripItem.ResumeLayout(false);
            this.presentationsTabStripItem.PerformLayout();
            this.presentationsContextMenu.ResumeLayout(false);
            this.slideSplitContainer.Panel2.ResumeLayout(false);
            this.slideSplitContainer.ResumeLayout(false);
            this.slidesTabStrip.EndInit();
            this.slidesTabStrip.ResumeLayout(false);
            this.slidesTabStripItem.ResumeLayout(false);
            this.slidesTabStripItem.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.loginToolStrip.ResumeLayout(false);
            this.loginToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
    }
}
