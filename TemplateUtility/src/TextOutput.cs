/*
 * Window that shows a block of text, such as a template's XML, in a read-only multi-line box.
 * SetName becomes its title and SetText the text shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class TextOutput : Form
    {
        private TextBox txtOutput;

        public TextOutput()
        {
            this.txtOutput = new TextBox();
            this.txtOutput.Dock = DockStyle.Fill;
            this.txtOutput.Multiline = true;
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = ScrollBars.Both;
            this.txtOutput.WordWrap = false;
            this.txtOutput.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.ClientSize = new Size(600, 500);
            this.Controls.Add(this.txtOutput);
        }

        public string SetName
        {
            set { this.Text = value; }
        }

        public string SetText
        {
            set { txtOutput.Text = value; }
        }
    }
}
