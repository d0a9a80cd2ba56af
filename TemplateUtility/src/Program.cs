/*
 * Starts a single instance of the editor. A named mutex turns away a second launch with a message,
 * the UI culture comes from the culture app setting, and the command-line arguments are joined
 * into the file name passed to MainForm.
 */
namespace TemplateUtility
{
    using System;
    using System.Windows.Forms;
    using System.Configuration;
    using System.Threading;
    using System.Globalization;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew = true;
            // The mutex is created owned; createdNew is false when another process already holds
            // the name, and that launch only shows a message and exits.
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, "TemplateUtility", out createdNew)) 
            {
                if (!createdNew)
                {
                    MessageBox.Show(Globalization.ResourceManager.GetString("msgAlreadyRunning"));
                    return;
                }
                string cultureName;
                try
                {
                    // A missing setting or an unknown culture name throws here and is ignored,
                    // which keeps the default UI culture.
                    cultureName = System.Configuration.ConfigurationManager.AppSettings["culture"];
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureName);
                }
                catch (Exception)
                {
                }
                MainForm aForm = new MainForm();
                aForm.argsFileName = "";
                if (args.Length > 0)
                {
                    // Each argument is prefixed with a space, so a path split at spaces is joined
                    // back together; arguments a and b give " a b", with a leading space.
                    for (int i = 0; i < args.Length; i++)
                    {
                        aForm.argsFileName = aForm.argsFileName + " " + args[i];
                    }
                }
                else
                {
                    aForm.argsFileName = "";
                }
                Application.Run(aForm);
                // Keeps the mutex referenced until the form closes.
                System.GC.KeepAlive(mutex);
            }
        }
    }
}
