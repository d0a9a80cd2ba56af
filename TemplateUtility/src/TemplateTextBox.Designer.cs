namespace TemplateUtility
{
    partial class TemplateTextBox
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
            this.SuspendLayout();
            //
            // TemplateTextBox
            //
            this.Name = "TemplateTextBox";
            this.ResumeLayout(false);
        }
    }
}
