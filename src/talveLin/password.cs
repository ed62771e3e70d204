using System;
using System.Windows.Forms;

namespace talveLin
{
    /// <summary>
    /// Asks for the admin password. OK with the right one closes with DialogResult.OK; a wrong
    /// or empty one is refused and the dialog stays open.
    /// </summary>
    public partial class password : Form
    {
        const string adminPassword = "RA86admin";

        public password()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tbxPassword.Text == adminPassword)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(this, "Password Error!");
                tbxPassword.Text = "";
            }
        }
    }
}
