/*
 * Lets the user drag a control around inside its parent. WireControl hooks a control's Click to
 * SelectControl, which moves the mouse handlers and the SizeAll cursor from any previously
 * selected control to the clicked one. A press then records the grab point, each move shifts the
 * control by the pointer's travel within the parent's client area, and release ends the drag and
 * restores the cursor. Only one control is armed at a time, and SelectedControl keeps reporting
 * the last one selected.
 */
using System;
using System.Windows.Forms;

namespace TemplateUtility
{
    /// <summary>
    /// This class will drag a Control object to a new position.
    /// </summary>
    public class MoverOnly
    {
        private Control m_control;
        private Control m_SelectedControl;
        private Boolean dragging;
        private int startx;
        private int starty;
        /// <summary>
        /// The selected control's cursor from before SizeAll was applied; it is restored on
        /// deselect, on mouse up and by Remove.
        /// </summary>
        private Cursor oldCursor;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MoverOnly()
        {
        }

        public void SelectControl(object sender, EventArgs e)
        {
            if (m_control != null)
            {
                // Detaching from the previous control keeps only one control responding to drags;
                // removal works because new delegates for the same method and target compare
                // equal.
                m_control.Cursor = oldCursor;
                m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                m_control = null;
            }

            m_control = (Control)sender;
            m_control.MouseDown += new MouseEventHandler(ctl_MouseDown);
            m_control.MouseMove += new MouseEventHandler(ctl_MouseMove);
            m_control.MouseUp += new MouseEventHandler(ctl_MouseUp);
            oldCursor = m_control.Cursor;
            m_control.Cursor = Cursors.SizeAll;
            m_SelectedControl = m_control;
        }

        private void DeselectControl(object sender, EventArgs e)
        {
            if (m_control != null)
            {
                m_control.Cursor = oldCursor;
                m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                m_control = null;
            }
        }
        
        // When the mouse button is pressed, set dragging to true
        // and record the click position.
        private void ctl_MouseDown(object sender, MouseEventArgs e)
        {
            dragging = true;
            // The coordinates are relative to the control, so this is the grab offset inside it.
            startx = e.X;
            starty = e.Y;
        }

        // When a mouse move event occurs, if we are dragging,
        // move the control.
        private void ctl_MouseMove(object sender, MouseEventArgs e)
        {
            // If we are not dragging, do nothing.
            if (dragging)
            {
                m_control.Cursor = Cursors.SizeAll;

                // Calculate the new position.
                int newx = m_control.Left + e.X - startx;
                // e is also control-relative and the control moves with the pointer, so e.X -
                // startx is the travel since the last move. For example, Left 100, startx 10 and
                // e.X 25 give 115.
                int newy = m_control.Top + e.Y - starty;
                // Make sure the control does not move off the form.
                int extenx = m_control.Width;
                int exteny = m_control.Height;
                // Clamps to 0 on the left and top, and to the parent size minus the control size
                // on the far side. For example, a 50-wide control at 270 in a 300-wide parent goes
                // to 250. The control must have a parent here.
                newx = newx < 0 ? 0 : newx + extenx > m_control.Parent.ClientRectangle.Width ?
                    m_control.Parent.ClientRectangle.Width - extenx : newx;
                newy = newy < 0 ? 0 : newy + exteny > m_control.Parent.ClientRectangle.Height ?
                    m_control.Parent.ClientRectangle.Height - exteny : newy;
                // Update the control's position.
                m_control.Left = newx;
                m_control.Top = newy;
            }
        }
        
        // When the mouse is released, end the dragging.
        private void ctl_MouseUp(object sender, MouseEventArgs e)
        {
            dragging = false;
            // Only the drag ends: the handlers stay attached, so the next press starts dragging
            // again.
            m_control.Cursor = oldCursor;
        }

        /// <summary>
        /// Subscribe a control to dragging.
        /// </summary>
        /// <param name="ctl"></param>
        public void WireControl(Control ctl)
        {
            ctl.Click += new EventHandler(this.SelectControl);
        }

        /// <summary>
        /// Unsubscribe a control to dragging.
        /// </summary>
        /// <param name="ctl"></param>
        public void UnWireControl(Control ctl)
        {
            ctl.Click -= new EventHandler(this.SelectControl);
        }

        /// <summary>
        /// Selected Control.
        /// </summary>
        public Control SelectedControl
        {
            get { return m_SelectedControl; }
        }

        public void Remove()
        {
            // Restores the cursor of the currently armed control, if any, without detaching its
            // handlers.
            if (m_control != null)
                m_control.Cursor = oldCursor;
        }
    }
}
