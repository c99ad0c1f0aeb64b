// Stand-in for the Aga.Controls TreeViewAdv library, which no package registry serves.
// TreeColumn is one column of a TreeViewAdv with UseColumns: header text, width, visibility and
// the alignment used for its header and its cells. Changes repaint the owning view.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public class TreeColumn
    {
        private string _header = string.Empty;
        private int _width = 50;
        private bool _visible = true;
        private HorizontalAlignment _align = HorizontalAlignment.Left;

        public TreeColumn() { }

        public TreeColumn(string header, int width)
        {
            _header = header;
            _width = width;
        }

        internal TreeViewAdv Owner { get; set; }

        public string Header { get { return _header; } set { _header = value ?? string.Empty; Changed(); } }
        public int Width { get { return _width; } set { _width = Math.Max(0, value); Changed(); } }
        public bool IsVisible { get { return _visible; } set { _visible = value; Changed(); } }
        public HorizontalAlignment TextAlign { get { return _align; } set { _align = value; Changed(); } }
        public object Tag { get; set; }

        public int Index
        {
            get { return Owner == null ? -1 : Owner.Columns.IndexOf(this); }
        }

        private void Changed()
        {
            if (Owner != null)
                Owner.OnLayoutChanged();
        }

        public override string ToString()
        {
            return _header;
        }
    }

    public class TreeColumnCollection : Collection<TreeColumn>
    {
        private readonly TreeViewAdv _owner;

        internal TreeColumnCollection(TreeViewAdv owner) { _owner = owner; }

        protected override void InsertItem(int index, TreeColumn item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.OnLayoutChanged();
        }
    }
}
