/*
 * Shows a license prompt that stays above other windows once loaded; the order button and the link
 * pass their text to Process.Start, and both buttons close the form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ListViewPlusLib
{
    public partial class frmLicense : Form
    {
        public frmLicense()
        {
            InitializeComponent();
        }

        private void frmLicense_Load(object sender, EventArgs e)
        {
            TopMost = true;
        }

        private void cmdContinueTry_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lnkAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(lnkAddress.Text);
        }

        private void cmdGetRegKey_Click(object sender, EventArgs e)
        {
            // The text box is editable, so whatever it holds when clicked is what gets started.
            Process.Start(TextBox1.Text);
            Close();
        }
    }
}
