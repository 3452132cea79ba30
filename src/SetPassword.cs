/*
 * Dialog that writes whatever is typed, an empty string included, into the shared Password object
 * on OK. Cancel closes it without touching the stored password.
 */
using System;
using System.Windows.Forms;

namespace SoltaTia
{
    public partial class SetPassword : Form
    {
        Password _NewPasswordForminfo;

        public SetPassword(Password NewPasswordForminfo)
        {
            _NewPasswordForminfo = NewPasswordForminfo;
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _NewPasswordForminfo._NewPassword = txtPassword.Text;
            Close();
        }
    }
}
