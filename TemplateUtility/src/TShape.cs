/*
 * Draws one straight line sized to the control, either horizontally along the top edge or
 * vertically along the left edge. Each property setter stores its value and calls Refresh, so a
 * change repaints at once and OnPaint reads the current values.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TemplateUtility
{
    public partial class TShape : UserControl
    {
        public TShape()
        {
            InitializeComponent();

            // SupportsTransparentBackColor has to be on before BackColor is set to
            // Color.Transparent below, because Windows Forms rejects a transparent back colour
            // otherwise. ResizeRedraw repaints the whole control on resize, so the line's length
            // follows the new width or height.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            m_LineWidth = 4;
            m_LineColor = Color.Black;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// The members start at 1, so a new TShape whose m_Shape is still 0 matches neither branch
        /// in OnPaint and draws nothing until Shape is set.
        /// </summary>
        public enum ShapeType
        {
            LineHorizontal = 1,
            LineVertical = 2,
        }

        private Color m_FillColor;
        public Color FillColor
        {
            get { return m_FillColor; }
            set { m_FillColor = value; Refresh(); }
        }

        private Color m_LineColor;
        public Color LineColor
        {
            get { return m_LineColor; }
            set { m_LineColor = value; Refresh(); }
        }

        private int m_LineWidth;
        public int LineWidth
        {
            get { return m_LineWidth; }
            set { m_LineWidth = value; Refresh(); }
        }

        private ShapeType m_Shape;
        public ShapeType Shape
        {
            get { return m_Shape; }
            set { m_Shape = value; Refresh(); }
        }

        private bool m_Transparent;
        public bool Transparent
        {
            get { return m_Transparent; }
            set { m_Transparent = value; BackColor = value ? Color.Transparent : Color.White; Refresh(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.CompositingQuality = CompositingQuality.HighQuality;

            Brush lineBrush = new SolidBrush(LineColor);
            Brush fillBrush = new SolidBrush(FillColor);

            Pen pen01 = new Pen(lineBrush);
            pen01.Width = LineWidth;

            Rectangle rect = this.ClientRectangle;

            // The pen is centred on the line, so at the default width of 4 a line at y = 0 puts
            // only 2 pixels inside the client area.
            if (m_Shape == ShapeType.LineHorizontal)
            {
                Point p01 = new Point(0, 0);
                Point p02 = new Point(this.ClientRectangle.Width, 0);
                g.DrawLine(pen01, p01, p02);
            }
            else if (m_Shape == ShapeType.LineVertical)
            {
                Point p01 = new Point(0, 0);
                Point p02 = new Point(0, this.ClientRectangle.Height);
                g.DrawLine(pen01, p01, p02);
            }
            pen01.Dispose();
            fillBrush.Dispose();
            lineBrush.Dispose();
        }
    }
}
