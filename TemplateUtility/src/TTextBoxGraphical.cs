/*
 * Draws a string directly with GDI+ instead of hosting an edit box, aligned left, right or centre
 * inside the control and painted in its ForeColor and Font. Setting Align, TextValue or
 * Transparent calls Refresh, so each change repaints immediately.
 */
using System.Windows.Forms ;
using System.Drawing;

namespace TemplateUtility
{
    public class TTextBoxGraphical : UserControl
    {
        private HorizontalAlignment m_Align;
        private string              m_Text;
        private bool                m_Transparent;

        public TTextBoxGraphical()
        {
            // SupportsTransparentBackColor lets the Transparent setter assign Color.Transparent.
            // ResizeRedraw repaints on resize, so the alignment follows the new width.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            StringFormat format = new StringFormat();
            Brush textFill = new SolidBrush(ForeColor);
            // m_Align starts as HorizontalAlignment.Left, so text is left-aligned until Align is
            // set. Any other value also falls back to Near.
            format.Alignment = StringAlignment.Near;

            if (Align == HorizontalAlignment.Left)
            {
               format.Alignment = StringAlignment.Near  ;
            }
            else if (Align == HorizontalAlignment.Right )
            {
                format.Alignment = StringAlignment.Far;
            } else if (Align == HorizontalAlignment.Center)
            {
                format.Alignment = StringAlignment.Center;
            }

            // Drawing into ClientRectangle clips the text to the control and wraps lines that are
            // too wide.
            e.Graphics.DrawString(TextValue, Font, textFill, ClientRectangle, format);
            format.Dispose();
            textFill.Dispose();
        }

        public HorizontalAlignment Align
        {
            get { return m_Align; }
            set { m_Align = value; Refresh(); }
        }

        public string TextValue
        {
            get { return m_Text; }
            set { m_Text = value; Refresh(); }
        }

        public bool Transparent
        {
            get { return m_Transparent; }
            set 
            { 
                m_Transparent = value;
                if (value)
                {
                    BackColor = Color.Transparent;
                }
                else
                {
                    BackColor = Color.White;
                }

                Refresh();
            }
        }
    }
}
