/*
 * Waiting dialog shown while printing. On load it takes its label text from
 * MacRegisterLanguage.GetText, and its timer, which the designer starts at 30000 ms, closes the
 * dialog on the first tick.
 */
using System;
using System.Windows.Forms;

namespace APKReport
{
    public partial class frmStatus : Form
    {

        public frmStatus()
        {
            InitializeComponent();
        }

        private void tmrCloseForm_Tick(object sender, EventArgs e)
        {
            this.tmrCloseForm.Enabled = false;
            this.Close();
        }

        private void frmStatus_Load(object sender, EventArgs e)
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.lblInfo.Text = MacRegister.MacRegisterLanguage.GetText("WAIT_PRINTING");
        }
    }


}
