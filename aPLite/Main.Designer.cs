using System.ComponentModel;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    public partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripSeparator firstToolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator secondToolStripSeparator;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator thirdToolStripSeparator;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem uploadAndShareToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator fourthToolStripSeparator;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem upgradeToolStripMenuItem;
        private ToolStripMenuItem installRensaLioToolStripMenuItem;
        private ToolStripMenuItem whyRensaLioToolStripMenuItem;
        private ToolStripSeparator fifthToolStripSeparator;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem quickStartWithRensaLioLiteToolStripMenuItem;
        private ToolStripMenuItem onlineHelpCenterToolStripMenuItem;
        private ToolStripMenuItem reportAProblemToolStripMenuItem;
        private ToolStripSeparator sixthToolStripSeparator;
        private ToolStripMenuItem customerExperienceProgramToolStripMenuItem;
        private ToolStripSeparator seventhToolStripSeparator;
        private ToolStripMenuItem aboutAPLiteToolStripMenuItem;
        private AGToolStripContainer mainToolStripContainer;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusToolStripLabel;
        private ToolStripProgressBar statusProgressBarObject;
        private ToolStripStatusLabel dummyToolStripStatusLabel;
        private ToolStripProgressBar progressBar;
        private AGSplitContainer presentationSplitContainer;
        private FarsiLibrary.Win.FATabStrip presentationsTabStrip;
        private FarsiLibrary.Win.FATabStripItem presentationsTabStripItem;
        private AGFlowLayoutPanel presentationsFlowLayoutPanel;
        private ContextMenuStrip presentationsContextMenu;
        private ToolStripMenuItem viewPopUpToolStripMenuItem;
        private ToolStripMenuItem uploadToaSPopUpToolStripMenutem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem deletePopUpToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem importMoreToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem showAllToolStripMenuItem;
        private ToolStripMenuItem recentToolStripMenuItem;
        private AGSplitContainer slideSplitContainer;
        private FarsiLibrary.Win.FATabStrip slidesTabStrip;
        private FarsiLibrary.Win.FATabStripItem slidesTabStripItem;
        private AGFlowLayoutPanel slidesFlowLayoutPanel;
        private ToolStrip mainToolStrip;
        private ToolStripButton importToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton viewToolStripButton;
        private ToolStripButton deleteToolStripButton;
        private ToolStripSeparator eightthToolStripSeparator;
        private ToolStripButton uploadAndShareToolStripButton;
        private ToolStrip loginToolStrip;
        private ToolStripLabel servertoolStripLabel;
        private ToolStripComboBox servertoolStripComboBox;
        private ToolStripLabel emailToolStripLabel;
        private ToolStripTextBox emailIDToolStripTextBox;
        private ToolStripLabel passwordToolStripLabel;
        private ToolStripTextBox pwdToolStripTextBox;
        private ToolStripButton signInToolStripButton;
        private ToolStripSeparator ninthToolStripSeparator;
        private ToolStripButton forgotPasswordToolStripButton;
        private ToolStripButton signUpToolStripButton;
        private ToolStripButton closeLoginToolStripButton;
        private BackgroundWorker saveChangesBackgroundWorker;
        private BackgroundWorker backgroundWorkerObject;
        private System.Windows.Forms.Timer miscTimer;
        private Slide selectedSlide;
        private PresentationSettings presentationSettingsObject;
    }
}
