/*
 * A plain UserControl with a single border, double buffering and a white background, used for
 * GroupBox's handles and mover.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TemplateUtility
{
    public class Resizer : UserControl
    {
        public Resizer() : base()
        {
            //Set up default properties
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
        }

    }
}
