// Stand-in for the Microsoft.VisualBasic.PowerPacks shape library, which no package registry serves.
// OvalShape draws an ellipse in its bounds: filled with FillColor when FillStyle is Solid, or with
// a gradient from FillColor to FillGradientColor when FillGradientStyle is not None, then outlined
// with BorderColor. FillStyle and FillGradientStyle are the enums the callers use.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.VisualBasic.PowerPacks
{
    public enum FillStyle
    {
        Transparent,
        Solid,
    }

    public enum FillGradientStyle
    {
        None,
        Horizontal,
        Vertical,
        /// <summary>FillGradientColor in the middle, fading to FillColor at the edge.</summary>
        Central,
    }

    public class OvalShape : Shape
    {
        private Color _fillColor = Color.Transparent;
        private Color _fillGradientColor = Color.LightGray;
        private FillGradientStyle _fillGradientStyle = FillGradientStyle.None;
        private FillStyle _fillStyle = FillStyle.Transparent;
        private Color _borderColor = SystemColors.WindowText;
        private int _borderWidth = 1;

        public Color FillColor { get { return _fillColor; } set { _fillColor = value; Invalidate(); } }
        public Color FillGradientColor { get { return _fillGradientColor; } set { _fillGradientColor = value; Invalidate(); } }
        public FillGradientStyle FillGradientStyle { get { return _fillGradientStyle; } set { _fillGradientStyle = value; Invalidate(); } }
        public FillStyle FillStyle { get { return _fillStyle; } set { _fillStyle = value; Invalidate(); } }
        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public int BorderWidth { get { return _borderWidth; } set { _borderWidth = value; Invalidate(); } }

        /// <summary>Colour of the dotted mark drawn around the shape when it is the container's
        /// selected shape; Transparent hides the mark.</summary>
        public Color SelectionColor { get; set; } = SystemColors.Highlight;

        public override bool HitTest(Point p)
        {
            Rectangle b = Bounds;
            if (b.Width <= 0 || b.Height <= 0)
                return false;
            double rx = b.Width / 2.0, ry = b.Height / 2.0;
            double dx = (p.X - (b.X + rx)) / rx, dy = (p.Y - (b.Y + ry)) / ry;
            return dx * dx + dy * dy <= 1.0;
        }

        protected internal override void DrawShape(Graphics g)
        {
            Rectangle r = Bounds;
            if (r.Width <= 1 || r.Height <= 1)
                return;
            r.Width -= 1;
            r.Height -= 1;

            if (_fillGradientStyle != FillGradientStyle.None)
            {
                using (Brush b = MakeGradientBrush(r))
                    g.FillEllipse(b, r);
            }
            else if (_fillStyle == FillStyle.Solid)
            {
                using (var b = new SolidBrush(_fillColor))
                    g.FillEllipse(b, r);
            }

            if (_borderWidth > 0 && _borderColor.A != 0)
                using (var pen = new Pen(_borderColor, _borderWidth))
                    g.DrawEllipse(pen, r);
        }

        private Brush MakeGradientBrush(Rectangle r)
        {
            switch (_fillGradientStyle)
            {
                case FillGradientStyle.Horizontal:
                    return new LinearGradientBrush(r, _fillColor, _fillGradientColor, LinearGradientMode.Horizontal);
                case FillGradientStyle.Vertical:
                    return new LinearGradientBrush(r, _fillColor, _fillGradientColor, LinearGradientMode.Vertical);
                default:
                    using (var path = new GraphicsPath())
                    {
                        path.AddEllipse(r);
                        var pgb = new PathGradientBrush(path);
                        pgb.CenterColor = _fillGradientColor;
                        pgb.SurroundColors = new[] { _fillColor };
                        return pgb;
                    }
            }
        }
    }
}
