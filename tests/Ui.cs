using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SoltaTia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteSyncSetup.Tests
{
    // Drives Form1 as a user would: controls by name, clicks, and answers to its modal dialogs and message boxes.
    static class Ui
    {
        public static Form1 Create(string configpath)
        {
            var form = new Form1();
            typeof(Form1).GetField("configpath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, configpath);
            return form;
        }

        public static Form1 Start(string configpath)
        {
            var form = Create(configpath);
            form.Show();
            return form;
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        static System.Windows.Forms.Timer answering;

        // Each step answers the dialog or message box on top when it changes; a box after the last step, or one that
        // its step does not fit, is closed. The captions of all those answered are kept in order. A step runs after
        // the timer's tick, since Mono fires no tick while one is running and a step may open another box.
        public static List<string> Answer(params Action<Form>[] steps)
        {
            if (answering != null) answering.Dispose();
            var captions = new List<string>();
            Form last = null;
            answering = new System.Windows.Forms.Timer { Interval = 100 };
            answering.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => !(f is Form1) && f.Visible);
                if (form == null || form == last) return;
                last = form;
                var step = captions.Count < steps.Length ? steps[captions.Count] : Close;
                captions.Add(form.Text);
                form.BeginInvoke(new Action(() =>
                {
                    try { step(form); }
                    catch (InvalidOperationException) { form.Close(); }
                }));
            };
            answering.Start();
            return captions;
        }

        public static Action<Form> Type(string text, string button = "btnOK")
        {
            return f =>
            {
                f.Controls.OfType<TextBox>().First().Text = text;
                Click(f, button);
            };
        }

        public static readonly Action<Form> Close = f => f.Close();

        public static bool WaitFor(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        // A config folder whose Config holds two files, and a database location with two site folders.
        public static string Folders(out string db)
        {
            var root = Path.Combine(Path.GetTempPath(), "sitesync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "config", "Config"));
            Directory.CreateDirectory(Path.Combine(root, "config", "SiteSyncSetup"));
            File.WriteAllText(Path.Combine(root, "config", "Config", "a.xml"), "<a/>");
            File.WriteAllText(Path.Combine(root, "config", "Config", "b.ini"), "b=1");
            db = Path.Combine(root, "db");
            Directory.CreateDirectory(Path.Combine(db, "siteA"));
            Directory.CreateDirectory(Path.Combine(db, "siteB"));
            return Path.Combine(root, "config");
        }
    }
}
