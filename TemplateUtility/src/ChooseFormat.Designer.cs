using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    partial class ChooseFormat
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
            this.components = new System.ComponentModel.Container();
            this.lblFind = new Label();
            this.txtFind = new TextBox();
            this.lboxFormatList = new ListBox();
            this.formatInfoBindingSource = new BindingSource(this.components);
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblMarginSize = new Label();
            this.txtMargin = new NumericTextBox();
            this.txtMarginUnits = new Label();
            this.border = new BorderControl();
            ((System.ComponentModel.ISupportInitialize)(this.formatInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            //
            // lblFind
            //
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(21, 13);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new Size(179, 13);
            this.lblFind.TabIndex = 0;
            this.lblFind.Text = "Quick Find.  Filter by all these words.";
            //
            // txtFind
            //
            this.txtFind.Location = new Point(21, 30);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(221, 20);
            this.txtFind.TabIndex = 1;
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            //
            // lboxFormatList
            //
            this.lboxFormatList.DataSource = this.formatInfoBindingSource;
            this.lboxFormatList.DisplayMember = "Name";
            this.lboxFormatList.FormattingEnabled = true;
            this.lboxFormatList.Location = new Point(21, 57);
            this.lboxFormatList.Name = "lboxFormatList";
            this.lboxFormatList.ScrollAlwaysVisible = true;
            this.lboxFormatList.Size = new Size(224, 212);
            this.lboxFormatList.TabIndex = 2;
            //
            // formatInfoBindingSource
            //
            this.formatInfoBindingSource.DataSource = typeof(PEMUtil.FormatInfo);
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(135, 482);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(41, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(199, 482);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // lblMarginSize
            //
            this.lblMarginSize.AutoSize = true;
            this.lblMarginSize.Location = new Point(21, 283);
            this.lblMarginSize.Name = "lblMarginSize";
            this.lblMarginSize.Size = new Size(101, 13);
            this.lblMarginSize.TabIndex = 5;
            this.lblMarginSize.Text = "Outside Margin Size";
            //
            // txtMargin
            //
            this.txtMargin.Location = new Point(128, 280);
            this.txtMargin.Name = "txtMargin";
            this.txtMargin.Size = new Size(62, 20);
            this.txtMargin.TabIndex = 7;
            this.txtMargin.TextChanged += new System.EventHandler(this.txtMargin_TextChanged);
            //
            // txtMarginUnits
            //
            this.txtMarginUnits.AutoSize = true;
            this.txtMarginUnits.Location = new Point(196, 283);
            this.txtMarginUnits.Name = "txtMarginUnits";
            this.txtMarginUnits.Size = new Size(28, 13);
            this.txtMarginUnits.TabIndex = 10;
            this.txtMarginUnits.Text = "Inch";
            //
            // border
            //
            this.border.BorderSize = "0";
            this.border.BorderStyle = BorderStyle.FixedSingle;
            this.border.BottomSize = "0";
            this.border.LeftSize = "0";
            this.border.Location = new Point(12, 310);
            this.border.Name = "border";
            this.border.RightSize = "0";
            this.border.Size = new Size(402, 166);
            this.border.TabIndex = 11;
            this.border.TopSize = "0";
            this.border.Units = "decimal";
            //
            // ChooseFormat
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(426, 517);
            this.ControlBox = false;
            this.Controls.Add(this.border);
            this.Controls.Add(this.txtMarginUnits);
            this.Controls.Add(this.txtMargin);
            this.Controls.Add(this.lblMarginSize);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lboxFormatList);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.lblFind);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseFormat";
            this.Text = "Select EASY-MARK Format";
            ((System.ComponentModel.ISupportInitialize)(this.formatInfoBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblFind;
        private TextBox txtFind;
        private ListBox lboxFormatList;
        private Button btnOK;
        private Button btnCancel;
        private BindingSource formatInfoBindingSource;
        private Label lblMarginSize;
        private NumericTextBox txtMargin;
        private Label txtMarginUnits;
        private BorderControl border;
    }
}
