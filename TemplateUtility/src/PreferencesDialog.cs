/*
 * Modal password dialog used to lock and unlock a template. Password and Confirm are masked text
 * boxes that the caller can fill before showing it and read afterwards; ShowConfirm hides the
 * Confirm row when only the password is asked for. OK and Cancel carry their DialogResult, so
 * either one closes a ShowDialog call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUtility
{
    public class PreferencesDialog : Form
    {
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblConfirm;
        private TextBox txtConfirm;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Fixed dialog with no title-bar close box; Enter and Escape reach OK and Cancel through
        /// AcceptButton and CancelButton, whose DialogResult ends ShowDialog.
        /// </summary>
        public PreferencesDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the resource strings replace the literal English
            // captions set there.
            LocalizeUI();
        }

        private void InitializeComponent()
        {
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.lblConfirm = new Label();
            this.txtConfirm = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblPassword
            //
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 15);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            //
            // txtPassword
            //
            this.txtPassword.Location = new Point(100, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(160, 20);
            this.txtPassword.TabIndex = 0;
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // lblConfirm
            //
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new Point(12, 45);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Text = "Confirm:";
            //
            // txtConfirm
            //
            this.txtConfirm.Location = new Point(100, 42);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Size = new Size(160, 20);
            this.txtConfirm.TabIndex = 1;
            this.txtConfirm.UseSystemPasswordChar = true;
            //
            // btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(100, 78);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(185, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            //
            // PreferencesDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(274, 113);
            this.ControlBox = false;
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public string Password
        {
            // Reads the box directly, so a value set before ShowDialog appears masked, and what
            // was typed stays readable after the dialog closes until it is disposed.
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        public string Confirm
        {
            get { return txtConfirm.Text; }
            set { txtConfirm.Text = value; }
        }

        /// <summary>
        /// Shows or hides the Confirm label and box together.
        /// </summary>
        public void ShowConfirm(bool show)
        {
            // Hiding leaves the text in txtConfirm, so Confirm still returns whatever was set or
            // typed earlier.
            lblConfirm.Visible = show;
            txtConfirm.Visible = show;
        }

        private void LocalizeUI()
        {
            Text = Globalization.ResourceManager.GetString("PasswordDialog");
            lblPassword.Text = Globalization.ResourceManager.GetString("lblPassword");
            lblConfirm.Text = Globalization.ResourceManager.GetString("lblConfirm");
            btnOK.Text = Globalization.ResourceManager.GetString("btnOK");
            btnCancel.Text = Globalization.ResourceManager.GetString("btnCancel");
        }
    }
}
