/*
 * Dialog for choosing a label format and setting its outside margin and border sizes. The
 * constructor hooks the format database's error event and loads every format into the list. Typing
 * in the find box then filters that cached list by prefix, and the first entry is selected
 * whenever the list has any. The Format* properties read the selected FormatInfo, the margin
 * properties wrap the margin text box, and the remaining size properties pass straight through to
 * the BorderControl.
 */
using PEMUtil;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TemplateUtility
{
    public partial class ChooseFormat : Form
    {
        /// <summary>
        /// Holds the full list from the unfiltered GetFormatList call; filtering reads this copy
        /// instead of querying the database again.
        /// </summary>
        private ArrayList defaultFormatList;

        public ChooseFormat()
        {
            InitializeComponent();

            LocalizeUI();

            // Subscribed before GetFormatList runs, so a failure during the first load is reported
            // in a message box.
            clFormatDB.clFormatDBError += new clFormatDBErrorHandler(clFormatDBError);

            GetFormatList();
        }

        /// <summary>
        /// Casts the selected list item, so it needs an item to be selected. GetFormatList selects
        /// index 0 whenever the list has items.
        /// </summary>
        public string FormatName
        {
            get
            {
                return ((FormatInfo)lboxFormatList.SelectedItem).Name;
            }
        }

        public decimal FormatWidth
        {
            get
            {
                return ((FormatInfo)lboxFormatList.SelectedItem).Width;
            }
        }

        public decimal FormatHeight
        {
            get
            {
                return ((FormatInfo)lboxFormatList.SelectedItem).Height;
            }
        }

        public string FormatUnits
        {
            get
            {
                return ((FormatInfo)lboxFormatList.SelectedItem).Units;
            }
        }

        /// <summary>
        /// The getter returns "0" for blank or non-numeric margin text. The setter puts the
        /// caller's value back unchanged unless it is only whitespace.
        /// </summary>
        public string MarginSize
        {
            get
            {
                return ZeroIfBlank(txtMargin.Text);
            }

            set
            {
                txtMargin.Text = EmptyIfBlank(value);
            }
        }

        public string MarginUnits
        {
            get
            {
                return txtMarginUnits.Text;
            }

            set
            {
                txtMarginUnits.Text = value;
            }
        }

        public string BorderSize
        {
            get
            {
                return border.BorderSize;
            }

            set
            {
                border.BorderSize = value;
            }
        }

        public string TopSize
        {
            get
            {
                return border.TopSize;
            }

            set
            {
                border.TopSize = value;
            }
        }

        public string BottomSize
        {
            get
            {
                return border.BottomSize;
            }

            set
            {
                border.BottomSize = value;
            }
        }

        public string LeftSize
        {
            get
            {
                return border.LeftSize;
            }

            set
            {
                border.LeftSize = value;
            }
        }

        public string RightSize
        {
            get
            {
                return border.RightSize;
            }

            set
            {
                border.RightSize = value;
            }
        }

        public string Units
        {
            get
            {
                return border.Units;
            }

            set
            {
                border.Units = value;
            }
        }

        private void clFormatDBError(Object sender, PemUtilErrorEventArgs e)
        {
            MessageBox.Show("UT Format Read Exception: " + e.IndvException.Message);
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            GetFormatList(txtFind.Text);
        }

        /// <summary>
        /// Any character other than a digit or a dot disables OK, for example "1,5". "1.2.3" passes
        /// this check, but MarginSize later turns it into "0". Every change while a bad character
        /// remains shows the message again.
        /// </summary>
        private void txtMargin_TextChanged(object sender, EventArgs e)
        {
            Regex notDigitOrDot = new Regex("[^0-9.]");

            if (notDigitOrDot.IsMatch(txtMargin.Text))
            {
                MessageBox.Show(Globalization.ResourceManager.GetString("msgBorderDimensionError"));
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }
        }

        // Method to load the format list with all formats
        private void GetFormatList()
        {
            GetFormatList("");
        }

        // Method to load the format list with formats matching the search argument
        private void GetFormatList(string searchString)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Empty search text, including clearing the find box, reloads from the database rather
            // than restoring the cached list.
            if (searchString.Length == 0)
            {
                // Populate the listbox with all values from the database
                defaultFormatList = clFormatDB.GetFormats();

                // DisplayMember is set before DataSource so the first bind already shows Display.
                // The filtered branch replaces only DataSource and keeps these settings.
                lboxFormatList.DisplayMember = "Display";
                lboxFormatList.ValueMember = "Display";
                lboxFormatList.DataSource = defaultFormatList;
            }
            else
            {
                // Search the default list for values starting with the specified string.
                ArrayList foundFormats = new ArrayList();
                foreach (FormatInfo formatInfo in defaultFormatList)
                {
                    // Only the search text is upper-cased, and StartsWith is case-sensitive, so
                    // typing "ab" keeps entries whose Display begins with "AB". When nothing
                    // matches, the previous DataSource stays, so the list never becomes empty from
                    // filtering.
                    if (formatInfo.Display.StartsWith(searchString.ToUpper()))
                    {
                        foundFormats.Add(formatInfo);
                    }
                }

                // Populate the listbox with the filtered results
                if (foundFormats.Count > 0)
                {
                    lboxFormatList.DataSource = foundFormats;
                }
            }

            if (lboxFormatList.Items.Count > 0)
            {
                lboxFormatList.SelectedIndex = 0;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Convert.ToDecimal only tests the text; on success the original string is returned, not a
        /// normalised number. For example, " 2.50" gives " 2.50", while "abc" and "" both give "0".
        /// </summary>
        private string ZeroIfBlank(string size)
        {
            string retVal = string.Empty;

            if (size.Trim().Length > 0)
            {
                try
                {
                    Convert.ToDecimal(size);

                    retVal = size;
                }
                catch (Exception)
                {
                    retVal = "0";
                }
            }
            else
            {
                retVal = "0";
            }

            return retVal;
        }

        /// <summary>
        /// Returns the text unchanged unless it is empty or only whitespace, in which case it
        /// returns an empty string.
        /// </summary>
        private string EmptyIfBlank(string size)
        {
            string retVal = string.Empty;

            if (size.Trim().Length > 0)
            {
                retVal = size;
            }
            else
            {
                retVal = "";
            }

            return retVal;
        }

        private void LocalizeUI()
        {
            Text = Globalization.ResourceManager.GetString("ChooseFormat");
            lblFind.Text = Globalization.ResourceManager.GetString("lblFind");
            lblMarginSize.Text = Globalization.ResourceManager.GetString("lblMarginSize");
            btnOK.Text = Globalization.ResourceManager.GetString("btnOK");
            btnCancel.Text = Globalization.ResourceManager.GetString("btnCancel");
        }
    }
}
