/*
 * Tests the FTP side of Form1. Each test builds fresh config and database folders, plus its own
 * server folder holding two site folders and a plain file. It then starts the form with FTP
 * switched on and the host pointing at that folder. A test connects and waits for the status text.
 * It then checks the folder list, the files on the server, or the local Config folder. Uploads and
 * downloads finish asynchronously, so every check that follows a click waits on the captions of
 * the boxes that have been answered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoltaTia;
using Xunit;

namespace SiteSyncSetup.Tests
{
    // Against the vsftpd of vsftpd.conf, started on 127.0.0.1:2121 as .ci/run does; its writable folder is sync/.
    public class FtpTests
    {
        const string FtpFolder = "/srv/sitesync-ftp/sync";
        string config, db, server;
        Form1 form;

        public FtpTests()
        {
            config = Ui.Folders(out db);
            // config is root/config, so this takes the unique root folder's name. That gives every
            // test its own server folder, and no test sees another's files.
            var name = Path.GetFileName(Path.GetDirectoryName(config));
            server = Path.Combine(FtpFolder, name);
            Directory.CreateDirectory(Path.Combine(server, "siteA"));
            Directory.CreateDirectory(Path.Combine(server, "siteB"));
            // A file beside the two folders, so the listing test can show that only directories
            // are listed.
            File.WriteAllText(Path.Combine(server, "notes.txt"), "not a folder");
            // Lets any user, the FTP server's included, read and write the new tree.
            Process.Start("chmod", "-R a+rwx " + server).WaitForExit();

            form = Ui.Start(config);
            Ui.Get<CheckBox>(form, "chkUseFTP").Checked = true;
            // The URL path /sync/name reaches the same folder as server, since FtpFolder is the
            // server's sync folder.
            Ui.Get<TextBox>(form, "txtFTPHost").Text = "ftp://127.0.0.1:2121/sync/" + name;
            Ui.Get<TextBox>(form, "txtFTPUser").Text = "anonymous";
            Ui.Get<TextBox>(form, "txtFTPPassword").Text = "test";
        }

        string[] Folders()
        {
            // Sorted so comparisons don't depend on the order in which the list was filled.
            return Ui.Get<ListBox>(form, "DBFolderList").Items.Cast<string>().OrderBy(s => s).ToArray();
        }

        string Status()
        {
            return Ui.Get<StatusStrip>(form, "statusStrip1").Items["toolStripftpStatus"].Text;
        }

        static bool HasConfigFiles(string folder)
        {
            return File.Exists(Path.Combine(folder, "a.xml")) && File.Exists(Path.Combine(folder, "b.ini"))
                && File.ReadAllText(Path.Combine(folder, "a.xml")) == "<a/>";
        }

        void Connect()
        {
            Ui.Click(form, "btnFTPConnect");
            // WaitFor keeps pumping messages until the status reports the listing, for up to 20
            // seconds.
            Assert.True(Ui.WaitFor(() => Status() == "Directory list complete"));
        }

        [Fact]
        public void ConnectListsTheServersFoldersOnly()
        {
            Connect();
            Assert.Equal(new[] { "siteA", "siteB" }, Folders());
            Assert.Equal(new[] { "siteA", "siteB" }, Ui.Get<ComboBox>(form, "cmbAutoload").Items.Cast<string>().OrderBy(s => s));
            form.Dispose();
        }

        [Fact]
        public void SaveUploadsConfigIntoTheSelectedFolder()
        {
            Connect();
            Ui.Get<ListBox>(form, "DBFolderList").SelectedItem = "siteA";
            // With no steps, every box is simply closed. One caption means the completion box has
            // appeared.
            var captions = Ui.Answer();
            Ui.Click(form, "btnDBSave");
            Assert.True(Ui.WaitFor(() => captions.Count == 1));
            Assert.Equal("Upload complete", Status());
            Assert.True(HasConfigFiles(Path.Combine(server, "siteA")));
            Assert.Empty(Directory.GetFiles(Path.Combine(server, "siteB")));
            form.Dispose();
        }

        [Fact]
        public void SaveNewMakesTheNamedServerFolderWithTheConfigFiles()
        {
            Connect();
            // Two boxes come up: the name dialog, answered with siteC, and then the completion
            // box. Hence the wait for two captions.
            var captions = Ui.Answer(Ui.Type("siteC"));
            Ui.Click(form, "btnDBSaveNew");
            Assert.True(Ui.WaitFor(() => captions.Count == 2));
            Assert.Equal("Upload complete", Status());
            Assert.True(HasConfigFiles(Path.Combine(server, "siteC")));
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Folders());
            form.Dispose();
        }

        [Fact]
        public void LoadDownloadsTheSelectedFolderIntoConfig()
        {
            // The file exists only in siteB, so finding it in Config proves siteB was the folder
            // downloaded.
            File.WriteAllText(Path.Combine(server, "siteB", "c.xml"), "<c/>");
            Connect();
            Ui.Get<ListBox>(form, "DBFolderList").SelectedItem = "siteB";
            var captions = Ui.Answer();
            Ui.Click(form, "btnDBLoad");
            Assert.True(Ui.WaitFor(() => captions.Count == 1));
            Assert.Equal("Download complete", Status());
            Assert.Equal("<c/>", File.ReadAllText(Path.Combine(config, "Config", "c.xml")));
            form.Dispose();
        }

        [Fact]
        public void ConnectToNoServerShowsTheErrorAndListsNothing()
        {
            // Nothing listens on port 2122, so the connection fails.
            Ui.Get<TextBox>(form, "txtFTPHost").Text = "ftp://127.0.0.1:2122/sync";
            var captions = Ui.Answer();
            Ui.Click(form, "btnFTPConnect");
            Assert.True(Ui.WaitFor(() => captions.Count == 1));
            // The only box shown is the error box, and the list stays empty.
            Assert.Equal("Error", captions[0]);
            Assert.Empty(Folders());
            form.Dispose();
        }
    }
}
