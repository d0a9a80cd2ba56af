/*
 * Modal dialog that puts a BorderControl above OK and Cancel buttons and exposes the control's
 * overall, per-side and unit settings as string properties. A caller can preload values, show the
 * dialog, and read the values back afterwards. Each button carries a DialogResult, so clicking
 * either one closes a ShowDialog call with OK or Cancel without any click handler.
 */
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class ChooseBorder : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private BorderControl border;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.border = new TemplateUtility.BorderControl();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(137, 191);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(39, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 191);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // border
            // 
            this.border.BorderSize = "0";
            this.border.BorderStyle = BorderStyle.FixedSingle;
            this.border.BottomSize = "0";
            this.border.LeftSize = "0";
            this.border.Location = new System.Drawing.Point(8, 9);
            this.border.Name = "border";
            this.border.RightSize = "0";
            this.border.Size = new System.Drawing.Size(404, 167);
            this.border.TabIndex = 4;
            this.border.TopSize = "0";
            this.border.Units = "decimal";
            // 
            // ChooseBorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 226);
            this.ControlBox = false;
            this.Controls.Add(this.border);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseBorder";
            this.Text = "Choose Border";
            this.ResumeLayout(false);
        }

        public ChooseBorder()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the literal captions
            // set there.
            LocalizeUI();
        }

        public string BorderSize
        {
            // Each property passes straight through to the embedded BorderControl and the form
            // keeps no copy, so values read after closing are whatever that control holds.
            set { border.BorderSize = value;}
            get { return border.BorderSize; }
        }

        public string TopSize
        {
            set { border.TopSize = value;}
            get { return border.TopSize; }
        }

        public string BottomSize
        {
            set { border.BottomSize = value; }
            get { return border.BottomSize; }
        }

        public string LeftSize
        {
            set { border.LeftSize = value; }
            get { return border.LeftSize; }
        }

        public string RightSize
        {
            set { border.RightSize = value; }
            get { return border.RightSize; }
        }

        public string Units
        {
            set { border.Units = value; }
            get { return border.Units; }
        }
        
        private void LocalizeUI()
        {
            Text = Globalization.ResourceManager.GetString("ChooseBorder");
            btnOK.Text = Globalization.ResourceManager.GetString("btnOK");
            btnCancel.Text = Globalization.ResourceManager.GetString("btnCancel");
        }
    }
}
