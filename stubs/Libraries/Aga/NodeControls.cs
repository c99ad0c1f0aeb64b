// Stand-in for the Aga.Controls TreeViewAdv library, which no package registry serves.
// Node controls draw one value of each row: the property named DataPropertyName of the row's
// model object (TreeNodeAdv.Tag), read by reflection. NodeTextBox draws it as text, NodeIcon
// draws an Image. Column is the index of the TreeColumn the control draws in (0 by default).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl
    {
        private int _column;
        private string _property = string.Empty;

        public TreeViewAdv Parent { get; internal set; }

        /// <summary>Index of the column (in TreeViewAdv.Columns) this control draws in.</summary>
        public int Column { get { return _column; } set { _column = value; Changed(); } }

        public string DataPropertyName { get { return _property; } set { _property = value ?? string.Empty; Changed(); } }

        /// <summary>The named property of node.Tag, or null when the object has no such readable
        /// property (for example a month row asked for a lamp icon).</summary>
        public virtual object GetValue(TreeNodeAdv node)
        {
            object target = node == null ? null : node.Tag;
            if (target == null || _property.Length == 0)
                return null;
            PropertyInfo pi = FindProperty(target.GetType(), _property);
            if (pi == null || !pi.CanRead || pi.GetIndexParameters().Length != 0)
                return null;
            return pi.GetValue(target, null);
        }

        private static PropertyInfo FindProperty(Type t, string name)
        {
            // Walk from the most derived type so a property hidden with 'new' does not make the
            // lookup ambiguous.
            for (; t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (pi != null)
                    return pi;
            }
            return null;
        }

        /// <summary>Size the value of this node takes in a row.</summary>
        public abstract Size MeasureSize(TreeNodeAdv node, Font font);

        /// <summary>Draws the value of this node in bounds (already placed by the view).</summary>
        public abstract void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font, Color foreColor);

        private void Changed()
        {
            if (Parent != null)
                Parent.OnLayoutChanged();
        }
    }

    public class NodeTextBox : NodeControl
    {
        private const TextFormatFlags Flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter |
            TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

        /// <summary>Kept for the editor; this stand-in shows text but does not edit it.</summary>
        public int MaxLength { get; set; } = 32767;

        private string GetText(TreeNodeAdv node)
        {
            object v = GetValue(node);
            return v == null || v is Image ? string.Empty : v.ToString();
        }

        public override Size MeasureSize(TreeNodeAdv node, Font font)
        {
            string s = GetText(node);
            if (s.Length == 0)
                return Size.Empty;
            Size sz = TextRenderer.MeasureText(s, font, new Size(int.MaxValue, int.MaxValue), Flags);
            return new Size(sz.Width + 2, sz.Height);
        }

        public override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font, Color foreColor)
        {
            string s = GetText(node);
            if (s.Length != 0)
                TextRenderer.DrawText(g, s, font, bounds, foreColor, Flags);
        }
    }

    public class NodeIcon : NodeControl
    {
        public override Size MeasureSize(TreeNodeAdv node, Font font)
        {
            Image img = GetValue(node) as Image;
            return img == null ? Size.Empty : img.Size;
        }

        public override void Draw(TreeNodeAdv node, Graphics g, Rectangle bounds, Font font, Color foreColor)
        {
            Image img = GetValue(node) as Image;
            if (img == null)
                return;
            int y = bounds.Y + (bounds.Height - img.Height) / 2;
            g.DrawImage(img, new Rectangle(bounds.X, y, img.Width, img.Height));
        }
    }

    public class NodeControlsCollection : Collection<NodeControl>
    {
        private readonly TreeViewAdv _owner;

        internal NodeControlsCollection(TreeViewAdv owner) { _owner = owner; }

        protected override void InsertItem(int index, NodeControl item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.Parent = _owner;
            _owner.OnLayoutChanged();
        }
    }
}
