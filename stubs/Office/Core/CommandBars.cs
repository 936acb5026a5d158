// Stand-in for the command bars of the Office type library (office.dll, Microsoft.Office.Core): the
// Office 2003 menus and toolbars an add-in adds to and removes from its host. Bars and controls are
// kept in memory; clicking a button (Execute) raises its Click event.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public partial class CommandBars
    {
        internal readonly List<CommandBar> bars = new List<CommandBar>();

        /// <summary>
        /// Only two bars exist at start here, Menu Bar and Tools, where an Office host has many
        /// built-in command bars.
        /// </summary>
        public CommandBars()
        {
            bars.Add(new CommandBar(this, "Menu Bar"));
            bars.Add(new CommandBar(this, "Tools"));
        }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string) return bars.Find(b => b.Name == (string)Index) ?? throw new ArgumentException("Item " + Index + " not found.");
                return bars[Convert.ToInt32(Index) - 1];
            }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar(this, Name as string ?? "Custom " + (bars.Count + 1));
            bars.Add(bar);
            return bar;
        }
    }

    public partial class CommandBar
    {
        readonly CommandBars owner;

        internal CommandBar(CommandBars owner, string name)
        {
            this.owner = owner;
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public CommandBarControls Controls { get; private set; }

        public void Delete() { owner.bars.Remove(this); }
    }

    public partial class CommandBarControls : System.Collections.IEnumerable
    {
        internal readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        /// <summary>
        /// Id, Parameter, Before and Temporary are ignored in this stub, so each new control goes
        /// last, where Office places it before the control given as Before and uses Id to add a
        /// built-in control.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control = Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup
                ? (CommandBarControl)new CommandBarPopup() : new CommandBarButton();
            control.owner = this;
            controls.Add(control);
            return control;
        }

        public System.Collections.IEnumerator GetEnumerator() { return new List<CommandBarControl>(controls).GetEnumerator(); }
    }

    public partial class CommandBarControl
    {
        internal CommandBarControls owner;

        public string Caption { get; set; } = string.Empty;
        public string OnAction { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;

        public void Delete(object Temporary = null) { owner.controls.Remove(this); }
    }

    public partial class CommandBarButton : CommandBarControl
    {
        public MsoButtonStyle Style { get; set; } = MsoButtonStyle.msoButtonAutomatic;

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>
        /// Only the Click handlers run here, and their CancelDefault answer is dropped; in Office,
        /// Execute also runs the button's OnAction macro.
        /// </summary>
        public void Execute()
        {
            bool cancel = false;
            if (Click != null) Click(this, ref cancel);
        }
    }

    public partial class CommandBarPopup : CommandBarControl
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }
}
