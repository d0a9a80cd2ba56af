/*
 * Exercises the drag bar TShape, the picker it is selected in and the MoverOnly mover directly,
 * without any template window. Raise calls a control's protected event method by reflection, so a
 * click or a paint happens without a real window message. Each test builds its own fresh controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TemplateUtility.Tests
{
    /// <summary>
    /// The drag bar and the two movers that the split lines rest on.
    /// </summary>
    public class ControlTests
    {
        private static void Raise(Control control, string handler, EventArgs e)
        {
            // Invokes the named non-public instance method with e as its only argument, as the
            // control itself would on a real event.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void ThePickerDropsAReleasedBarWhenNothingListensForTheRelease()
        {
            // The bar sits in a parent so the test can see it taken out: a mouse down and then up
            // at the same point, with no release handler attached, must remove it from the
            // parent's controls.
            Panel parent = new Panel();
            TShape bar = new TShape();
            bar.Shape = TShape.ShapeType.LineHorizontal;
            parent.Controls.Add(bar);
            GroupBox picker = new GroupBox();
            picker.SelectControl(bar, EventArgs.Empty);

            Ui.Mouse(bar, "OnMouseDown", 1, 1);
            Ui.Mouse(bar, "OnMouseUp", 1, 1);

            Assert.DoesNotContain(bar, parent.Controls.Cast<Control>());
        }

        [Fact]
        public void TheMoverForgetsAnUnwiredControlAndRemoveNeedsNoSelection()
        {
            MoverOnly mover = new MoverOnly();
            // Remove is called before anything is selected and must not throw.
            mover.Remove();
            Button button = new Button();
            mover.WireControl(button);
            mover.UnWireControl(button);

            // A click on the button after UnWireControl must not make it the selected control.
            Raise(button, "OnClick", EventArgs.Empty);

            Assert.Null(mover.SelectedControl);
        }

        [Fact]
        public void ABarIsDrawnInItsLineColourAndCanBeMadeOpaqueAgain()
        {
            TShape bar = new TShape();
            bar.Shape = TShape.ShapeType.LineHorizontal;
            bar.Size = new Size(20, 4);
            bar.LineColor = Color.Red;
            using (Bitmap image = new Bitmap(20, 4))
            using (Graphics g = Graphics.FromImage(image))
            {
                // Paints onto a 20 x 4 bitmap, where pixel (10, 0) lies on the bar's top row,
                // midway along, and must have the line colour.
                Raise(bar, "OnPaint", new PaintEventArgs(g, bar.ClientRectangle));
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(10, 0).ToArgb());
            }

            // Setting Transparent and then clearing it must leave a back colour other than
            // Color.Transparent.
            bar.Transparent = true;
            bar.Transparent = false;
            Assert.NotEqual(Color.Transparent, bar.BackColor);
        }
    }
}
