/*
 * Draws a ruler of tick marks and numeric labels whose pixel length follows a template measurement
 * and a zoom factor. SetRulerSize fixes the unit, orientation and length, and ZoomInOut rescales
 * the length by the ratio between successive zoom factors. Both resize the control and invalidate
 * it, so Ruler_Paint redraws. The paint handler picks page units and tick spacing from the unit,
 * measures the control in world units, rotates the drawing for a vertical ruler, then steps along
 * it drawing longer ticks at medium and thick intervals and a label at each text interval.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace TemplateUtility
{
    /// <summary>
    /// Ruler control that draws tick marks and labels in inches, millimeters or pixels.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public class Rule: System.Windows.Forms.UserControl
    {
        private int rulerLength;
        private GraphicsUnit units = GraphicsUnit.Inch;
        private bool horizontal;
        private Pen pen;
        private StringFormat format;
        private int zoomFactor = 1;

        /// <summary> 
        /// Designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Rule()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            units = GraphicsUnit.Inch;
            // A width of float.Epsilon makes GDI+ draw the thinnest possible line, one device
            // pixel wide, whatever the page scale.
            pen = new Pen(Color.Black, float.Epsilon);
            format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.Character;
        }

        public void SetRulerLength(decimal Length)
        {
            // Reuses the current unit and orientation: units.ToString() gives names such as
            // Millimeter or Pixel that SetRulerSize matches again, and Inch falls to its default
            // branch.
            SetRulerSize(units.ToString(), Length, horizontal);
        }

        public void SetRulerSize(string Units, decimal Length, bool Horizontal)
        {
            if (Units == "Millimeter")
            {
                units = GraphicsUnit.Millimeter;
            }
            else if (Units == "Pixel")
            {
                units = GraphicsUnit.Pixel;
            }
            else
            {
                units = GraphicsUnit.Inch;
            }

            // Length is scaled by 96 and padded by 10, so 8.5 becomes 8.5 * 96 + 10 = 826, while
            // the other dimension stays at the minimum size of 45.
            rulerLength = Convert.ToInt32((Length * 96) + 10);
            horizontal = Horizontal;

            if (horizontal)
            {
                Size = new Size(rulerLength, MinimumSize.Height);
            }
            else
            {
                Size = new Size(MinimumSize.Width, rulerLength);
            }
            Invalidate();
        }

        public void ZoomInOut(int factor)
        {
            // The ratio of the new factor to the previous one, taken before zoomFactor is
            // overwritten. Going from 1 to 2 gives 2, so a length of 826 becomes 1652 and the
            // control is sized 1662.
            decimal zoomFactorPercent = (decimal)factor / zoomFactor;
            
            zoomFactor = factor;
            rulerLength = Convert.ToInt16((decimal)rulerLength * zoomFactorPercent);

            if (horizontal)
            {
                Size = new Size(rulerLength + 10, MinimumSize.Height);
            }
            else
            {
                Size = new Size(MinimumSize.Width, rulerLength + 10);
            }
            Invalidate();
        }

        private void Ruler_Paint(object sender, PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            gr.PageUnit = GraphicsUnit.Inch;
            // World units start as sixteenths of an inch, and a label every 16 * zoomFactor steps
            // shows draw / scale. At zoom 2, for example, the label 1 sits at draw 32, two
            // physical inches along.
            gr.PageScale = 1 / 16.0f;

            int thin = zoomFactor;		
            int medium = 2 * zoomFactor;		
            int thick = 8 * zoomFactor;		
            int text = 16 * zoomFactor;
            int scale = 16 * zoomFactor;

            if (units == GraphicsUnit.Pixel)
            {
                gr.PageUnit = GraphicsUnit.Pixel;
                gr.PageScale = 1.0f;
                thin = 5 * zoomFactor;
                medium = 10;
                thick = 50;
                text = 100;
                scale = 1;
            }
            else if (units == GraphicsUnit.Millimeter)
            {
                // Millimeter mode draws in whole millimeters: medium ticks every 5, thick and
                // labelled ticks every 10, with labels showing draw / 10, so draw 30 is labelled
                // 3. Like inch mode, the spacing grows with the zoom factor.
                gr.PageUnit = GraphicsUnit.Millimeter;
                gr.PageScale = 1.0f;
                thin = zoomFactor;
                medium = 5 * zoomFactor;
                thick = 10 * zoomFactor;
                text = 10 * zoomFactor;
                scale = 10 * zoomFactor;
            }

            // Converting these device points to world space gives the world length of 5 device
            // pixels (pts[1]) and the control size in world units (pts[2]).
            PointF[] pts = { /* 1 */ new PointF(2, 2), new PointF(5, 5),
				/* 2 */ new Point(Size), 
				/* 3 */ Location };

            gr.TransformPoints(CoordinateSpace.World, CoordinateSpace.Device, pts);

            // Tick lengths are multiplied by unit, so outside inch mode they stay a fixed number
            // of device pixels long; in inch mode each length step is one sixteenth of an inch.
            float unit = (horizontal) ? pts[1].Y : pts[1].X;
            if (gr.PageUnit == GraphicsUnit.Inch)
            {
                unit = 1;
            }

            // Summing width and height in world units gives a loop bound at least as long as the
            // ruler, whichever way it runs.
            int largest = (int)(pts[2].X + pts[2].Y);

            if (horizontal == false)
            {
                // The 90-degree turn lays the tick axis along the control's height, and the
                // appended translation moves the rotated image back into view. In inch mode the
                // shift is Size.Width * scale / 100 in integer arithmetic, for example 45 * 16 /
                // 100 = 7 sixteenths.
                gr.RotateTransform(90, MatrixOrder.Prepend);
                if (gr.PageUnit == GraphicsUnit.Inch)
                {
                    gr.TranslateTransform((float)(Size.Width * scale / 100), 0, MatrixOrder.Append);
                }
                else
                {
                    gr.TranslateTransform(pts[2].X, 0, MatrixOrder.Append);
                }
            }

            for (int draw = 0; draw < largest; draw += thin)
            {
                float len = 1;
                // A tick at a multiple of thick has length 3, one at a multiple of medium has
                // length 2, and the rest have length 1; in every unit, thick is a multiple of
                // medium, so the nesting holds.
                if (draw % medium == 0)
                {
                    if (draw % thick == 0)
                    {
                        len = 3;
                    }
                    else
                    {
                        len = 2;
                    }
                }
                if (horizontal)
                {
                    gr.DrawLine(pen, draw, 7, draw, 7 - len * unit);
                }
                else 
                {
                    if (zoomFactor == 1)
                    {
                        gr.DrawLine(pen, draw, 0, draw, len * unit);
                    }
                    else
                    {
                        gr.DrawLine(pen, draw, 7, draw, 7 + len * unit);
                    }
                }

                if (draw % text == 0)
                {
                    string label = (draw / scale).ToString(CultureInfo.InvariantCulture);
                    SizeF size = gr.MeasureString(label, Font, largest, format);
                    if (horizontal)
                    {
                        gr.DrawString(label, Font, Brushes.Black,
                            (draw == 0) ? 0 : draw - size.Width / 2, 5 - len * unit, format);
                    }
                    else
                    {
                        if (zoomFactor == 1)
                        {
                            gr.DrawString(label, Font, Brushes.Black,
                                (draw == 0) ? 0 : draw - size.Width / 2, len * unit, format);
                        }
                        else
                        {
                             gr.DrawString(label, Font, Brushes.Black,
                                 (draw == 0) ? 0 : draw - size.Width / 2, 7 + len * unit, format);
                        }
                    }
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				pen.Dispose();
				format.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Rule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.MinimumSize = new System.Drawing.Size(45, 45);
            this.Name = "Rule";
            this.Size = new System.Drawing.Size(400, 45);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Ruler_Paint);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
