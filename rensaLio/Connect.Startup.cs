/*
 * Builds the pre-ribbon interface once the host has loaded: for host versions 12 and up it returns
 * at once, otherwise it adds a top toolbar and a popup at the end of the Tools menu and fills both
 * through AddButton, which makes caption-only buttons tied to click handlers. The toolbar and the
 * menu hold separate buttons that share handlers, so both do the same work, and each button is
 * kept in a field of Connect. The showHideUpgrade field decides whether the upgrade entries show.
 */
using System;
using Microsoft.Office.Core;

namespace rensaLio
{
    public partial class Connect
    {
        /// <summary>
        ///     Implements the OnStartupComplete method of the
        ///     IDTExtensibility2 interface.
        ///     Receives notification that the host application
        ///     has completed loading. PowerPoint 2007 shows the ribbon;
        ///     older versions get the "rensaLio Lite" menu and toolbar.
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            // For example, a version of 11 goes on to build the command bars, while 12 returns
            // here and leaves the interface to the ribbon.
            if (Convert.ToDouble(version) >= 12)
            {
                return;
            }
            appCommandBars = applicationObject.CommandBars;

            // The last argument marks the bar temporary, so the host drops it on close instead of
            // saving it and adding a second copy at the next start.
            CommandBar toolbar = appCommandBars.Add("rensaLio Lite", MsoBarPosition.msoBarTop, missing, true);
            // A bar added this way stays hidden until Visible is set.
            toolbar.Visible = true;
            sendToAPLiteToolbar = AddButton(toolbar.Controls, "Send to rensaLio Lite", sendToAPLiteMenu_Click);
            aPLiteShareToolbar = AddButton(toolbar.Controls, "Share PowerPoint", aPLiteShareMenu_Click);
            aPLiteUpgradeNowToolbar = AddButton(toolbar.Controls, "Upgrade Now", aPLiteUpgradeNowMenu_Click);
            aPLiteUpgradeNowToolbar.Visible = showHideUpgrade;

            CommandBarPopup menu = (CommandBarPopup)appCommandBars["Tools"].Controls.Add(MsoControlType.msoControlPopup, missing, missing, missing, true);
            menu.Caption = "rensaLio Lite";
            menu.OnAction = "ChangeView";
            sendToAPLiteMenu = AddButton(menu.Controls, "Send to rensaLio Lite", sendToAPLiteMenu_Click);
            openAPLiteMenu = AddButton(menu.Controls, "Open rensaLio Lite", openAPLiteMenu_Click);
            aPLiteShareMenu = AddButton(menu.Controls, "Share PowerPoint", aPLiteShareMenu_Click);
            aPLiteSettingsMenu = AddButton(menu.Controls, "Settings", aPLiteSettingsMenu_Click);
            aPLiteWorkingMenu = AddButton(menu.Controls, "How it works", aPLiteWorkingMenu_Click);
            aPLiteHelpMenu = AddButton(menu.Controls, "Online Help", aPLiteHelpMenu_Click);
            aPLiteUpdatesMenu = AddButton(menu.Controls, "Check for Updates", aPLiteUpdatesMenu_Click);
            aPLiteExperienceMenu = AddButton(menu.Controls, "Customer Experience Program", aPLiteExperienceMenu_Click);
            aPLiteWhyUpgradeMenu = AddButton(menu.Controls, "Why Upgrade", aPLiteWhyUpgradeMenu_Click);
            aPLiteUpgradeNowMenu = AddButton(menu.Controls, "Upgrade Now", aPLiteUpgradeNowMenu_Click);
            aPLiteAboutMenu = AddButton(menu.Controls, "About rensaLio Lite", aPLiteAboutMenu_Click);
            aPLiteWhyUpgradeMenu.Visible = showHideUpgrade;
            aPLiteUpgradeNowMenu.Visible = showHideUpgrade;
        }

        private CommandBarButton AddButton(CommandBarControls controls, string caption, _CommandBarButtonEvents_ClickEventHandler click)
        {
            CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);
            button.Caption = caption;
            button.Style = MsoButtonStyle.msoButtonCaption;
            // The button is returned and stored in a field because Click fires only while its COM
            // wrapper is alive, and a dropped reference can silently stop the handler.
            button.Click += click;
            return button;
        }
    }
}
