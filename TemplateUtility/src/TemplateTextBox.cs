/*
 * Template text element: a TTextBoxGraphical that also carries the ITemplateControl values Order,
 * IndexOnTemplate and NeedSendToBack, which it stores without any checks.
 */
using System.Windows.Forms;

namespace TemplateUtility
{
    public partial class TemplateTextBox : TTextBoxGraphical, ITemplateControl
    {
        private int m_Order;
        private int m_IndexOnTemplate;
        private bool m_NeedSendToBack;

        public TemplateTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps Text onto TextValue, so code that sets Text changes the string OnPaint draws and
        /// triggers a repaint.
        /// </summary>
        public override string Text
        {
            get
            {
                return TextValue;
            }

            set
            {
                TextValue = value;
            }
        }

        public int Order
        {
            get
            {
                return m_Order;
            }

            set
            {
                m_Order = value;
            }
        }

        public int IndexOnTemplate
        {
            get
            {
                return m_IndexOnTemplate ;
            }

            set
            {
                m_IndexOnTemplate = value;
            }
        }

        public bool NeedSendToBack
        {
            get
            {
                return m_NeedSendToBack;
            }

            set
            {
                m_NeedSendToBack = value;
            }
        }
    }
}
