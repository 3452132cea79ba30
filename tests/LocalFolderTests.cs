/*
 * Tests the local-folder side of Form1. Each test starts the form on fresh folders, points the
 * database location at db and refreshes, so the list holds siteA and siteB. The tests then cover
 * Save, Save New and Load, which copy between Config and a site folder. They also check that
 * browsing for a location and switching FTP off and on rebuild the list. Message boxes are
 * answered through Ui.Answer, mostly by closing them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoltaTia;
using Xunit;

namespace SiteSyncSetup.Tests
{
    public class LocalFolderTests
    {
        string config, db;
        Form1 form;

        public LocalFolderTests()
        {
            config = Ui.Folders(out db);
            form = Ui.Start(config);
            Ui.Get<TextBox>(form, "txtDBLocation").Text = db;
            Ui.Click(form, "btnRefreshFolder");
        }

        static string[] Names(ListControl list)
        {
            // Items is not on ListControl, so the list is cast to whichever of the two kinds it
            // is.
            var items = list is ListBox ? ((ListBox)list).Items.Cast<string>() : ((ComboBox)list).Items.Cast<string>();
            return items.OrderBy(s => s).ToArray();
        }

        static string[] Files(string folder)
        {
            // Only the file names are compared, sorted, so full temp paths don't enter the
            // assertions.
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(s => s).ToArray();
        }

        // Answers Mono's folder dialog: a tree from My Computer and the file system's root down, a node per folder name.
        static Action<Form> Choose(string path)
        {
            return f =>
            {
                var tree = f.Controls.OfType<TreeView>().First();
                var node = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "My Computer");
                node.Expand();
                // The first node under My Computer is the file system root. For "/tmp/x/db" the
                // loop then walks tmp, x and db, skipping the empty piece before the first slash.
                node = node.Nodes[0];
                foreach (var name in path.Split('/').Where(p => p != ""))
                {
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().First(n => n.Text == name);
                }
                tree.SelectedNode = node;
                // The dialog's OK is found by its caption, since its buttons are not looked up by
                // name.
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
        }

        [Fact]
        public void TheFolderListShowsTheLocationsFolders()
        {
            Assert.Equal(new[] { "siteA", "siteB" }, Names(Ui.Get<ListBox>(form, "DBFolderList")));
            Assert.Equal(new[] { "siteA", "siteB" }, Names(Ui.Get<ComboBox>(form, "cmbAutoload")));

            // siteC is added after the refresh, so it can appear only if browsing reloads the
            // list.
            Directory.CreateDirectory(Path.Combine(db, "siteC"));
            // Cleared so the next assertion shows that the browse itself filled in the location.
            Ui.Get<TextBox>(form, "txtDBLocation").Text = "";
            Ui.Answer(Choose(db));
            Ui.Click(form, "btnDBBrowse");
            Assert.Equal(db, Ui.Get<TextBox>(form, "txtDBLocation").Text);
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Names(Ui.Get<ListBox>(form, "DBFolderList")));
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Names(Ui.Get<ComboBox>(form, "cmbAutoload")));

            var useFtp = Ui.Get<CheckBox>(form, "chkUseFTP");
            useFtp.Checked = true;
            // With FTP on, the local folders leave the list. Turning it off lists them again,
            // siteC included.
            Assert.Empty(Names(Ui.Get<ListBox>(form, "DBFolderList")));
            useFtp.Checked = false;
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Names(Ui.Get<ListBox>(form, "DBFolderList")));
            form.Dispose();
        }

        [Fact]
        public void SaveCopiesConfigIntoTheSelectedFolderOnly()
        {
            // With nothing selected, Save only shows an Information box, and no folder receives
            // files.
            var captions = Ui.Answer(Ui.Close);
            Ui.Click(form, "btnDBSave");
            Assert.Equal(new[] { "Information" }, captions);
            Assert.Empty(Files(Path.Combine(db, "siteA")));
            Assert.Empty(Files(Path.Combine(db, "siteB")));

            Ui.Get<ListBox>(form, "DBFolderList").SelectedItem = "siteA";
            Ui.Answer(Ui.Close);
            Ui.Click(form, "btnDBSave");
            // Both Config files land in the selected siteA, and siteB stays empty.
            Assert.Equal(new[] { "a.xml", "b.ini" }, Files(Path.Combine(db, "siteA")));
            Assert.Empty(Files(Path.Combine(db, "siteB")));
            form.Dispose();
        }

        [Fact]
        public void SaveNewMakesTheNamedFolderWithTheConfigFiles()
        {
            // The name dialog gets siteC, then the completion box is closed.
            Ui.Answer(Ui.Type("siteC"), Ui.Close);
            Ui.Click(form, "btnDBSaveNew");
            Assert.Equal(new[] { "a.xml", "b.ini" }, Files(Path.Combine(db, "siteC")));
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Names(Ui.Get<ListBox>(form, "DBFolderList")));
            Assert.Equal(new[] { "siteA", "siteB", "siteC" }, Names(Ui.Get<ComboBox>(form, "cmbAutoload")));

            // A cancelled Save New after an earlier one makes no folder, and does not reuse the earlier name.
            Directory.Delete(Path.Combine(db, "siteC"), true);
            // siteC was deleted first, so its return would show the earlier name being reused.
            // Cancelling after typing siteD must create neither folder.
            Ui.Answer(Ui.Type("siteD", "btnCancel"));
            Ui.Click(form, "btnDBSaveNew");
            Assert.Equal(new[] { "siteA", "siteB" }, Directory.GetDirectories(db).Select(Path.GetFileName).OrderBy(s => s));
            form.Dispose();
        }

        [Fact]
        public void LoadCopiesTheSelectedFolderIntoConfig()
        {
            // The file exists only in siteB, so reading it back from Config proves siteB was the
            // folder loaded.
            File.WriteAllText(Path.Combine(db, "siteB", "c.xml"), "<c/>");
            Ui.Get<ListBox>(form, "DBFolderList").SelectedItem = "siteB";
            Ui.Answer(Ui.Close);
            Ui.Click(form, "btnDBLoad");
            Assert.Equal("<c/>", File.ReadAllText(Path.Combine(config, "Config", "c.xml")));
            form.Dispose();
        }
    }
}
