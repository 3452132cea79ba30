/*
 * Tests the password feature. Setting a password writes SiteSync.ini beside the settings,
 * cancelling leaves it alone, and an empty password deletes it. At start an existing file brings
 * up the login dialog. A wrong entry is refused with a warning and the right one lets the saved
 * settings load. A cancelled login ends the program before the window is shown, which is checked
 * by running the program's start in a separate AppDomain. The file's expected content is the
 * base64 of the password's UTF-16 bytes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SoltaTia;
using Xunit;

namespace SiteSyncSetup.Tests
{
    public class PasswordTests
    {
        static string Settings(out string db)
        {
            var config = Ui.Folders(out db);
            // The settings name db as the location, so a filled location box shows that the
            // settings were loaded.
            File.WriteAllText(Path.Combine(config, "SiteSyncSetup", "SiteSyncSetup.xml"),
                "<?xml version=\"1.0\"?><Config><AutoLoadDB /><AutoUpdate>False</AutoUpdate><DBLocation>" + db +
                "</DBLocation><UseFTP>False</UseFTP><FTP Host=\"\" User=\"\" Password=\"\" /></Config>");
            return config;
        }

        [Fact]
        public void SetPasswordWritesTheFileAndEmptyRemovesIt()
        {
            string db;
            var config = Ui.Folders(out db);
            var ini = Path.Combine(config, "SiteSyncSetup", "SiteSync.ini");
            var form = Ui.Start(config);

            Ui.Answer(Ui.Type("secret"));
            Ui.Click(form, "btnPassword");
            // Expected content: the base64 of "secret" encoded as UTF-16 (Encoding.Unicode).
            Assert.Equal(Convert.ToBase64String(Encoding.Unicode.GetBytes("secret")), File.ReadAllText(ini));

            // Typing "other" and then cancelling must leave the earlier file untouched.
            Ui.Answer(Ui.Type("other", "btnCancel"));
            Ui.Click(form, "btnPassword");
            Assert.Equal(Convert.ToBase64String(Encoding.Unicode.GetBytes("secret")), File.ReadAllText(ini));

            // An empty password removes the file instead of writing an empty one.
            Ui.Answer(Ui.Type(""));
            Ui.Click(form, "btnPassword");
            Assert.False(File.Exists(ini));
            form.Dispose();
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheRightOneLoadsTheSettings()
        {
            string db;
            var config = Settings(out db);
            // Writing the file in advance makes the form ask for the password as it starts.
            File.WriteAllText(Path.Combine(config, "SiteSyncSetup", "SiteSync.ini"), Convert.ToBase64String(Encoding.Unicode.GetBytes("secret")));

            // The login box is answered twice because the warning box comes between the two
            // entries. That gives the captions login, Warning, login.
            var captions = Ui.Answer(Ui.Type("wrong"), Ui.Close, Ui.Type("secret"));
            // The captions are checked right after Start, so the test expects the login to be
            // settled before Start returns.
            var form = Ui.Start(config);
            Assert.Equal(new[] { "SiteSyncSetup", "Warning", "SiteSyncSetup" }, captions);
            Assert.Equal(db, Ui.Get<TextBox>(form, "txtDBLocation").Text);
            form.Dispose();
        }

        [Fact]
        public void CancelledLoginEndsTheProgramWithoutLoadingTheSettings()
        {
            string db;
            var config = Settings(out db);
            File.WriteAllText(Path.Combine(config, "SiteSyncSetup", "SiteSync.ini"), Convert.ToBase64String(Encoding.Unicode.GetBytes("secret")));

            // The program's own start, in a domain of its own as a new process would have it; it must end rather than show the window.
            var domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            // Statics aren't shared across AppDomains, so the config path travels as domain data.
            domain.SetData("config", config);
            // A background thread, so a program that never ends cannot keep the test process
            // alive.
            var program = new Thread(() => domain.DoCallBack(RunProgram)) { IsBackground = true };
            program.Start();
            // Failing the 20-second join means the program did not end after the cancel.
            Assert.True(program.Join(20000));
            // An empty location shows that the settings were never loaded.
            Assert.Equal("", domain.GetData("location"));
            Assert.True((bool)domain.GetData("disposed"));
        }

        static void RunProgram()
        {
            // Create rather than Start, since Application.Run shows the form itself.
            var form = Ui.Create((string)AppDomain.CurrentDomain.GetData("config"));
            var location = Ui.Get<TextBox>(form, "txtDBLocation");
            // Cancel is clicked through X as a user would: under Mono a Cancel clicked in code loses Application.Exit's quit message.
            Ui.Answer(f =>
            {
                f.Controls.OfType<TextBox>().First().Text = "secret";
                // The button's window handle points xdotool at it, and the click lands 5 pixels in
                // from its corner.
                Process.Start("xdotool", "mousemove --window " + Ui.Get<Button>(f, "btnCancel").Handle + " 5 5 click 1");
            });
            Application.Run(form);
            // Runs only after Application.Run returns. The values are left in the domain for the
            // test thread to read.
            AppDomain.CurrentDomain.SetData("location", location.Text);
            AppDomain.CurrentDomain.SetData("disposed", form.IsDisposed);
        }
    }
}
