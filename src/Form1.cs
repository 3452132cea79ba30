/*
 * Copies the top-level files of a local "Config" folder to and from named subfolders of either a
 * shared directory or an FTP server, and saves the form's own settings as XML. Load first reads an
 * optional Base64 password file and shows a login dialog, then fills the controls from the XML.
 * Local copies run on the UI thread. Each FTP operation runs on a background thread stored in
 * ftpProcessingTrd, which starts a second thread to animate the progress bar until the operation
 * aborts it. Worker threads update controls only through Invoke with the delegate types below, and
 * the folder list and autoload combo are always filled together with the same names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace SoltaTia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared with the NewFolder dialog, which receives this object; the code reads _NewFolder
        /// once the dialog closes. It is reset to "" at Load and after each FTP upload or download,
        /// so an empty value means no new folder was requested.
        /// </summary>
        Folder _NewFolderForminfo = new Folder();
        /// <summary>
        /// Shared with the Login and SetPassword dialogs. _NewPassword carries the decoded stored
        /// password into them, and _Login is read after the login dialog closes to decide whether
        /// settings are loaded.
        /// </summary>
        Password _NewPasswordForminfo = new Password();

        /// <summary>
        /// Root under the machine-wide common application data folder. Its "Config" subfolder is
        /// the source and target of every copy, and a settings subfolder holds the XML settings
        /// file and the password ini file.
        /// </summary>
        private string configpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Radius");

        /// <summary>
        /// Holds the current FTP worker. Each FTP action replaces it with a new thread, and nothing
        /// waits on or joins the previous one.
        /// </summary>
        private Thread ftpProcessingTrd;
        /// <summary>
        /// Set by each FTP method to a thread running ProgressBarThreadTask. That thread loops
        /// forever, so the method that started it must abort it when finished.
        /// </summary>
        private Thread ftpProgressBarTrd;
        /// <summary>
        /// Reused for every FTP call: each listing, directory creation, upload or download step
        /// overwrites it with a fresh request.
        /// </summary>
        private FtpWebRequest request;

        /// <summary>
        /// Each delegate matches one of the small UI helpers near the end of the class, so a worker
        /// thread can pass that helper to Control.Invoke and have it run on the UI thread.
        /// </summary>
        private delegate void AddDBFolderItemCallback(string foldername);
        private delegate void SetBTNDBSaveEnabledCallback(bool enable);
        private delegate void SetDBGroupEnabledCallback(bool enable);
        private delegate void SetFTPStatusCallback(string text);
        private delegate void SetProgressCallback(int dataSent);
        
        public Form1()
        {
            // Starts as false so that, when a password file exists, Load goes on to read the
            // settings only if the login dialog leaves this set to true.
            _NewPasswordForminfo._Login = false;
            InitializeComponent();
        }

        /// <summary>
        /// Browse handler. The dialog's result is not checked: a newly created dialog starts with
        /// an empty SelectedPath, so cancelling leaves it empty and the test below skips the rest.
        /// </summary>
        private void btnDBBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.ShowNewFolderButton = false;
                fbd.ShowDialog();

                if (fbd.SelectedPath != "")
                {
                    txtDBLocation.Text = fbd.SelectedPath;

                    // Only immediate subdirectories are listed, and only their last path segment
                    // is shown; for example, choosing D with subfolders D\A and D\B lists "A" and
                    // "B" in both the list box and the combo.
                    string[] strings = Directory.GetDirectories(txtDBLocation.Text);
                    DBFolderList.Items.Clear();
                    cmbAutoload.Items.Clear();

                    if (strings.Length > 0)
                    {
                        string fname;
                        foreach (string fdir in strings)
                        {
                            fname = Path.GetFileName(fdir);
                            DBFolderList.Items.Add(fname);
                            cmbAutoload.Items.Add(fname);
                        }
                    }

                    // The buttons are only disabled here. They are enabled again only when a
                    // folder is selected in the list or when Save New succeeds locally.
                    if (DBFolderList.Items.Count == 0)
                    {
                        btnDBSave.Enabled = false;
                        btnDBLoad.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Pushes every top-level file in the local Config folder into the selected remote folder,
        /// either by file copy or by FTP upload.
        /// </summary>
        private void btnDBSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBFolderList.SelectedIndex > -1)
                {
                    // The file list is read before the branch so both paths send the same set. If
                    // Config does not exist, this throws and the catch below shows the message.
                    string[] filestocopy = Directory.GetFiles(Path.Combine(configpath, "Config"));

                    if (chkUseFTP.Checked)
                    {
                        // The selected name is captured into a local on the UI thread so that the
                        // worker's target stays fixed even if the selection changes while it runs.
                        string tmp = DBFolderList.SelectedItem.ToString();
                        // UploadFTPFiles with false uploads into the existing directory named tmp
                        // under the host text.
                        ftpProcessingTrd = new Thread(() =>
                        {
                            UploadFTPFiles(false, filestocopy, tmp);
                        });
                        ftpProcessingTrd.IsBackground = true;
                        ftpProcessingTrd.Start();
                    }
                    else
                    {
                        foreach (string fpath in filestocopy)
                        {
                            // Overwrites any file of the same name in the target folder. Files
                            // already in the target that are not in Config are left alone, and
                            // subfolders of Config are not copied.
                            System.IO.File.Copy(fpath, Path.Combine(txtDBLocation.Text, DBFolderList.SelectedItem.ToString(), Path.GetFileName(fpath)), true);
                        }

                        // Shown only on the local path; the FTP path reports its result from the
                        // worker thread when it finishes.
                        MessageBox.Show("File copy complete.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Please select a folder.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Creates a new named folder at the active location, then fills it with the Config files.
        /// </summary>
        private void btnDBSaveNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Read before the dialog opens, so a missing Config folder fails before the user
                // is asked for a name.
                string[] filestocopy = Directory.GetFiles(Path.Combine(configpath, "Config"));

                Form frmNewFolder = new NewFolder(_NewFolderForminfo);
                frmNewFolder.ShowDialog();

                // Relies on _NewFolder holding "" unless the dialog set a name. Load and the FTP
                // methods reset it to "".
                if (_NewFolderForminfo._NewFolder != "")
                {
                    if (chkUseFTP.Checked)
                    {
                        ftpProcessingTrd = new Thread(() =>
                        {
                            // An empty selectedDirectory is passed because, with true,
                            // UploadFTPFiles builds both the new directory and the upload paths
                            // from _NewFolderForminfo._NewFolder.
                            UploadFTPFiles(true, filestocopy, "");
                        });
                        ftpProcessingTrd.IsBackground = true;
                        ftpProcessingTrd.Start();
                    }
                    else
                    {
                        // CreateDirectory does nothing if the folder already exists, so the copy
                        // below still runs into it.
                        Directory.CreateDirectory(Path.Combine(txtDBLocation.Text, _NewFolderForminfo._NewFolder));
                        DBFolderList.Items.Add(_NewFolderForminfo._NewFolder);
                        cmbAutoload.Items.Add(_NewFolderForminfo._NewFolder);

                        foreach (string fpath in filestocopy)
                        {
                            System.IO.File.Copy(fpath, Path.Combine(txtDBLocation.Text, _NewFolderForminfo._NewFolder, Path.GetFileName(fpath)), true);
                        }

                        MessageBox.Show("File copy complete.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The list now has at least the new entry, so Save and Load become usable
                        // without selecting anything first.
                        if (DBFolderList.Items.Count > 0)
                        {
                            btnDBSave.Enabled = true;
                            btnDBLoad.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Pulls every file from the selected remote folder into the local Config folder,
        /// overwriting files with the same name.
        /// </summary>
        private void btnDBLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Refuses to load while any process with the checked name is running.
                // GetProcessesByName matches the name without the ".exe" extension.
                if (Process.GetProcessesByName("Radius").Length == 0)
                {
                    if (DBFolderList.SelectedIndex > -1)
                    {
                        if (chkUseFTP.Checked)
                        {
                            // Builds the full FTP URL of the folder on the UI thread; for example,
                            // host text H and folder A give "H/A", and DownloadFTPFiles uses this
                            // string as its base path.
                            string tmp = txtFTPHost.Text + @"/" + DBFolderList.SelectedItem.ToString();
                            ftpProcessingTrd = new Thread(() =>
                            {
                                DownloadFTPFiles(tmp);
                            });
                            ftpProcessingTrd.IsBackground = true;
                            ftpProcessingTrd.Start();
                        }
                        else
                        {
                            string[] filestocopy = Directory.GetFiles(Path.Combine(txtDBLocation.Text, DBFolderList.SelectedItem.ToString()));

                            foreach (string fpath in filestocopy)
                            {
                                // Overwrites matching files in Config. Config files that are not
                                // in the source folder remain, and the copy fails if Config does
                                // not exist.
                                System.IO.File.Copy(fpath, Path.Combine(configpath, "Config", Path.GetFileName(fpath)), true);
                            }

                            MessageBox.Show("File copy complete.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select a folder.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Unable to autoload configuration. \rRadius is already running, please close the program and try again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes the form's settings as XML. The element names and the FTP attributes must match
        /// those read in Form1_Load, or loading throws on the next start.
        /// </summary>
        private void btnDBAuto_Click(object sender, EventArgs e)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDoc.AppendChild(xmldecl);

                XmlElement root = xmlDoc.CreateElement("Config");
                xmlDoc.AppendChild(root);

                XmlElement AutoLoadDB = xmlDoc.CreateElement("AutoLoadDB");
                // Written regardless of the checkbox; Load restores it only when AutoUpdate is
                // "True".
                AutoLoadDB.InnerText = cmbAutoload.Text.ToString();
                root.AppendChild(AutoLoadDB);

                XmlElement AutoUpdate = xmlDoc.CreateElement("AutoUpdate");
                // bool.ToString yields "True" or "False", which is the exact text Load compares
                // against.
                AutoUpdate.InnerText = chkAuto.Checked.ToString();
                root.AppendChild(AutoUpdate);

                XmlElement DBLocation = xmlDoc.CreateElement("DBLocation");
                DBLocation.InnerText = txtDBLocation.Text;
                root.AppendChild(DBLocation);

                XmlElement UseFTP = xmlDoc.CreateElement("UseFTP");
                UseFTP.InnerText = chkUseFTP.Checked.ToString();
                root.AppendChild(UseFTP);

                XmlElement FTP = xmlDoc.CreateElement("FTP");
                FTP.SetAttribute("Host", txtFTPHost.Text);
                FTP.SetAttribute("User", txtFTPUser.Text);
                // The password is encoded as UTF-16 bytes, encrypted with DPAPI at machine scope,
                // then Base64-encoded. Machine scope lets any account on the same computer decrypt
                // it, but the value cannot be decrypted on another computer. Load reverses these
                // steps in the opposite order.
                FTP.SetAttribute("Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(txtFTPPassword.Text), null, DataProtectionScope.LocalMachine)));
                root.AppendChild(FTP);

                // CreateDirectory also creates any missing parent folders, so this also creates
                // configpath on first save.
                if (!Directory.Exists(Path.Combine(configpath, "SiteSyncSetup")))
                {
                    Directory.CreateDirectory(Path.Combine(configpath, "SiteSyncSetup"));
                }

                string outputxml = xmlDoc.OuterXml;
                // StreamWriter replaces any existing file and writes UTF-8, which matches the
                // declaration since it names no encoding.
                System.IO.StreamWriter w = new System.IO.StreamWriter(Path.Combine(configpath, "SiteSyncSetup", "SiteSyncSetup.xml"));
                w.Write(outputxml);
                w.Dispose();

                MessageBox.Show("Save complete.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs once before the form is shown. Any exception aborts the rest of the loading, but
        /// controls that were already set keep their values.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // Sets up the empty-means-none rule that btnDBSaveNew_Click relies on.
                _NewFolderForminfo._NewFolder = "";

                if (File.Exists(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini")))
                {
                    // The ini holds the password as Base64 of its UTF-16 bytes, the same format
                    // btnPassword_Click writes. The decoded text reaches the login dialog through
                    // the shared object.
                    string i = File.ReadAllText(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini"));
                    _NewPasswordForminfo._NewPassword = Encoding.Unicode.GetString(Convert.FromBase64String(i));
                    Form frmLogin = new Login(_NewPasswordForminfo);
                    frmLogin.ShowDialog();                    
                }
                // Settings load only when no password file exists or _Login is true after the
                // dialog. Otherwise the form opens with empty controls.
                if (!File.Exists(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini")) || _NewPasswordForminfo._Login)
                {
                    if (File.Exists(Path.Combine(configpath, "SiteSyncSetup", "SiteSyncSetup.xml")))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(Path.Combine(configpath, "SiteSyncSetup", "SiteSyncSetup.xml"));
                        // The XmlDocument indexers return null for a missing element, so a
                        // settings file without one of these elements throws
                        // NullReferenceException, which is caught below.
                        txtDBLocation.Text = xmlDoc["Config"]["DBLocation"].InnerText;

                        // Checked starts false, so setting it to true raises CheckedChanged. That
                        // handler clears both lists and switches the panels to FTP mode, which is
                        // why the lists are filled only after this point. Setting false leaves the
                        // state unchanged and raises no event.
                        if (xmlDoc["Config"]["UseFTP"].InnerText == "True")
                        {
                            chkUseFTP.Checked = true;
                        }
                        else
                        {
                            chkUseFTP.Checked = false;
                        }

                        // Only local folders are listed at startup. In FTP mode the lists stay
                        // empty until Connect or Refresh runs GetFTPDirectories.
                        if (!chkUseFTP.Checked)
                        {
                            // Throws if the saved location is missing or empty, which skips the
                            // autoload and FTP fields below.
                            string[] strings = Directory.GetDirectories(txtDBLocation.Text);

                            if (strings.Length > 0)
                            {
                                string fname;
                                foreach (string fdir in strings)
                                {
                                    fname = Path.GetFileName(fdir);
                                    DBFolderList.Items.Add(fname);
                                    cmbAutoload.Items.Add(fname);
                                }
                            }
                        }

                        // The combo text is only restored when autoload was enabled, so a saved
                        // AutoLoadDB value is ignored otherwise.
                        if (xmlDoc["Config"]["AutoUpdate"].InnerText == "True")
                        {
                            chkAuto.Checked = true;
                            cmbAutoload.Text = xmlDoc["Config"]["AutoLoadDB"].InnerText;
                        }
                        else
                        {
                            chkAuto.Checked = false;
                        }

                        txtFTPHost.Text = xmlDoc["Config"]["FTP"].GetAttribute("Host");
                        txtFTPUser.Text = xmlDoc["Config"]["FTP"].GetAttribute("User");
                        try
                        {
                            // Both a FormatException from invalid Base64 and a
                            // CryptographicException from DPAPI end in the fallback below.
                            txtFTPPassword.Text = Encoding.Unicode.GetString(ProtectedData.Unprotect(Convert.FromBase64String(xmlDoc["Config"]["FTP"].GetAttribute("Password")), null, DataProtectionScope.LocalMachine));
                        }
                        catch (Exception)
                        {
                            // Settings saved before the password was protected hold it as it was typed.
                            txtFTPPassword.Text = xmlDoc["Config"]["FTP"].GetAttribute("Password");
                        }

                        // CheckedChanged already disabled the group. It stays disabled until
                        // GetFTPDirectories finishes, which enables it.
                        if (chkUseFTP.Checked)
                        {
                            gBoxDBFolder.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }


        /// <summary>
        /// Clears the lists on the UI thread before starting the worker, because GetFTPDirectories
        /// only appends names.
        /// </summary>
        private void btnFTPConnect_Click(object sender, EventArgs e)
        {
            DBFolderList.Items.Clear();
            cmbAutoload.Items.Clear();

            ftpProcessingTrd = new Thread(() =>
            {
                GetFTPDirectories();
            });
            ftpProcessingTrd.IsBackground = true;
            ftpProcessingTrd.Start();
        }

        /// <summary>
        /// Finds the directories under the FTP host text using two listings: a detailed listing,
        /// where a directory line starts with "d", and a names-only listing. A name is kept when
        /// some directory line ends with a space followed by that name. For example, "drwxr-xr-x
        /// ... SiteA" keeps "SiteA", while a file line starting with "-" is blanked and matches
        /// nothing.
        /// </summary>
        private void GetFTPDirectories()
        {
            try
            {
                ftpProgressBarTrd = new Thread(ProgressBarThreadTask);
                ftpProgressBarTrd.IsBackground = true;
                ftpProgressBarTrd.Start();

                // On the worker thread InvokeRequired is true, so the text is set on the UI
                // thread. The else branch applies only if this method is called from the UI
                // thread.
                if (statusStrip1.InvokeRequired)
                {
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Collecting directory list" });
                }
                else
                {
                    toolStripftpStatus.Text = "Collecting directory list";
                }

                request = (FtpWebRequest)WebRequest.Create(txtFTPHost.Text);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.KeepAlive = true;
                request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                // Lines are split on CRLF, and empty entries are dropped so a trailing line break
                // adds no blank name.
                string[] FolderDetail = reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                reader.Close();
                response.Close();

                request = (FtpWebRequest)WebRequest.Create(txtFTPHost.Text);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.KeepAlive = true;
                request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);

                response = (FtpWebResponse)request.GetResponse();

                responseStream = response.GetResponseStream();
                reader = new StreamReader(responseStream);
                string[] Directorys = reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                reader.Close();
                response.Close();

                if (FolderDetail.Length > 0)
                {
                    for (var i = 0; i < FolderDetail.Length; i++)
                    {
                        // Non-directory lines are blanked rather than removed so the array keeps
                        // its size. An empty string can never end with " " plus a name.
                        if (!FolderDetail[i].StartsWith("d"))
                        {
                            FolderDetail[i] = "";                            
                        }
                    }

                    foreach (string dir in Directorys)
                    {
                        // Strips any path prefix the server puts in the names listing; for
                        // example, "db/SiteA" becomes "SiteA". With no slash, LastIndexOf returns
                        // -1 and Remove(0, 0) leaves the name unchanged.
                        var fdirname = dir.Remove(0, dir.LastIndexOf("/") + 1);

                        var matched_dir = Array.Find(FolderDetail, element => element.EndsWith(" " + fdirname));

                        if (matched_dir != null)
                        {
                            if (DBFolderList.InvokeRequired)
                            {
                                DBFolderList.Invoke(new AddDBFolderItemCallback(AddDBFolderItem), new object[] { fdirname });
                            }
                            else
                            {
                                DBFolderList.Items.Add(fdirname);
                                cmbAutoload.Items.Add(fdirname);
                            }
                        }
                    }

                }

                if (gBoxDBFolder.InvokeRequired)
                {
                    // Re-enables the folder group that FTP mode disabled, even when no directories
                    // were found.
                    gBoxDBFolder.Invoke(new SetDBGroupEnabledCallback(SetDBGroupEnabled), new object[] { true });
                }
                else
                {
                    gBoxDBFolder.Enabled = true;
                }

                if (DBFolderList.Items.Count == 0)
                {
                    if (btnDBSave.InvokeRequired)
                    {
                        // SetBTNDBSaveEnabled disables both Save and Load, matching the else
                        // branch.
                        btnDBSave.Invoke(new SetBTNDBSaveEnabledCallback(SetBTNDBSaveEnabled), new object[] { false });
                    }
                    else
                    {
                        btnDBSave.Enabled = false;
                        btnDBLoad.Enabled = false;
                    }
                }

                if (statusStrip1.InvokeRequired)
                {
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Directory list complete" });
                }
                else
                {
                    toolStripftpStatus.Text = "Directory list complete";
                }

                // Stops the animation and resets the bar on success. The same stop-and-reset runs
                // again after the catch, so it also happens after a failure.
                ftpProgressBarTrd.Abort();

                if (ftpProgressBar.ProgressBar.InvokeRequired)
                {
                    ftpProgressBar.ProgressBar.Invoke(new SetProgressCallback(UpdateFTPProgressbar), new object[] {0});
                }
                else
                {
                    ftpProgressBar.ProgressBar.Value = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after both success and failure. ftpProgressBarTrd is always assigned by this
            // point because the thread is created before anything that can throw.
            ftpProgressBarTrd.Abort();

            if (ftpProgressBar.ProgressBar.InvokeRequired)
            {
                ftpProgressBar.ProgressBar.Invoke(new SetProgressCallback(UpdateFTPProgressbar), new object[] { 0 });
            }
            else
            {
                ftpProgressBar.ProgressBar.Value = 0;
            }        
        }
        
        /// <summary>
        /// Uploads the given local files over FTP. If NewDirectory is true, it first creates a
        /// directory named _NewFolderForminfo._NewFolder under the host text, adds that name to the
        /// lists, and uploads into it. Otherwise it uploads into selectedDirectory under the host.
        /// </summary>
        private void UploadFTPFiles(bool NewDirectory, string[] Files, string selectedDirectory)
        {
            try
            {
                ftpProgressBarTrd = new Thread(ProgressBarThreadTask);
                ftpProgressBarTrd.IsBackground = true;
                ftpProgressBarTrd.Start();

                if (NewDirectory)
                {
                    if (statusStrip1.InvokeRequired)
                    {
                        statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Creating new Directory" });
                    }
                    else
                    {
                        toolStripftpStatus.Text = "Creating new Directory";
                    }

                    request = (FtpWebRequest)WebRequest.Create(txtFTPHost.Text + @"/" + _NewFolderForminfo._NewFolder);
                    request.Method = WebRequestMethods.Ftp.MakeDirectory;
                    request.KeepAlive = true;
                    request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);

                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    // Briefly shows the server's reply to the directory creation, with line breaks
                    // removed, before it is replaced by "Directory created".
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { response.StatusDescription.Replace("\r\n", "") });
                    response.Close();

                    if (statusStrip1.InvokeRequired)
                    {
                        statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Directory created" });
                    }
                    else
                    {
                        toolStripftpStatus.Text = "Directory created";
                    }

                    if (DBFolderList.InvokeRequired)
                    {
                        DBFolderList.Invoke(new AddDBFolderItemCallback(AddDBFolderItem), new object[] { _NewFolderForminfo._NewFolder });
                    }
                    else
                    {
                        DBFolderList.Items.Add(_NewFolderForminfo._NewFolder);
                        cmbAutoload.Items.Add(_NewFolderForminfo._NewFolder);
                    }

                }

                // The temp staging folder is emptied and recreated on every run. The File.Copy
                // below does not overwrite, so a leftover file with the same name would make it
                // throw.
                if (Directory.Exists(Path.Combine(Path.GetTempPath(), "SiteSyncSetup")))
                {
                    Directory.Delete(Path.Combine(Path.GetTempPath(), "SiteSyncSetup"), true);
                }

                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SiteSyncSetup"));
                // Files are streamed in 2048-byte chunks; for example, a 5000-byte file is sent as
                // 2048, 2048 and 904 bytes, then Read returns 0 and the loop ends.
                int bytesSize = 2048;
                string uploadstatus = "Upload complete";

                foreach (string fpath in Files)
                {
                    var fname = Path.GetFileName(fpath);

                    if (statusStrip1.InvokeRequired)
                    {
                        statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Uploading file: "+fname });
                    }
                    else
                    {
                        toolStripftpStatus.Text = "Uploading file: " + fname;
                    }

                    if (NewDirectory)
                    {
                        request = (FtpWebRequest)WebRequest.Create(txtFTPHost.Text + @"/" + _NewFolderForminfo._NewFolder + "/" + fname);
                    }
                    else
                    {
                        request = (FtpWebRequest)WebRequest.Create(txtFTPHost.Text + @"/" + selectedDirectory + "/" + fname);
                    }
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.KeepAlive = true;
                    request.UseBinary = true;
                    request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);
                    
                    // Each upload reads a temp copy rather than the Config file itself.
                    System.IO.File.Copy(fpath, Path.Combine(Path.GetTempPath(), "SiteSyncSetup", fname));
                    FileInfo fileInf = new FileInfo(Path.Combine(Path.GetTempPath(), "SiteSyncSetup", fname));
                    byte[] buffer = new byte[bytesSize];

                    FileStream fs = fileInf.OpenRead();

                    // A failure on one file is reported and the loop continues with the next file.
                    // The final status reads "Upload failed" if any file failed, even if later
                    // files succeeded.
                    try
                    {
                        Stream rs = request.GetRequestStream();

                        int contentLen = fs.Read(buffer, 0, bytesSize);

                        while (contentLen != 0)
                        {
                            rs.Write(buffer, 0, contentLen);
                            contentLen = fs.Read(buffer, 0, bytesSize);
                        }

                        // Closing the request stream ends the transfer of this file.
                        rs.Close();
                        fs.Close();
                        
                    }
                    catch (Exception ex)
                    {
                        fs.Close();
                        request.Abort();
                        MessageBox.Show(ex.Message, "Upload Error");                        
                        uploadstatus = "Upload failed";
                    }
                }

                if (statusStrip1.InvokeRequired)
                {
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { uploadstatus });
                }
                else
                {
                    toolStripftpStatus.Text = uploadstatus;
                }
                
                MessageBox.Show(uploadstatus + ".", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                ftpProgressBarTrd.Abort();

                if (ftpProgressBar.ProgressBar.InvokeRequired)
                {
                    ftpProgressBar.ProgressBar.Invoke(new SetProgressCallback(UpdateFTPProgressbar), new object[] { 0 });
                }
                else
                {
                    ftpProgressBar.ProgressBar.Value = 0;
                }

                // Reset so the next Save New check starts from an empty name.
                _NewFolderForminfo._NewFolder = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Downloads every file listed in the given FTP directory URL into a fresh temp folder,
        /// then copies all of them into the local Config folder, overwriting files with the same
        /// name.
        /// </summary>
        private void DownloadFTPFiles(string selectedDirectory)
        {
            FtpWebResponse response = null;
            FileStream fs = null;

            try
            {
                ftpProgressBarTrd = new Thread(ProgressBarThreadTask);
                ftpProgressBarTrd.IsBackground = true;
                ftpProgressBarTrd.Start();

                // selectedDirectory is already a full URL, built by btnDBLoad_Click as host text +
                // "/" + folder.
                request = (FtpWebRequest)WebRequest.Create(selectedDirectory);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.KeepAlive = true;
                request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);

                response = (FtpWebResponse)request.GetResponse();

                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                string[] Files = reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                reader.Close();
                response.Close();

                if (Directory.Exists(Path.Combine(Path.GetTempPath(), "SiteSyncSetup")))
                {
                    Directory.Delete(Path.Combine(Path.GetTempPath(), "SiteSyncSetup"), true);
                }

                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SiteSyncSetup"));
                int bytesSize = 2048, chunks; byte[] buffer;

                foreach (string filename in Files)
                {
                    // Keeps only the part after the last "/", because some servers return names
                    // with a path prefix.
                    var fname = filename.Remove(0, filename.LastIndexOf('/') + 1);

                    if (statusStrip1.InvokeRequired)
                    {
                        statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Downloading file: " + fname });
                    }
                    else
                    {
                        toolStripftpStatus.Text = "Downloading file: " + fname;
                    }

                    // FileMode.Create truncates any file of the same name, although the staging
                    // folder was just emptied.
                    fs = new FileStream(Path.Combine(Path.GetTempPath(), "SiteSyncSetup", fname), FileMode.Create);

                    request = (FtpWebRequest)WebRequest.Create(selectedDirectory + "/" + fname);
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.KeepAlive = true;
                    request.UseBinary = true;
                    request.Credentials = new NetworkCredential(txtFTPUser.Text, txtFTPPassword.Text);

                    response = (FtpWebResponse)request.GetResponse();

                    Stream stream = response.GetResponseStream();

                    buffer = new byte[bytesSize];

                    // Reads until Read returns 0, the end of the download stream; each pass writes
                    // exactly the number of bytes just read.
                    chunks = stream.Read(buffer, 0, bytesSize);

                    while (chunks > 0)
                    {
                        fs.Write(buffer, 0, chunks);
                        chunks = stream.Read(buffer, 0, bytesSize);
                    }

                    response.Close();
                    stream.Close();

                    fs.Close();

                }

                // Config is touched only after every file has downloaded, so an exception during
                // any download jumps to the catch and leaves Config unchanged.
                string[] filestocopy = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "SiteSyncSetup"));

                foreach (string fpath in filestocopy)
                {
                    System.IO.File.Copy(fpath, Path.Combine(configpath, "Config", Path.GetFileName(fpath)), true);
                }

                if (statusStrip1.InvokeRequired)
                {
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Download complete" });
                }
                else
                {
                    toolStripftpStatus.Text = "Download complete";
                }

                MessageBox.Show("Download complete.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                _NewFolderForminfo._NewFolder = "";
            }
            catch (Exception ex)
            {
                // Closes whatever file stream and response were open when the failure happened.
                // Closing one that is already closed has no effect.
                if (fs != null) fs.Close();
                if (response != null) response.Close();
                MessageBox.Show(ex.Message.ToString());

                if (statusStrip1.InvokeRequired)
                {
                    statusStrip1.Invoke(new SetFTPStatusCallback(SetFTPStatusText), new object[] { "Download failed" });
                }
                else
                {
                    toolStripftpStatus.Text = "Download failed";
                }

            }

            // Runs after both success and failure to stop the animation thread and reset the bar
            // to 0.
            ftpProgressBarTrd.Abort();

            if (ftpProgressBar.ProgressBar.InvokeRequired)
            {
                ftpProgressBar.ProgressBar.Invoke(new SetProgressCallback(UpdateFTPProgressbar), new object[] { 0 });
            }
            else
            {
                ftpProgressBar.ProgressBar.Value = 0;
            }
        }

        /// <summary>
        /// Switches between local and FTP mode. Both lists are cleared either way. FTP mode
        /// disables the local path controls and the folder group until a directory listing
        /// succeeds, and local mode relists the folders under the current path at once.
        /// </summary>
        private void chkUseFTP_CheckedChanged(object sender, EventArgs e)
        {
            DBFolderList.Items.Clear();
            cmbAutoload.Items.Clear();
            if (chkUseFTP.Checked)
            {
                txtDBLocation.Enabled = false;
                btnDBBrowse.Enabled = false;
                lblDbNeworkLocation.Enabled = false;
                grpFTP.Enabled = true;
                gBoxDBFolder.Enabled = false;
            }
            else
            {
                txtDBLocation.Enabled = true;
                btnDBBrowse.Enabled = true;
                lblDbNeworkLocation.Enabled = true;
                grpFTP.Enabled = false;
                gBoxDBFolder.Enabled = true;

                // An empty path is skipped because GetDirectories throws on an empty string.
                if (txtDBLocation.Text != "")
                {
                    string[] strings = Directory.GetDirectories(txtDBLocation.Text);

                    if (strings.Length > 0)
                    {
                        string fname;
                        foreach (string fdir in strings)
                        {
                            fname = Path.GetFileName(fdir);
                            DBFolderList.Items.Add(fname);
                            cmbAutoload.Items.Add(fname);
                        }
                    }
                }

                // This only disables the buttons; selecting a folder in the list enables them
                // again.
                if (DBFolderList.Items.Count == 0)
                {
                    btnDBSave.Enabled = false;
                    btnDBLoad.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Called through Invoke so that it runs on the UI thread that owns the status strip.
        /// </summary>
        private void UpdateFTPProgressbar(int dataSent)
        {
            ftpProgressBar.Value = dataSent;
        }

        private void SetFTPStatusText(string text)
        {
            toolStripftpStatus.Text = text;
        }

        /// <summary>
        /// Keeps the list box and the autoload combo filled with the same names when items are
        /// added from a worker thread.
        /// </summary>
        private void AddDBFolderItem(string foldername)
        {
            DBFolderList.Items.Add(foldername);
            cmbAutoload.Items.Add(foldername);
        }

        private void SetBTNDBSaveEnabled(bool enable)
        {
            btnDBSave.Enabled = enable;
            btnDBLoad.Enabled = enable;
        }

        private void SetDBGroupEnabled(bool enable)
        {
            gBoxDBFolder.Enabled = enable;
        }

        /// <summary>
        /// Animates the bar as a repeating sweep: the value goes up by 1 every 50 ms and wraps from
        /// Maximum back to 0. With the default Maximum of 100, one full sweep takes about 5
        /// seconds. The loop never exits on its own, so it ends only when aborted or when the
        /// process exits, since it runs as a background thread.
        /// </summary>
        private void ProgressBarThreadTask()
        {            
            while (true)
            {
                int nextstep;
                if(ftpProgressBar.Value == ftpProgressBar.Maximum)
                {
                    nextstep = 0;
                }
                else
                {
                    nextstep = ftpProgressBar.Value + 1;
                }

                if (ftpProgressBar.ProgressBar.InvokeRequired)
                {
                    ftpProgressBar.ProgressBar.Invoke(new SetProgressCallback(UpdateFTPProgressbar), new object[] { nextstep });
                }
                else
                {
                    ftpProgressBar.ProgressBar.Value = nextstep;
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Any selection change enables both buttons. The Save and Load handlers still check
        /// SelectedIndex before using the selection.
        /// </summary>
        private void DBFolderList_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDBSave.Enabled = true;
            btnDBLoad.Enabled = true;
        }

        private void btnRefreshFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // In FTP mode the refresh lists the server's directories on a worker thread, as
                // Connect does.
                if (chkUseFTP.Checked)
                {
                    DBFolderList.Items.Clear();
                    cmbAutoload.Items.Clear();                    

                    ftpProcessingTrd = new Thread(() =>
                        {
                            GetFTPDirectories();                            
                        });
                    ftpProcessingTrd.IsBackground = true;
                    ftpProcessingTrd.Start();
                }
                else
                {
                    // Throws on an empty or missing path, and the catch below shows the message.
                    string[] strings = Directory.GetDirectories(txtDBLocation.Text);
                    DBFolderList.Items.Clear();
                    cmbAutoload.Items.Clear();

                    if (strings.Length > 0)
                    {
                        string fname;
                        foreach (string fdir in strings)
                        {
                            fname = Path.GetFileName(fdir);
                            DBFolderList.Items.Add(fname);
                            cmbAutoload.Items.Add(fname);
                        }
                    }

                    if (DBFolderList.Items.Count == 0)
                    {
                        btnDBSave.Enabled = false;
                        btnDBLoad.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets, changes or clears the startup password. The dialog edits
        /// _NewPasswordForminfo._NewPassword, and the file changes only if the value after the
        /// dialog differs from the snapshot taken before it opened.
        /// </summary>
        private void btnPassword_Click(object sender, EventArgs e)
        {
            try
            {
                string strcurrent = _NewPasswordForminfo._NewPassword;

                Form frmSetPassword = new SetPassword(_NewPasswordForminfo);
                frmSetPassword.ShowDialog();

                if (strcurrent != _NewPasswordForminfo._NewPassword)
                {
                    // An empty password deletes the ini file, so Load skips the login dialog on
                    // the next start.
                    if (_NewPasswordForminfo._NewPassword == "")
                    {
                        if (File.Exists(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini")))
                        {
                            File.Delete(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini"));
                        }
                    }
                    else
                    {
                        if (File.Exists(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini")))
                        {
                            File.Delete(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini"));
                        }

                        // Writes the same Base64 of UTF-16 bytes that Form1_Load decodes.
                        // WriteAllText throws DirectoryNotFoundException if the settings folder
                        // was never created, and the catch shows that message.
                        File.WriteAllText(Path.Combine(configpath, "SiteSyncSetup", "SiteSync.ini"), Convert.ToBase64String(Encoding.Unicode.GetBytes(_NewPasswordForminfo._NewPassword)));
                    }                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
