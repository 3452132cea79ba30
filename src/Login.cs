/*
 * Password prompt that checks the typed text against the stored password in the shared Password
 * object. A match sets the login flag and closes the dialog. A mismatch warns and clears the box
 * for another try. Any close without that flag set, including Cancel or Esc, ends the whole
 * application.
 */
using System;
using System.Windows.Forms;

namespace SoltaTia
{
    public partial class Login : Form
    {
        Password _NewPasswordForminfo;

        public Login(Password NewPasswordForminfo)
        {
            _NewPasswordForminfo = NewPasswordForminfo;
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text == _NewPasswordForminfo._NewPassword)
            {
                // Set before Close so that Login_FormClosed, which runs during Close, sees the
                // success.
                _NewPasswordForminfo._Login = true;
                Close();
            }
            else
            {
                MessageBox.Show("Incorrect password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPassword.Clear();
            }
        }

        private void Login_FormClosed(object sender, FormClosedEventArgs e)
        {
            // _Login stays false unless a match set it, so every other way of closing exits the
            // program.
            if (!_NewPasswordForminfo._Login)
            {
                Application.Exit();
            }
        }
    }
}
