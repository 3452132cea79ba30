/*
 * Checks that btnDBAuto saves the settings and that a new form started on the same config loads
 * them back. Location, autoload name, auto flag and FTP fields all survive the round trip. The FTP
 * password is restored even though it does not appear as plain text in the file. A second round
 * saves with FTP switched on. On start the local folder group is then disabled and the list stays
 * empty.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoltaTia;
using Xunit;

namespace SiteSyncSetup.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreLoadedOnStart()
        {
            string db;
            var config = Ui.Folders(out db);
            var form = Ui.Start(config);
            Ui.Get<TextBox>(form, "txtDBLocation").Text = db;
            Ui.Get<ComboBox>(form, "cmbAutoload").Text = "siteB";
            Ui.Get<CheckBox>(form, "chkAuto").Checked = true;
            Ui.Get<TextBox>(form, "txtFTPHost").Text = "ftp://localhost:2121/sync";
            Ui.Get<TextBox>(form, "txtFTPUser").Text = "anonymous";
            Ui.Get<TextBox>(form, "txtFTPPassword").Text = "pw";
            // Saving shows one Information box, which is closed.
            var captions = Ui.Answer(Ui.Close);
            Ui.Click(form, "btnDBAuto");
            form.Dispose();
            Assert.Equal(new[] { "Information" }, captions);
            // The password must not be stored as a plain attribute value.
            Assert.DoesNotContain("Password=\"pw\"", File.ReadAllText(Path.Combine(config, "SiteSyncSetup", "SiteSyncSetup.xml")));

            form = Ui.Start(config);
            Assert.Equal(db, Ui.Get<TextBox>(form, "txtDBLocation").Text);
            Assert.Equal("siteB", Ui.Get<ComboBox>(form, "cmbAutoload").Text);
            Assert.True(Ui.Get<CheckBox>(form, "chkAuto").Checked);
            // FTP was never switched on in the first round, so it must still be off.
            Assert.False(Ui.Get<CheckBox>(form, "chkUseFTP").Checked);
            Assert.Equal("ftp://localhost:2121/sync", Ui.Get<TextBox>(form, "txtFTPHost").Text);
            Assert.Equal("anonymous", Ui.Get<TextBox>(form, "txtFTPUser").Text);
            // Restored even though the file does not hold it as plain text.
            Assert.Equal("pw", Ui.Get<TextBox>(form, "txtFTPPassword").Text);
            Assert.Equal(new[] { "siteA", "siteB" }, Ui.Get<ListBox>(form, "DBFolderList").Items.Cast<string>().OrderBy(s => s));

            Ui.Get<CheckBox>(form, "chkUseFTP").Checked = true;
            Ui.Answer(Ui.Close);
            Ui.Click(form, "btnDBAuto");
            form.Dispose();
            form = Ui.Start(config);
            Assert.True(Ui.Get<CheckBox>(form, "chkUseFTP").Checked);
            // Starting with FTP on disables the local folder group and lists no local folders.
            Assert.False(Ui.Get<GroupBox>(form, "gBoxDBFolder").Enabled);
            Assert.Empty(Ui.Get<ListBox>(form, "DBFolderList").Items);
            form.Dispose();
        }
    }
}
