using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    partial class SizeAZone
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblNewDimension = new Label();
            this.txtDimension = new NumericTextBox();
            this.lblChooseSide = new Label();
            this.gbPickOne = new System.Windows.Forms.GroupBox();
            this.lblSize = new Label();
            this.rbLeft = new RadioButton();
            this.rbBottom = new RadioButton();
            this.rbRight = new RadioButton();
            this.rbTop = new RadioButton();
            this.lblNewDimensionUnit = new Label();
            this.lblDimensionError = new Label();
            this.gbPickOne.SuspendLayout();
            this.SuspendLayout();
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(66, 215);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(41, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(130, 215);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // lblNewDimension
            //
            this.lblNewDimension.AutoSize = true;
            this.lblNewDimension.Location = new Point(69, 169);
            this.lblNewDimension.Name = "lblNewDimension";
            this.lblNewDimension.Size = new Size(79, 13);
            this.lblNewDimension.TabIndex = 5;
            this.lblNewDimension.Text = "New dimension";
            //
            // txtDimension
            //
            this.txtDimension.Location = new Point(152, 166);
            this.txtDimension.Name = "txtDimension";
            this.txtDimension.Size = new Size(45, 20);
            this.txtDimension.TabIndex = 7;
            this.txtDimension.Enabled = false;
            //
            // lblChooseSide
            //
            this.lblChooseSide.AutoSize = true;
            this.lblChooseSide.Location = new Point(17, 9);
            this.lblChooseSide.Name = "lblChooseSide";
            this.lblChooseSide.Size = new Size(183, 13);
            this.lblChooseSide.TabIndex = 8;
            this.lblChooseSide.Text = "Choose the side of the zone to move.";
            //
            // gbPickOne
            //
            this.gbPickOne.Controls.Add(this.lblSize);
            this.gbPickOne.Controls.Add(this.rbLeft);
            this.gbPickOne.Controls.Add(this.rbBottom);
            this.gbPickOne.Controls.Add(this.rbRight);
            this.gbPickOne.Controls.Add(this.rbTop);
            this.gbPickOne.Location = new Point(12, 35);
            this.gbPickOne.Name = "gbPickOne";
            this.gbPickOne.Size = new Size(249, 122);
            this.gbPickOne.TabIndex = 9;
            this.gbPickOne.TabStop = false;
            this.gbPickOne.Text = "Pick One";
            //
            // lblSize
            //
            this.lblSize.BorderStyle = BorderStyle.FixedSingle;
            this.lblSize.Enabled = false;
            this.lblSize.Location = new Point(83, 40);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new Size(74, 47);
            this.lblSize.TabIndex = 4;
            this.lblSize.Text = "      ";
            //
            // rbLeft
            //
            this.rbLeft.AutoSize = true;
            this.rbLeft.Location = new Point(2, 54);
            this.rbLeft.Name = "rbLeft";
            this.rbLeft.RightToLeft = RightToLeft.Yes;
            this.rbLeft.Size = new Size(74, 17);
            this.rbLeft.TabIndex = 3;
            this.rbLeft.TabStop = true;
            this.rbLeft.Text = "Left, width";
            this.rbLeft.UseVisualStyleBackColor = true;
            this.rbLeft.CheckedChanged += new System.EventHandler(this.rbLeft_CheckedChanged);
            //
            // rbBottom
            //
            this.rbBottom.AutoSize = true;
            this.rbBottom.Location = new Point(34, 91);
            this.rbBottom.Name = "rbBottom";
            this.rbBottom.RightToLeft = RightToLeft.Yes;
            this.rbBottom.Size = new Size(93, 17);
            this.rbBottom.TabIndex = 2;
            this.rbBottom.TabStop = true;
            this.rbBottom.Text = "Bottom, height";
            this.rbBottom.UseVisualStyleBackColor = true;
            this.rbBottom.CheckedChanged += new System.EventHandler(this.rbBottom_CheckedChanged);
            //
            // rbRight
            //
            this.rbRight.AutoSize = true;
            this.rbRight.Location = new Point(164, 54);
            this.rbRight.Name = "rbRight";
            this.rbRight.Size = new Size(81, 17);
            this.rbRight.TabIndex = 1;
            this.rbRight.TabStop = true;
            this.rbRight.Text = "Right, width";
            this.rbRight.UseVisualStyleBackColor = true;
            this.rbRight.CheckedChanged += new System.EventHandler(this.rbRight_CheckedChanged);
            //
            // rbTop
            //
            this.rbTop.AutoSize = true;
            this.rbTop.Location = new Point(114, 19);
            this.rbTop.Name = "rbTop";
            this.rbTop.Size = new Size(79, 17);
            this.rbTop.TabIndex = 0;
            this.rbTop.TabStop = true;
            this.rbTop.Text = "Top, height";
            this.rbTop.UseVisualStyleBackColor = true;
            this.rbTop.CheckedChanged += new System.EventHandler(this.rbTop_CheckedChanged);
            //
            // lblNewDimensionUnit
            //
            this.lblNewDimensionUnit.AutoSize = true;
            this.lblNewDimensionUnit.Location = new Point(203, 169);
            this.lblNewDimensionUnit.Name = "lblNewDimensionUnit";
            this.lblNewDimensionUnit.Size = new Size(15, 13);
            this.lblNewDimensionUnit.TabIndex = 10;
            this.lblNewDimensionUnit.Text = "in";
            //
            // lblDimensionError
            //
            this.lblDimensionError.AutoSize = true;
            this.lblDimensionError.Location = new Point(10, 191);
            this.lblDimensionError.Name = "lblDimensionError";
            this.lblDimensionError.Size = new Size(0, 13);
            this.lblDimensionError.TabIndex = 11;
            //
            // SizeAZone
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(274, 250);
            this.ControlBox = false;
            this.Controls.Add(this.lblDimensionError);
            this.Controls.Add(this.lblNewDimensionUnit);
            this.Controls.Add(this.gbPickOne);
            this.Controls.Add(this.lblChooseSide);
            this.Controls.Add(this.txtDimension);
            this.Controls.Add(this.lblNewDimension);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SizeAZone";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Enter Zone Side and Size";
            this.gbPickOne.ResumeLayout(false);
            this.gbPickOne.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button btnOK;
        private Button btnCancel;
        private Label lblNewDimension;
        private NumericTextBox txtDimension;
        private Label lblChooseSide;
        private System.Windows.Forms.GroupBox gbPickOne;
        private RadioButton rbLeft;
        private RadioButton rbBottom;
        private RadioButton rbRight;
        private RadioButton rbTop;
        private Label lblSize;
        private Label lblNewDimensionUnit;
        private Label lblDimensionError;
    }
}
