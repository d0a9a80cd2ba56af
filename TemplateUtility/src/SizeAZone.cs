/*
 * Dialog that asks which side of a zone to move and what its new size is. The caller passes the
 * current width and height to SetSize, shows the form, and after OK reads the Chose* flags and
 * Dimension. Choosing a side copies the stored width or height into the dimension box, which
 * starts disabled, and enables it, so editing starts from the current size.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace TemplateUtility
{
    public partial class SizeAZone : Form
    {
        /// <summary>
        /// Set only by SetSize. Typing in the box does not change it, so choosing a side again puts
        /// the stored value back.
        /// </summary>
        private string m_Width = string.Empty;
        private string m_Height = string.Empty;

        public SizeAZone()
        {
            InitializeComponent();
            LocalizeUI();
        }

        /// <summary>
        /// Reads the text box directly, so the result is the user's unparsed text.
        /// </summary>
        public string Dimension
        {
            get
            {
                return txtDimension.Text;
            }
        }

        public bool ChoseTop
        {
            get
            {
                return rbTop.Checked;
            }
        }

        public bool ChoseRight
        {
            get
            {
                return rbRight.Checked;
            }
        }

        public bool ChoseBottom
        {
            get
            {
                return rbBottom.Checked;
            }
        }

        public bool ChoseLeft
        {
            get
            {
                return rbLeft.Checked;
            }
        }

        /// <summary>
        /// Call this before the user picks a side, because the radio handlers copy m_Width or
        /// m_Height, which start empty. For example, SetSize("2.5", "1") shows "2.5 W" and "1 H" on
        /// separate lines, and later prefills 1 when Top or Bottom is chosen.
        /// </summary>
        public void SetSize(string width, string height)
        {
            lblSize.Text = string.Format("\r\n  {0} W \r\n  {1} H", width, height);
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Top and Bottom load the height, and Left and Right load the width, matching their
        /// designer captions.
        /// </summary>
        private void rbTop_CheckedChanged(object sender, EventArgs e)
        {
            txtDimension.Text = m_Height;
            txtDimension.Enabled = true;
        }

        private void rbRight_CheckedChanged(object sender, EventArgs e)
        {
            txtDimension.Text = m_Width;
            txtDimension.Enabled = true;
        }

        private void rbBottom_CheckedChanged(object sender, EventArgs e)
        {
            txtDimension.Text = m_Height;
            txtDimension.Enabled = true;
        }

        private void rbLeft_CheckedChanged(object sender, EventArgs e)
        {
            txtDimension.Text = m_Width;
            txtDimension.Enabled = true;
        }

        /// <summary>
        /// Must follow InitializeComponent, which creates the controls written here; it replaces
        /// the designer's English captions with resource strings.
        /// </summary>
        private void LocalizeUI()
        {
            Text = Globalization.ResourceManager.GetString("SizeAZone");
            lblChooseSide.Text = Globalization.ResourceManager.GetString("lblChooseSide");
            gbPickOne.Text = Globalization.ResourceManager.GetString("gbPickOne");
            rbTop.Text = Globalization.ResourceManager.GetString("rbTop");
            rbRight.Text = Globalization.ResourceManager.GetString("rbRight");
            rbBottom.Text = Globalization.ResourceManager.GetString("rbBottom");
            rbLeft.Text = Globalization.ResourceManager.GetString("rbLeft");
            lblNewDimension.Text = Globalization.ResourceManager.GetString("lblNewDimension");
            lblNewDimensionUnit.Text = Globalization.ResourceManager.GetString("lblNewDimensionUnit");
            btnOK.Text = Globalization.ResourceManager.GetString("btnOK");
            btnCancel.Text = Globalization.ResourceManager.GetString("btnCancel");
        }
    }
}
