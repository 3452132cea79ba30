/*
 * Dialog that asks for a folder name and writes it into the shared Folder object when OK is
 * clicked.
 */
using System;
using System.Windows.Forms;

namespace SoltaTia
{
    public partial class NewFolder : Form
    {
        Folder _NewFolderForminfo;

        public NewFolder(Folder NewFolderForminfo)
        {
            _NewFolderForminfo = NewFolderForminfo;
            // Reset before showing, so a cancelled dialog leaves an empty name instead of one from
            // an earlier use.
            _NewFolderForminfo._NewFolder = "";
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _NewFolderForminfo._NewFolder = txtNewFolder.Text;
            Close();
        }
    }
}
