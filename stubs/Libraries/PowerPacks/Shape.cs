// Stand-in for the Microsoft.VisualBasic.PowerPacks shape library, which no package registry serves.
// Shape is the base of the shapes that a ShapeContainer holds and draws. Only the members that
// MainForm (osSwitch) and LampSensor (Lamp) use are here: position and size, Name, Click and
// DoubleClick with their protected virtual raisers, and Invalidate of the container.
using System;
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape : IDisposable
    {
        private Point _location;
        private Size _size = new Size(75, 23);
        private bool _visible = true;

        public event EventHandler Click;
        public event EventHandler DoubleClick;

        public string Name { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>The container that draws this shape; set by ShapeContainer.Shapes.</summary>
        public ShapeContainer Parent { get; internal set; }

        public Point Location
        {
            get { return _location; }
            set { if (_location != value) { Invalidate(); _location = value; Invalidate(); } }
        }

        public Size Size
        {
            get { return _size; }
            set { if (_size != value) { Invalidate(); _size = value; Invalidate(); } }
        }

        public int Left { get { return _location.X; } set { Location = new Point(value, _location.Y); } }
        public int Top { get { return _location.Y; } set { Location = new Point(_location.X, value); } }
        public int Width { get { return _size.Width; } set { Size = new Size(value, _size.Height); } }
        public int Height { get { return _size.Height; } set { Size = new Size(_size.Width, value); } }
        public Rectangle Bounds { get { return new Rectangle(_location, _size); } }

        public bool Visible
        {
            get { return _visible; }
            set { if (_visible != value) { _visible = value; Invalidate(); } }
        }

        /// <summary>Repaints the part of the container that the shape covers (plus a margin for the
        /// border and the selection mark).</summary>
        public void Invalidate()
        {
            if (Parent != null)
            {
                Rectangle r = Bounds;
                r.Inflate(3, 3);
                Parent.Invalidate(r);
            }
        }

        /// <summary>True when the container point p lies on the shape. Rectangular by default.</summary>
        public virtual bool HitTest(Point p)
        {
            return Bounds.Contains(p);
        }

        /// <summary>Draws the shape in container coordinates.</summary>
        protected internal abstract void DrawShape(Graphics g);

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected virtual void OnDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        internal void RaiseClick(EventArgs e) { OnClick(e); }
        internal void RaiseDoubleClick(EventArgs e) { OnDoubleClick(e); }

        public void Dispose()
        {
            if (Parent != null)
                Parent.Shapes.Remove(this);
        }
    }
}
