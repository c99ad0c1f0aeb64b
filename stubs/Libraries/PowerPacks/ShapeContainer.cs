// Stand-in for the Microsoft.VisualBasic.PowerPacks shape library, which no package registry serves.
// ShapeContainer is a Control that fills its parent (LampSensor adds it without a size and places
// lamps in the parent's coordinates), draws its Shapes and passes mouse clicks and double clicks
// to the topmost shape under the mouse.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class ShapeContainer : Control
    {
        public ShapeContainer()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Shapes = new ShapeCollection(this);
            Dock = DockStyle.Fill;
        }

        public ShapeCollection Shapes { get; private set; }

        /// <summary>The shape last clicked; it gets a dotted mark in its SelectionColor while the
        /// container has the focus.</summary>
        public Shape SelectedShape { get; private set; }

        /// <summary>The topmost visible shape at point p (container coordinates), or null.</summary>
        public Shape ShapeAt(Point p)
        {
            for (int i = Shapes.Count - 1; i >= 0; i--)
                if (Shapes[i].Visible && Shapes[i].HitTest(p))
                    return Shapes[i];
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (Shape s in Shapes)
                if (s.Visible)
                    s.DrawShape(e.Graphics);
            var oval = SelectedShape as OvalShape;
            if (Focused && oval != null && oval.Visible && oval.SelectionColor.A != 0)
            {
                Rectangle r = oval.Bounds;
                r.Inflate(2, 2);
                using (var pen = new Pen(oval.SelectionColor) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    e.Graphics.DrawRectangle(pen, r);
            }
        }

        /// <summary>The shapes lie under the controls of the same parent, also those added after them.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            SendToBack();
            if (Parent != null)
                Parent.ControlAdded += (s, a) => SendToBack();
        }

        /// <summary>
        /// A parent that recreates its handle (Mono does on a border change, as a selected LampConfig
        /// row) creates its controls' windows anew with this one on top; once that is done, the other
        /// controls are raised again in their order.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() =>
            {
                if (Parent == null)
                    return;
                var controls = new Control[Parent.Controls.Count];
                Parent.Controls.CopyTo(controls, 0);
                for (int i = controls.Length - 1; i >= 0; i--)
                    if (controls[i] != this)
                        controls[i].BringToFront();
            }));
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Shape s = ShapeAt(e.Location);
            if (s == null)
                return;
            if (SelectedShape != s)
            {
                SelectedShape = s;
                Invalidate();
            }
            s.RaiseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Shape s = ShapeAt(e.Location);
            if (s != null)
                s.RaiseDoubleClick(e);
        }

        internal void ShapeRemoved(Shape s)
        {
            if (SelectedShape == s)
                SelectedShape = null;
        }
    }

    /// <summary>The shapes of one container, drawn in list order (the last on top).</summary>
    public class ShapeCollection : Collection<Shape>
    {
        private readonly ShapeContainer _owner;

        internal ShapeCollection(ShapeContainer owner) { _owner = owner; }

        public ShapeContainer Owner { get { return _owner; } }

        public void AddRange(Shape[] shapes)
        {
            foreach (Shape s in shapes)
                Add(s);
        }

        protected override void InsertItem(int index, Shape item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (item.Parent != null && item.Parent != _owner)
                item.Parent.Shapes.Remove(item);
            base.InsertItem(index, item);
            item.Parent = _owner;
            item.Invalidate();
        }

        protected override void SetItem(int index, Shape item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Shape s = this[index];
            s.Invalidate();
            base.RemoveItem(index);
            s.Parent = null;
            _owner.ShapeRemoved(s);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }
}
