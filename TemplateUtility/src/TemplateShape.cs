/*
 * The bar UserTemplate lays over a split line so the line can be dragged: a TShape that carries
 * the ITemplateControl values, so UserTemplate numbers it and wires it to its picker, and the
 * low and high limits of the zone the line splits, which it stores without any checks.
 */
namespace TemplateUtility
{
    public class TemplateShape : TShape, ITemplateControl
    {
        private int m_IndexOnTemplate;
        private bool m_NeedSendToBack;
        private int m_LowLimit;
        private int m_HighLimit;

        public int IndexOnTemplate
        {
            get { return m_IndexOnTemplate; }
            set { m_IndexOnTemplate = value; }
        }

        public bool NeedSendToBack
        {
            get { return m_NeedSendToBack; }
            set { m_NeedSendToBack = value; }
        }

        public int LowLimit
        {
            get { return m_LowLimit; }
            set { m_LowLimit = value; }
        }

        public int HighLimit
        {
            get { return m_HighLimit; }
            set { m_HighLimit = value; }
        }
    }
}
