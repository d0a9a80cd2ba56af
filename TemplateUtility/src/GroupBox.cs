/*
 * Turns a clicked split-line control into the current selection and lets the user drag it along
 * one axis. WireControl hooks a control's Click to SelectControl. SelectControl unhooks the
 * previous selection, hooks mouse and key handlers onto the new control, and places eight 1-pixel
 * handles and a mover as siblings in the same parent. MouseDown starts a drag, and MouseMove
 * shifts the wrapped control sideways for vertical lines or up and down otherwise. MouseUp raises
 * Released and then removes the control from its parent. m_control holds the control that has the
 * handlers, m_ArrControl wraps the control being moved, and m_SelectedControl stays set until
 * Remove.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class GroupBox
    {
        /// <summary>
        /// Side length in pixels of each handle, and also the offset MoveHandles uses to start the
        /// box one pixel outside the control.
        /// </summary>
        private const int BOX_SIZE = 1;
        private const int MIN_SIZE = 20;
        Color BOX_COLOR = Color.White;
        Control m_control;
        private int startx;
        private int starty;
        private bool dragging;
        private bool dragging_lbl;
        /// <summary>
        /// Eight handles in clockwise order from top-left; handle i gets cursor arrArrow[i], so
        /// both arrays must keep the same order.
        /// </summary>
        private Resizer[] lbl = new Resizer[8];
        private Cursor oldCursor;
        private Control m_SelectedControl;
        /// <summary>
        /// Wraps the control being moved. Because it is a struct held in a field, calls such as
        /// MoveLeftBy act on this field directly, and assigning new ControlWrapper() also resets
        /// GroupID to zero.
        /// </summary>
        ControlWrapper m_ArrControl;
        Resizer rMover;

        /// <summary>
        /// Diagonal cursors for the corners, NS for the top and bottom midpoints, and WE for the
        /// left and right midpoints.
        /// </summary>
        Cursor[] arrArrow = new Cursor[]{Cursors.SizeNWSE, Cursors.SizeNS,Cursors.SizeNESW,Cursors.SizeWE,Cursors.SizeNWSE, Cursors.SizeNS,Cursors.SizeNESW,Cursors.SizeWE};

        /// <summary>
        /// Initializes the GroupBox class
        /// </summary>
        public GroupBox()
        {
            // The mover starts disabled and is shown only together with the handles. It has no
            // image: a system cursor's picture cannot be read on every host (under Mono,
            // Icon.FromHandle of a cursor handle crashes the process).
            rMover = new Resizer();
            rMover.Cursor = Cursors.SizeAll;
            rMover.BackColor = Color.Violet;
            rMover.BringToFront();
            rMover.Enabled = false;
            rMover.BackgroundImageLayout = ImageLayout.Center;

            // The handles are created once here and reused for every selection; SelectControl adds
            // them to whichever parent the selected control has.
            for (int i = 0; i < 8; i++)
            {
                lbl[i] = new Resizer();
                lbl[i].TabIndex = i;
                lbl[i].Cursor = arrArrow[i];
                lbl[i].Text = "";
                lbl[i].BringToFront();
            }
        }

        /// <summary>
        /// Raised at mouse up, with the moved control's top-left position passed as both arguments.
        /// </summary>
        public delegate void ControlReleased(Point begin, Point end);
        public event ControlReleased Released;

        /// <summary>
        /// Upon selecting a control, the appropriate control is set to
        /// the m_control variable.  The control is then wired using the
        /// proper events based upon the mouse down, move, up, and key up events.
        /// The mover and the sizing handles are then added to the controls
        /// collection of the control's parent, moved to TOP, and then moved and 
        /// made visible at their appropriate locations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectControl(object sender, EventArgs e)
        {
            // A Click that arrives during a drag leaves the selection unchanged.
            if (dragging) { return; }


            if (m_control != null)
            {
                m_control.Cursor = Cursors.Default;
                // With Shift held, the existing wrapper is kept and only its control is replaced,
                // so its GroupID carries over; without Shift a fresh wrapper is made.
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    m_ArrControl.Control = (Control)sender;

                    // The previous control is unhooked before the new one is hooked below, so
                    // reselecting the same control does not attach its handlers twice.
                    m_control.MouseDown -= ctl_MouseDown;
                    m_control.MouseMove -= ctl_MouseMove;
                    m_control.MouseUp -= ctl_MouseUp;
                    m_control.KeyUp -= ctl_KeyUp;
                    m_control = null;
                }
                else
                {
                    m_control.MouseDown -= ctl_MouseDown;
                    m_control.MouseMove -= ctl_MouseMove;
                    m_control.MouseUp -= ctl_MouseUp;
                    m_control.KeyUp -= ctl_KeyUp;
                    m_control = null;
                    m_ArrControl = new ControlWrapper();
                    m_ArrControl.Control = (Control)sender;
                }
            }
            else
            {
                m_control = (Control)sender;
                m_ArrControl = new ControlWrapper();
                m_ArrControl.Control = (Control)sender;
            }

            m_control = (Control)sender;
            m_control.MouseDown += new MouseEventHandler(ctl_MouseDown);
            m_control.MouseMove += new MouseEventHandler(ctl_MouseMove);
            m_control.MouseUp += new MouseEventHandler(ctl_MouseUp);
            m_control.KeyUp += new KeyEventHandler(ctl_KeyUp);

            // The handles are siblings of the control in its parent, so the control's Left and Top
            // share their coordinates; sender must already have a parent.
            m_control.Parent.Controls.Add(rMover);
            rMover.BringToFront();

            for (int i = 0; i < 8; i++)
            {
                m_control.Parent.Controls.Add(lbl[i]);
                lbl[i].BringToFront();
            }

            MoveHandles();
            ShowHandles();

            // The cursor is saved before it is replaced so that Remove can restore it.
            oldCursor = m_control.Cursor;
            // Only vertical lines get VSplit; every other shape type gets HSplit, which matches
            // the axis ctl_MouseMove drags along.
            if(((TShape)m_control).Shape == TShape.ShapeType.LineVertical)
            {
                m_control.Cursor = Cursors.VSplit;
            }
            else
            {
                m_control.Cursor = Cursors.HSplit;
            }
            m_SelectedControl = m_control;
        }

        private void ctl_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the grab point in the control's own coordinates; the handles stay hidden
            // while the drag lasts.
            dragging = true;
            startx = e.X;
            starty = e.Y;
            HideHandles();
        }

        private void ctl_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                // The cast requires every wired control to be a TShape.
                if (((TShape)sender).Shape == TShape.ShapeType.LineVertical)
                {
                    // e.X is measured from the control's left edge, and the control moves with
                    // each step, so the difference is the offset from the grab point. Grabbed at x
                    // 3 and now at x 8, the control moves 5 pixels right and the pointer is again
                    // at x 3 inside it.
                    int xdiff = e.X - startx;
                    if (xdiff != 0)
                    {
                        m_ArrControl.MoveLeftBy(xdiff);
                    }
                }
                else
                {
                    int ydiff = e.Y - starty;
                    if (ydiff != 0)
                    {
                        m_ArrControl.MoveTopBy(ydiff);
                    }
                }
            }
        }

        private void ctl_MouseUp(object sender, MouseEventArgs e)
        {
            // The handles are repositioned and then left hidden.
            dragging = false;
            dragging_lbl = false;
            MoveHandles();
            ShowHandles();
            HideHandles();
            Point begin = new Point(m_ArrControl.Control.Bounds.X, m_ArrControl.Control.Bounds.Y);
            Point end = new Point(m_ArrControl.Control.Bounds.X, m_ArrControl.Control.Bounds.Y);

            // Released is raised before the control is removed from its parent and the wrapper is
            // reset, so handlers still see the control's final bounds and parent.
            if (Released != null)
                Released(begin,end);
            m_ArrControl.Control.Parent.Controls.Remove(m_ArrControl.Control);
            m_control = null;
            m_ArrControl = new ControlWrapper();
        }

        private void ctl_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the wrapped control from its parent and clears the selection fields
            // that the mouse handlers use.
            if (e.KeyCode == Keys.Delete)
            {
                HideHandles();
                m_ArrControl.Control.Parent.Controls.Remove(m_ArrControl.Control);
                m_control = null;
                m_ArrControl = new ControlWrapper();
            }
        }
       
        public void WireControl(Control ctl)
        {
            // A selection can start only from a Click on a wired control.
            ctl.Click += new System.EventHandler(SelectControl);
        }


       /// <summary>
       /// m_control is cleared by mouse up and by Delete, but this property keeps the last selected
       /// control until Remove.
       /// </summary>
       public Control SelectedControl
        {
            get { return m_SelectedControl; }
        }
       

        /// <summary>
        /// Simply restore everything to its default state.
        /// </summary>
        public void Remove()
        {
            dragging = false;
            dragging_lbl = false;
            HideHandles();

           // The cursor is restored only while a control is still hooked; after a mouse up or a
           // Delete, m_control is null and the cursor is left as it is.
           if (m_SelectedControl != null &&m_control!=null)
           {
               m_control.Cursor = oldCursor;
           }
           m_SelectedControl = null;
        }

        private void ShowHandles()
        {
            // Does nothing when no control is hooked.
            if(m_control !=null)
            {
                for (int i = 0; i < 8; i++)
                {
                    lbl[i].Visible = true;
                }
                rMover.Visible = true;
            }
           
        }

        private void HideHandles()
        {
            for (int i = 0; i < 8; i++)
            {
                lbl[i].Visible = false;
            }
            rMover.Visible = false;
        }

        /// <summary>
        /// Move all 8 handles to the location of the control.
        /// </summary>
        private void MoveHandles()
        {
            int left = m_ArrControl.Control.Left;
            int top = m_ArrControl.Control.Top;
            int right = 0;
            int bottom = 0;

            // make the boundry box just big enough to fit all the
            // selected objects
            if (left > m_ArrControl.Control.Left) left = m_ArrControl.Control.Left;
            if (top > m_ArrControl.Control.Top) top = m_ArrControl.Control.Top;
            if (right < m_ArrControl.Control.Right) right = m_ArrControl.Control.Right;
            if (bottom < m_ArrControl.Control.Bottom) bottom = m_ArrControl.Control.Bottom;

            // By this point right and bottom hold the control's Right and Bottom, so subtracting
            // left and top turns them into width and height.
            right -= left;
            bottom -= top;


            // For a control at (100, 50) sized 4 by 200, this gives x = 99, y = 49, w = 5 and h =
            // 201. Handle 1 then sits at (101, 49) and handle 4 at (104, 250).
            Int32 x = left - (BOX_SIZE);
            Int32 y = top - (BOX_SIZE);
            Int32 w = right + (BOX_SIZE);
            Int32 h = bottom + (BOX_SIZE);
            Int32 space = 0;

            // Corners and side midpoints, clockwise from top-left, in the same order as arrArrow.
            Int32[] xx ={x + space,              x + w / 2,           x + w - space,       x + w - space,
                        x + w - space,       x + w / 2,           x + space,           x + space};

            Int32[] yy = {y + space,              y + space,              y + space,              y + h / 2,
                        y + h - space,       y + h - space,          y + h - space,           y + h / 2};
            for (int i = 0; i <8; i++)
            {
                lbl[i].SetBounds(xx[i], yy[i], BOX_SIZE, BOX_SIZE);
            }

            // The mover is placed from m_control, so this line needs m_control to be set; the
            // mover sits 10 pixels left of and 10 pixels below the control's top-left corner.
            rMover.SetBounds(m_control.Left - 10, m_control.Top +10, 22, 23);
        }

        /// <summary>
        /// This structure wraps the selected control so that it
        /// can be moved and resized in its parent form.
        /// </summary>
        public struct ControlWrapper
        {
            /// <summary>
            /// Each method reads this control's current bounds and calls SetBounds once with a
            /// single value changed.
            /// </summary>
            public Control Control;
            public int GroupID;

            /// <summary>
            /// Move Left property of the control in the parent form.
            /// </summary>
            /// <param name="value">Amount the left side should move.</param>
            public void MoveLeftBy(int value)
            {
                var left = Control.Left;
                var width = Control.Width;
                var top = Control.Top;
                var height = Control.Height;

                // Width, top and height stay as they were; a negative value moves the control
                // left.
                Control.SetBounds(left + value, top, width, height);
            }

            /// <summary>
            /// Expand or shrink the width of the control in the parent form.
            /// </summary>
            /// <param name="value">Amount to expand or shrink by.</param>
            public void SizeWidthBy(int value)
            {
                var left = Control.Left;
                var width = Control.Width;
                var top = Control.Top;
                var height = Control.Height;

                Control.SetBounds(left, top, width + value, height);
            }

            /// <summary>
            /// Move the control's top property in the parent form.
            /// </summary>
            /// <param name="value">Amount to move the control by.</param>
            public void MoveTopBy(int value)
            {
                var left = Control.Left;
                var width = Control.Width;
                var top = Control.Top;
                var height = Control.Height;
                Control.SetBounds(left, top + value, width, height);
            }

            /// <summary>
            /// Expand or shrink the control's height.
            /// </summary>
            /// <param name="value">Amount to expand or shrink by.</param>
            public void SizeHeightBy(int value)
            {
                var left = Control.Left;
                var width = Control.Width;
                var top = Control.Top;
                var height = Control.Height;
                Control.SetBounds(left, top, width, height + value);
            }
        }

    }


}
