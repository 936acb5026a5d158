// Stand-in for FarsiLibrary.Win's FATabStrip, the tab strip control that rensaLio Lite's main
// window uses (not served by any registry). A small working control: a strip of tab titles on
// top, the selected item's page filling the rest, with only the members the designer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FarsiLibrary.Win
{
    public class FATabStrip : Panel, ISupportInitialize
    {
        private const int HEADER_HEIGHT = 21;
        private readonly FATabStripItemCollection items;
        private FATabStripItem selectedItem;

        public FATabStrip()
        {
            items = new FATabStripItemCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(1, HEADER_HEIGHT, 1, 1);
        }

        public FATabStripItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// AlwaysShowClose and AlwaysShowMenuGlyph are only stored in this stub and nothing reads
        /// them, so the strip never draws a close button or a menu glyph. FarsiLibrary's FATabStrip
        /// uses these settings to show those parts.
        /// </summary>
        public bool AlwaysShowClose { get; set; }

        public bool AlwaysShowMenuGlyph { get; set; }

        public FATabStripItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                foreach (FATabStripItem item in items)
                {
                    item.Visible = item == value;
                    item.Selected = item == value;
                }
                Invalidate();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (selectedItem == null && items.Count > 0)
                SelectedItem = items[0];
        }

        internal void ItemAdded(FATabStripItem item)
        {
            item.Dock = DockStyle.Fill;
            Controls.Add(item);
            if (selectedItem == null || item.Selected)
                SelectedItem = item;
            else
                item.Visible = false;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int left = 2;
            foreach (FATabStripItem item in items)
            {
                int width = TextRenderer.MeasureText(item.Title ?? "", Font).Width + 16;
                if (e.Y < HEADER_HEIGHT && e.X >= left && e.X < left + width)
                {
                    SelectedItem = item;
                    return;
                }
                left += width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Control, 0, 0, Width, HEADER_HEIGHT);
            int left = 2;
            foreach (FATabStripItem item in items)
            {
                int width = TextRenderer.MeasureText(item.Title ?? "", Font).Width + 16;
                Rectangle tab = new Rectangle(left, 2, width, HEADER_HEIGHT - 2);
                g.FillRectangle(item == selectedItem ? Brushes.White : SystemBrushes.ControlLight, tab);
                g.DrawRectangle(SystemPens.ControlDark, tab);
                TextRenderer.DrawText(g, item.Title ?? "", Font, tab, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                left += width;
            }
            g.DrawRectangle(SystemPens.ControlDark, 0, HEADER_HEIGHT, Width - 1, Height - HEADER_HEIGHT - 1);
        }
    }

    public class FATabStripItemCollection : System.Collections.CollectionBase
    {
        private readonly FATabStrip owner;

        internal FATabStripItemCollection(FATabStrip owner)
        {
            this.owner = owner;
        }

        public FATabStripItem this[int index]
        {
            get { return (FATabStripItem)List[index]; }
        }

        public int Add(FATabStripItem item)
        {
            int index = List.Add(item);
            owner.ItemAdded(item);
            return index;
        }

        public void AddRange(FATabStripItem[] itemsToAdd)
        {
            foreach (FATabStripItem item in itemsToAdd)
                Add(item);
        }
    }

    public class FATabStripItem : Panel
    {
        private string title = "";

        public bool CanClose { get; set; }

        public bool Selected { get; set; }

        public bool IsDrawn { get; set; }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                if (Parent != null) Parent.Invalidate();
            }
        }
    }
}
