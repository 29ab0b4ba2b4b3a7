/*
 * Shows the files of one kind (camera tracks, background details or surface details) as a
 * scrollable grid of 15 live preview thumbnails and imports the one the user picks into the main
 * form. ConfigureMode must run before the form is shown: it sets the mode and calls PopulateForm.
 * PopulateForm lists and sorts the matching files, works out the page from the scroll bar, and
 * fills three parallel slot arrays: preview handle, file path and caption. The timer, paint,
 * activate and mouse-move handlers only redraw those handles. A slot click or the browse button
 * imports a file, sets DialogResult and hides the form; ClearLargeImages releases the handles on
 * each repopulate and on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Dialog listing camera tracks, background details or surface details
/// as thumbnail previews to pick from.
/// </summary>
public sealed class ThumbnailPickerForm : Form
{
    /// <summary>
    /// Target passed to MainForm.ImportTemplate and BreakpointApi.SetEnabled; ConfigureMode
    /// overwrites the initial 255.
    /// </summary>
    uint m_source = 255;
    /// <summary>
    /// Mode selector: 0 lists *.rcf, 1 or 3 list *.rbf, and any other value lists *.rsf.
    /// </summary>
    uint m_fileType;
    MainForm m_mainForm;
    /// <summary>
    /// While true, CheckedCaption and vScrollBar1_Scroll return at once, so programmatic changes to
    /// the checkbox or scroll bar do not write the registry or trigger a second repopulate.
    /// </summary>
    bool m_updating;
    /// <summary>
    /// One preview handle per slot from Core.Preview.Create; uint.MaxValue marks a slot with no
    /// preview, and such slots are skipped when drawing or releasing.
    /// </summary>
    uint[] m_LargePreview = new uint[15];
    /// <summary>
    /// Number of slots filled by the last PopulateForm, which always ends at 15; ClearLargeImages
    /// resets it to 0, after which clicks and draws are ignored.
    /// </summary>
    uint m_LargeImages;
    string[] m_templatePaths = new string[15];
    string[] m_templateCaptions = new string[15];
    /// <summary>
    /// One-shot flag: the first mouse move over the visible form after a repopulate forces a
    /// redraw, then clears the flag.
    /// </summary>
    bool m_checkSize = true;
    /// <summary>
    /// One-shot flag read by timerTick to switch from the 25 ms start-up interval to 200 ms after
    /// the first redraw.
    /// </summary>
    bool m_checkVisible;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pb1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.PictureBox pb3;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.PictureBox pb5;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.PictureBox pb7;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.PictureBox pb11;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.PictureBox pb13;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.PictureBox pb15;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.PictureBox pb17;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.PictureBox pb19;
    private System.Windows.Forms.Label label29;
    private System.Windows.Forms.PictureBox pb21;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.PictureBox pb23;
    private System.Windows.Forms.Button buttonBrowse;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.CheckBox Caption;
    private System.Windows.Forms.OpenFileDialog browseDialog;
    private System.Windows.Forms.Timer timerAnimation;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label labelSelect;
    private System.Windows.Forms.Button buttonAbout;
    private System.Windows.Forms.PictureBox pb9;
    private System.Windows.Forms.Label labelbr1;
    private System.Windows.Forms.Label labelot1;
    private System.Windows.Forms.PictureBox pb25;
    private System.Windows.Forms.Label labelot3;
    private System.Windows.Forms.PictureBox pb27;
    private System.Windows.Forms.Label labelot5;
    private System.Windows.Forms.PictureBox pb29;
    private System.Windows.Forms.VScrollBar vScrollBar1;

    public ThumbnailPickerForm(MainForm mainForm)
    {
        m_mainForm = mainForm;

        // Required for Windows Form Designer support
        InitializeComponent();

        // Together these make the form do all its painting in its own paint handling, which skips
        // the separate background erase.
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
    }

    /// <summary>
    /// Sets the window texts for the mode, restores the caption checkbox from the registry, returns
    /// to the first page and rebuilds the grid. Any fileType other than 1, 2 or 3, including 0,
    /// gets the camera-track texts.
    /// </summary>
    public void ConfigureMode(uint fileType, uint source)
    {
        m_fileType = fileType;
        m_source = source;
        // Keeps CheckedCaption from writing back the value that is about to be read from the
        // registry.
        m_updating = true;

        switch (m_fileType)
        {
            case 2:
                this.Text = "Surface Details";
                labelSelect.Text = "Select Surface Detail";
                Caption.Visible = false;
                buttonBrowse.Text = "No Caption";
                buttonCancel.Text = "Delete Detail";
                buttonAbout.Visible = false;
                break;
            case 1:
            case 3:
                this.Text = "Background Details";
                labelSelect.Text = "Background Details";
                Caption.Visible = false;
                buttonBrowse.Text = "No Caption";
                buttonCancel.Text = "Delete Detail";
                buttonAbout.Visible = false;
                break;
            default:
                this.Text = "Camera Track";
                labelSelect.Text = "Select Track or Custom Track";
                Caption.Visible = true;
                buttonBrowse.Text = "Tracks";
                buttonCancel.Text = "Delete";
                buttonAbout.Visible = true;
                break;
        }

        // The "racesim" registry value defaults to 1, so the box starts checked when nothing has
        // been stored; CheckedCaption writes it back as 1 or 0.
        if (AppHelper.ReadRegistryInt("racesim", 1) > 0)
        {
            Caption.Checked = true;
        }
        else
        {
            Caption.Checked = false;
        }

        // A new mode always starts on page 0; PopulateForm clamps this if there are fewer pages.
        vScrollBar1.Value = 0;
        m_updating = false;
        PopulateForm();
    }

    private void PopulateForm()
    {
        // Slots are in reading order, five per row across three rows, so pb23 is slot 8 because it
        // is fourth in the second row. Labels follow the same order, and the click and paint
        // handlers below use these indices.
        PictureBox[] pb = new PictureBox[15] { pb1, pb3, pb5, pb7, pb9, pb11, pb13, pb15, pb23, pb21, pb19, pb17, pb25, pb27, pb29 };
        Label[] lb = new Label[15] { label1, label3, label5, label7, labelbr1, label9, label11, label13, label31, label29, label27, label25, labelot1, labelot3, labelot5 };

        string filter;

        if (m_fileType == 0) //Camera
        {
            filter = "*.rcf";
        }
        else if (m_fileType == 1 || m_fileType == 3) //Details
        {
            filter = "*.rbf";
        }
        else //Surface
        {
            filter = "*.rsf";
        }

        Cursor.Current = Cursors.WaitCursor;

        // All three modes read from the "background" data folder; sorting gives each page a stable
        // order between repopulates.
        string[] file = Directory.GetFiles(AppHelper.GetDataFolder("background"), filter);
        Array.Sort(file);
        int detailCount = file.Length;
        // The old flag value is saved so a call made while ConfigureMode already holds the flag
        // does not clear it early; it is restored after the scroll bar is adjusted.
        bool updated = m_updating;
        m_updating = true;

        // Index of the last 15-item page. For example, 31 files gives 30/15 = 2, so pages 0 to 2.
        // With 0 files, -1/15 truncates to 0, which hides the scroll bar.
        int maxVal = (detailCount - 1) / 15;

        if (maxVal == 0)
        {
            vScrollBar1.Visible = false;
        }
        else
        {
            vScrollBar1.Visible = true;
        }

        // Pulls the current page back inside the new range before Maximum is lowered, for example
        // when the mode changes to one with fewer files.
        if (vScrollBar1.Value > maxVal)
        {
            vScrollBar1.Value = maxVal;
        }
        vScrollBar1.Maximum = maxVal;

        // The last page is shifted back so it still shows 15 items. With 31 files on page 2, 30 +
        // 15 > 31, so the start becomes 16 and files 16 to 30 are shown. With fewer than 15 files,
        // the start goes negative and is clamped to 0.
        int firstIndex = vScrollBar1.Value * 15;
        if ((firstIndex + 15) > detailCount)
        {
            firstIndex = detailCount - 15;
        }
        if (firstIndex < 0)
        {
            firstIndex = 0;
        }

        m_updating = updated;

        // Old handles must be released before new ones are created for the same picture boxes.
        ClearLargeImages();
        m_LargeImages = 0;

        int i = 0;
        // Runs until all 15 slots are assigned. A file that fails to load uses up a position but
        // not a slot, so later files move up. Positions past the end of the list become disabled,
        // empty slots.
        while (m_LargeImages < 15)
        {
            int pos = i + firstIndex;

            if (pos < file.Length && pos >= 0)
            {
                string path = file[pos];
                if (Core.FileIo.Load(path, 255, 1) >= 0)
                {
                    pb[m_LargeImages].Enabled = true;
                    lb[m_LargeImages].Enabled = true;
                    // The preview is created after Core.FileIo.Load succeeds and before Close, and
                    // it is bound to the picture box's window handle and size.
                    m_LargePreview[m_LargeImages] = Core.Preview.Create(pb[m_LargeImages].Handle, (uint)pb[m_LargeImages].Width, (uint)pb[m_LargeImages].Height);
                    Core.FileIo.Close();
                    string module = Path.GetFileNameWithoutExtension(path);
                    module = module.Trim();
                    // Builds the caption from the file name. For a "csdr" name of at least 12
                    // characters, the first 12 are dropped, then every "csd" is removed and the
                    // result trimmed. For example, "csd Hill_Climb" becomes "Hill Climb". Outside
                    // camera mode it is shown as "Camera Track - Hill Climb".
                    if (module.StartsWith("csd"))
                    {
                        string tagtype = "Camera Track";
                        if (module.StartsWith("csdr") && module.Length >= 12)
                        {
                            module = module.Substring(12);
                        }
                        module = module.Replace("csd", string.Empty);
                        module = module.Trim();
                        if (m_fileType != 0)
                        {
                            module = tagtype + " - " + module;
                        }
                    }
                    else if (module.StartsWith("bgd"))
                    {
                        string tagtype = "Background Detail";
                        // Same rule for background names: a "bgdrx" name of at least 9 characters
                        // loses its first 9, then every "bgd" is removed. The type prefix is added
                        // only when not in background mode.
                        if (module.StartsWith("bgdrx") && module.Length >= 9)
                        {
                            module = module.Substring(9);
                        }
                        module = module.Replace("bgd", string.Empty);
                        module = module.Trim();
                        if (m_fileType != 1 && m_fileType != 3)
                        {
                            module = tagtype + " - " + module;
                        }
                    }
                    module = module.Replace('_', ' ');
                    module = module.Replace("xxx", "???");
                    lb[m_LargeImages].Text = module;
                    m_templateCaptions[m_LargeImages] = module;
                    m_templatePaths[m_LargeImages] = path;
                    m_LargeImages++;
                }
            }
            else
            {
                // Disabled controls raise no Click events, so clicks on empty slots never reach
                // LoadLargeTrack.
                pb[m_LargeImages].Enabled = false;
                lb[m_LargeImages].Enabled = false;
                m_LargePreview[m_LargeImages] = uint.MaxValue;
                lb[m_LargeImages].Text = "";
                m_templateCaptions[m_LargeImages] = "";
                m_templatePaths[m_LargeImages] = "";
                m_LargeImages++;
            }
            i++;
        }
        UpdateLargeImages();

        Cursor.Current = Cursors.Default;
        // Restarts the fast 25 ms interval; the first tick sees m_checkVisible and drops it to 200
        // ms.
        timerAnimation.Interval = 25;

        m_checkSize = true;
        m_checkVisible = true;
    }

    private void UpdateLargeImages()
    {
        for (uint i = 0; i < m_LargeImages; i++)
        {
            UpdateLargeImage(i);
        }
    }

    /// <summary>
    /// Draws one slot's preview, skipping slots past the filled count and slots with no handle.
    /// </summary>
    private void UpdateLargeImage(uint image)
    {
        if (image >= m_LargeImages) { return; }
        if (m_LargePreview[image] != uint.MaxValue)
        {
            Core.Preview.Draw(m_LargePreview[image]);
        }
    }

    /// <summary>
    /// Stops the timer and processes pending messages before releasing the handles, then puts the
    /// timer back to its earlier state, so no draw runs in the middle of a release.
    /// </summary>
    private void ClearLargeImages()
    {
        bool updateTimer = timerAnimation.Enabled;
        timerAnimation.Enabled = false;
        Application.DoEvents();
        for (uint i = 0; i < m_LargeImages; i++)
        {
            if (m_LargePreview[i] != uint.MaxValue)
            {
                Core.Preview.Release(m_LargePreview[i]);
                m_LargePreview[i] = uint.MaxValue;
            }
        }
        m_LargeImages = 0;
        timerAnimation.Enabled = updateTimer;
    }

    private void FormLoad(object sender, EventArgs e)
    {
        timerAnimation.Enabled = true;
    }

    /// <summary>
    /// Opens the help link. Cancelling the event keeps the form from entering its default
    /// click-for-help mode.
    /// </summary>
    private void HelpClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        AppHelper.OpenLink(ResourceStrings.LoadStringResource(1183599674));
        e.Cancel = true;
    }

    /// <summary>
    /// Lets the user pick a file outside the grid. A file that loads is closed and imported with
    /// ImportTemplate. In camera mode, a file that does not load is opened as a whole project
    /// instead.
    /// </summary>
    private void buttonBrowseClick(object sender, EventArgs e)
    {
        if (m_fileType == 0) //Camera
        {
            browseDialog.Title = "Load Camera Track";
            browseDialog.Filter = "Camera Tracks (*.RCF)|*.RCF";
            browseDialog.FilterIndex = 0;
            browseDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183588203));

        }
        else if (m_fileType == 1 || m_fileType == 3) //Background
        {
            browseDialog.Title = "Load Detail Object";
            browseDialog.Filter = "Background Details (*.RBF)|*.RBF";
            browseDialog.FilterIndex = 0;
            browseDialog.InitialDirectory = AppHelper.GetDataFolder("background");
        }
        else //Surface
        {
            browseDialog.Title = "Load Detail Object";
            browseDialog.Filter = "Surface Details (*.RSF)|*.RSF";
            browseDialog.FilterIndex = 0;
            browseDialog.InitialDirectory = AppHelper.GetDataFolder("background");
        }
        browseDialog.Multiselect = false;
        browseDialog.CheckFileExists = true;
        browseDialog.FileName = "";
        if (browseDialog.ShowDialog() == DialogResult.Cancel || browseDialog.FileName.Length == 0)
        {
            return;
        }
        Cursor.Current = Cursors.WaitCursor;
        // A non-negative result only confirms the file loads; the import itself happens later
        // through ImportTemplate.
        int result = Core.FileIo.Load(browseDialog.FileName, 255, 0);
        bool openedAsProject = false;
        if (result >= 0)
        {
            Core.FileIo.Close();
        }
        else if (m_fileType == 0)
        {
            result = Core.BusyState.Open(browseDialog.FileName);
            openedAsProject = true;
        }
        Cursor.Current = Cursors.Default;

        // A negative result reports the error and stops, and clears the current file if a project
        // open was attempted. A positive result is reported but the flow continues.
        if (result < 0) //Corrupt File
        {
            Core.ErrorReporter.ReportLastError();
            if (openedAsProject == true)
            {
                m_mainForm.SetCurrentFile(string.Empty);
            }

            return;
        }
        else if (result > 0)
        {
            Core.ErrorReporter.ReportLastError();
        }
        if (openedAsProject == true)
        {
            // Results 92 and 93 from the project open set only the file name; any other result
            // sets the current file.
            if (result == 92 || result == 93)
            {
                m_mainForm.SetCurrentFileName(browseDialog.FileName, true);
            }
            else
            {
                m_mainForm.SetCurrentFile(browseDialog.FileName);
            }

            // The project path replaces ImportTemplate: it finishes the open, reloads nodes and
            // entries, marks the project unmodified and rewinds to time 0.
            Core.BusyState.Finish();
            m_mainForm.ReloadNodes(255);
            m_mainForm.ReloadEntryList(uint.MaxValue);
            m_mainForm.SetModified(false);
            m_mainForm.CurrentTime = 0;
            m_mainForm.RefreshView();
        }
        else if (m_mainForm.ImportTemplate(browseDialog.FileName, m_source) < 0) //Corrupt Camera-Track File
        {
            return;
        }

        if (m_fileType == 0)
        {
            // A file name containing "CASC" in any case sets AutoReadme. The readme dialog is
            // shown only if the "autoreadme" registry value, which defaults to 1, is above 0.
            bool autoReadme = false;
            if (browseDialog.FileName.ToUpper().Contains("CASC"))
            {
                autoReadme = true;
            }

            if (AppHelper.ReadRegistryInt("autoreadme", 1) > 0)
            {
                if (autoReadme)
                {
                    DispReadMe();
                }
            }
            Core.AutoReadme = autoReadme;
        }
        else
        {
            Core.AutoReadme = false;
        }

        // The form is hidden rather than closed, so it can be configured and shown again; its
        // preview handles stay alive until the next repopulate or close.
        DialogResult = DialogResult.OK;
        this.Hide();
    }

    /// <summary>
    /// The caller sees Cancel, whatever caption ConfigureMode gave this button, and AutoReadme is
    /// cleared.
    /// </summary>
    private void buttonCancelClick(object sender, EventArgs e)
    {
        Core.AutoReadme = false;
        DialogResult = DialogResult.Cancel;
        this.Hide();
    }

    /// <summary>
    /// Stops drawing and releases all preview handles. A user close with no result yet is routed
    /// through the cancel path, so AutoReadme and DialogResult get the same values as the cancel
    /// button gives.
    /// </summary>
    private void ThumbnailPickerFormClosed(object sender, FormClosedEventArgs e)
    {
        timerAnimation.Enabled = false;
        Application.DoEvents();
        ClearLargeImages();
        if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.None)
        {
            buttonCancelClick(sender, null);
        }
    }

    private void CheckedCaption(object sender, EventArgs e)
    {
        if (m_updating) { return; }
        if (Caption.Checked)
        {
            AppHelper.WriteRegistryInt("racesim", 1);
        }
        else
        {
            AppHelper.WriteRegistryInt("racesim", 0);
        }
    }

    /// <summary>
    /// Redraws every filled slot on each tick while the form and the first picture box are visible.
    /// The first such tick after a repopulate also slows the timer from 25 to 200 ms.
    /// </summary>
    private void timerTick(object sender, EventArgs e)
    {
        if (this.Visible && pb1.Visible)
        {
            if (m_checkVisible == true)
            {
                m_checkVisible = false;
                timerAnimation.Interval = 200;
                UpdateLargeImages();
            }
            else
            {
                UpdateLargeImages();
            }
        }
    }

    private void MouseMoveChk(object sender, MouseEventArgs e)
    {
        if (m_checkSize == true)
        {
            if (this.Visible == true)
            {
                m_checkSize = false;
                UpdateLargeImages();
            }
        }
    }

    private void PaintChk(object sender, PaintEventArgs e)
    {
        UpdateLargeImages();
    }

    /// <summary>
    /// Imports the file in slot pos and closes the picker with OK. If the import returns a negative
    /// value, the form stays open with no result set. Mode 1, but not 3, first enables the source
    /// through BreakpointApi.
    /// </summary>
    private void LoadLargeTrack(uint pos)
    {
        if (pos >= m_LargeImages) { return; }
        if (m_fileType == 1)
        {
            Core.BreakpointApi.SetEnabled(m_source, 1);
        }
        if (m_mainForm.ImportTemplate(m_templatePaths[pos], m_source) < 0)
        {
            return;
        }
        if (m_fileType == 0)
        {
            bool autoReadme = false;
            // Here the "CASC" check uses the slot caption, not the path as in buttonBrowseClick.
            if (m_templateCaptions[pos].ToUpper().Contains("CASC"))
            {
                autoReadme = true;
            }

            if (AppHelper.ReadRegistryInt("autoreadme", 1) > 0)
            {
                if (autoReadme)
                {
                    DispReadMe();
                }
            }
            Core.AutoReadme = autoReadme;
        }
        else
        {
            Core.AutoReadme = false;
        }

        DialogResult = DialogResult.OK;
        this.Hide();
    }

    /// <summary>
    /// Each picture box and label click handler passes the slot index its control has in the
    /// PopulateForm arrays.
    /// </summary>
    private void pb1_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(0);
    }

    private void pb3_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(1);
    }

    private void pb5_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(2);
    }

    private void pb7_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(3);
    }

    private void pb9_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(4);
    }

    private void pb11_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(5);
    }

    private void pb13_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(6);
    }

    private void pb15_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(7);
    }

    private void pb23_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(8);
    }

    private void pb21_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(9);
    }

    private void pb19_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(10);
    }

    private void pb17_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(11);
    }

    private void pb25_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(12);
    }

    private void pb27_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(13);
    }

    private void pb29_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(14);
    }

    private void label1_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(0);
    }

    private void label3_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(1);
    }

    private void label5_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(2);
    }

    private void label7_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(3);
    }

    private void labelbr1_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(4);
    }

    private void label9_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(5);
    }

    private void label11_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(6);
    }

    private void label13_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(7);
    }

    private void label31_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(8);
    }

    private void label29_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(9);
    }

    private void label27_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(10);
    }

    private void label25_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(11);
    }

    private void labelot1_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(12);
    }

    private void labelot3_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(13);
    }

    private void labelot5_Click(object sender, EventArgs e)
    {
        LoadLargeTrack(14);
    }

    /// <summary>
    /// Each picture box repaints only its own slot; slot order matches the click handlers.
    /// </summary>
    private void pb1_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(0);
    }

    private void pb3_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(1);
    }

    private void pb5_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(2);
    }

    private void pb7_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(3);
    }

    private void pb9_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(4);
    }

    private void pb11_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(5);
    }

    private void pb13_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(6);
    }

    private void pb15_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(7);
    }

    private void pb23_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(8);
    }

    private void pb21_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(9);
    }

    private void pb19_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(10);
    }

    private void pb17_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(11);
    }

    private void pb25_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(12);
    }

    private void pb27_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(13);
    }

    private void pb29_Paint(object sender, PaintEventArgs e)
    {
        UpdateLargeImage(14);
    }

    private void buttonAboutClick(object sender, EventArgs e)
    {
        DispReadMe();
    }

    /// <summary>
    /// Shows the welcome form modally as an owned form of this picker, then disposes it.
    /// </summary>
    private void DispReadMe()
    {
        WelcomeForm welcomeForm = new WelcomeForm();
        this.AddOwnedForm(welcomeForm);
        welcomeForm.ShowDialog();
        this.RemoveOwnedForm(welcomeForm);
        welcomeForm.Dispose();
    }

    private void FormActivated(object sender, EventArgs e)
    {
        UpdateLargeImages();
    }

    /// <summary>
    /// Only scroll-bar moves made by the user rebuild the page. Because LargeChange is 1, each step
    /// moves exactly one page of 15.
    /// </summary>
    private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
    {
        if (m_updating) { return; }

        PopulateForm();
    }

    /// <summary>
    /// Disposes the designer container, which holds the timer and tooltip; preview handles are
    /// released by ClearLargeImages, not here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: picture boxes are 180x120, in columns at x 12, 198, 384, 570 and 756 and
    /// rows at y 40, 187 and 334, each with a label below. The timer starts enabled at 25 ms, and
    /// the scroll bar starts with Maximum 0. Texts set here are overwritten by ConfigureMode and
    /// PopulateForm.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbnailPickerForm));
        this.pb1 = new System.Windows.Forms.PictureBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.pb3 = new System.Windows.Forms.PictureBox();
        this.label5 = new System.Windows.Forms.Label();
        this.pb5 = new System.Windows.Forms.PictureBox();
        this.label7 = new System.Windows.Forms.Label();
        this.pb7 = new System.Windows.Forms.PictureBox();
        this.label9 = new System.Windows.Forms.Label();
        this.pb11 = new System.Windows.Forms.PictureBox();
        this.label11 = new System.Windows.Forms.Label();
        this.pb13 = new System.Windows.Forms.PictureBox();
        this.label13 = new System.Windows.Forms.Label();
        this.pb15 = new System.Windows.Forms.PictureBox();
        this.label25 = new System.Windows.Forms.Label();
        this.pb17 = new System.Windows.Forms.PictureBox();
        this.label27 = new System.Windows.Forms.Label();
        this.pb19 = new System.Windows.Forms.PictureBox();
        this.label29 = new System.Windows.Forms.Label();
        this.pb21 = new System.Windows.Forms.PictureBox();
        this.label31 = new System.Windows.Forms.Label();
        this.pb23 = new System.Windows.Forms.PictureBox();
        this.buttonBrowse = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.Caption = new System.Windows.Forms.CheckBox();
        this.browseDialog = new System.Windows.Forms.OpenFileDialog();
        this.timerAnimation = new System.Windows.Forms.Timer(this.components);
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.buttonAbout = new System.Windows.Forms.Button();
        this.pb9 = new System.Windows.Forms.PictureBox();
        this.labelbr1 = new System.Windows.Forms.Label();
        this.labelot1 = new System.Windows.Forms.Label();
        this.pb25 = new System.Windows.Forms.PictureBox();
        this.labelot3 = new System.Windows.Forms.Label();
        this.pb27 = new System.Windows.Forms.PictureBox();
        this.labelot5 = new System.Windows.Forms.Label();
        this.pb29 = new System.Windows.Forms.PictureBox();
        this.labelSelect = new System.Windows.Forms.Label();
        this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
        ((System.ComponentModel.ISupportInitialize)(this.pb1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb11)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb13)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb15)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb17)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb19)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb21)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb23)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb9)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb25)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb27)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb29)).BeginInit();
        this.SuspendLayout();
        //
        // pb1
        //
        this.pb1.BackColor = System.Drawing.Color.Black;
        this.pb1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb1.Location = new System.Drawing.Point(12, 40);
        this.pb1.Name = ResourceStrings.LoadStringResource(1183600360);
        this.pb1.Size = new System.Drawing.Size(180, 120);
        this.pb1.TabIndex = 20;
        this.pb1.TabStop = false;
        this.toolTip.SetToolTip(this.pb1, ResourceStrings.LoadStringResource(1183600134));
        this.pb1.Click += new System.EventHandler(this.pb1_Click);
        this.pb1.Paint += new System.Windows.Forms.PaintEventHandler(this.pb1_Paint);
        //
        // label1
        //
        this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label1.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label1.Location = new System.Drawing.Point(12, 163);
        this.label1.Name = ResourceStrings.LoadStringResource(1183600159);
        this.label1.Size = new System.Drawing.Size(180, 15);
        this.label1.TabIndex = 21;
        this.label1.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label1, ResourceStrings.LoadStringResource(1183600134));
        this.label1.Click += new System.EventHandler(this.label1_Click);
        //
        // label3
        //
        this.label3.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label3.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label3.Location = new System.Drawing.Point(198, 163);
        this.label3.Name = ResourceStrings.LoadStringResource(1183600174);
        this.label3.Size = new System.Drawing.Size(180, 15);
        this.label3.TabIndex = 23;
        this.label3.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label3, ResourceStrings.LoadStringResource(1183600134));
        this.label3.Click += new System.EventHandler(this.label3_Click);
        //
        // pb3
        //
        this.pb3.BackColor = System.Drawing.Color.Black;
        this.pb3.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb3.Location = new System.Drawing.Point(198, 40);
        this.pb3.Name = ResourceStrings.LoadStringResource(1183600177);
        this.pb3.Size = new System.Drawing.Size(180, 120);
        this.pb3.TabIndex = 22;
        this.pb3.TabStop = false;
        this.toolTip.SetToolTip(this.pb3, ResourceStrings.LoadStringResource(1183600134));
        this.pb3.Click += new System.EventHandler(this.pb3_Click);
        this.pb3.Paint += new System.Windows.Forms.PaintEventHandler(this.pb3_Paint);
        //
        // label5
        //
        this.label5.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label5.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label5.Location = new System.Drawing.Point(384, 163);
        this.label5.Name = ResourceStrings.LoadStringResource(1183600207);
        this.label5.Size = new System.Drawing.Size(180, 15);
        this.label5.TabIndex = 25;
        this.label5.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label5, ResourceStrings.LoadStringResource(1183600134));
        this.label5.Click += new System.EventHandler(this.label5_Click);
        //
        // pb5
        //
        this.pb5.BackColor = System.Drawing.Color.Black;
        this.pb5.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb5.Location = new System.Drawing.Point(384, 40);
        this.pb5.Name = ResourceStrings.LoadStringResource(1183600222);
        this.pb5.Size = new System.Drawing.Size(180, 120);
        this.pb5.TabIndex = 24;
        this.pb5.TabStop = false;
        this.toolTip.SetToolTip(this.pb5, ResourceStrings.LoadStringResource(1183600134));
        this.pb5.Click += new System.EventHandler(this.pb5_Click);
        this.pb5.Paint += new System.Windows.Forms.PaintEventHandler(this.pb5_Paint);
        //
        // label7
        //
        this.label7.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label7.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label7.Location = new System.Drawing.Point(570, 163);
        this.label7.Name = ResourceStrings.LoadStringResource(1183600236);
        this.label7.Size = new System.Drawing.Size(180, 15);
        this.label7.TabIndex = 27;
        this.label7.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label7, ResourceStrings.LoadStringResource(1183600134));
        this.label7.Click += new System.EventHandler(this.label7_Click);
        //
        // pb7
        //
        this.pb7.BackColor = System.Drawing.Color.Black;
        this.pb7.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb7.Location = new System.Drawing.Point(570, 40);
        this.pb7.Name = ResourceStrings.LoadStringResource(1183600255);
        this.pb7.Size = new System.Drawing.Size(180, 120);
        this.pb7.TabIndex = 26;
        this.pb7.TabStop = false;
        this.toolTip.SetToolTip(this.pb7, ResourceStrings.LoadStringResource(1183600134));
        this.pb7.Click += new System.EventHandler(this.pb7_Click);
        this.pb7.Paint += new System.Windows.Forms.PaintEventHandler(this.pb7_Paint);
        //
        // label9
        //
        this.label9.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label9.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label9.Location = new System.Drawing.Point(12, 310);
        this.label9.Name = ResourceStrings.LoadStringResource(1183596941);
        this.label9.Size = new System.Drawing.Size(180, 15);
        this.label9.TabIndex = 31;
        this.label9.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label9, ResourceStrings.LoadStringResource(1183600134));
        this.label9.Click += new System.EventHandler(this.label9_Click);
        //
        // pb11
        //
        this.pb11.BackColor = System.Drawing.Color.Black;
        this.pb11.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb11.Location = new System.Drawing.Point(12, 187);
        this.pb11.Name = ResourceStrings.LoadStringResource(1183596956);
        this.pb11.Size = new System.Drawing.Size(180, 120);
        this.pb11.TabIndex = 30;
        this.pb11.TabStop = false;
        this.toolTip.SetToolTip(this.pb11, ResourceStrings.LoadStringResource(1183600134));
        this.pb11.Click += new System.EventHandler(this.pb11_Click);
        this.pb11.Paint += new System.Windows.Forms.PaintEventHandler(this.pb11_Paint);
        //
        // label11
        //
        this.label11.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label11.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label11.Location = new System.Drawing.Point(198, 310);
        this.label11.Name = ResourceStrings.LoadStringResource(1183596970);
        this.label11.Size = new System.Drawing.Size(180, 15);
        this.label11.TabIndex = 33;
        this.label11.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label11, ResourceStrings.LoadStringResource(1183600134));
        this.label11.Click += new System.EventHandler(this.label11_Click);
        //
        // pb13
        //
        this.pb13.BackColor = System.Drawing.Color.Black;
        this.pb13.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb13.Location = new System.Drawing.Point(198, 187);
        this.pb13.Name = ResourceStrings.LoadStringResource(1183596989);
        this.pb13.Size = new System.Drawing.Size(180, 120);
        this.pb13.TabIndex = 32;
        this.pb13.TabStop = false;
        this.toolTip.SetToolTip(this.pb13, ResourceStrings.LoadStringResource(1183600134));
        this.pb13.Click += new System.EventHandler(this.pb13_Click);
        this.pb13.Paint += new System.Windows.Forms.PaintEventHandler(this.pb13_Paint);
        //
        // label13
        //
        this.label13.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label13.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label13.Location = new System.Drawing.Point(384, 310);
        this.label13.Name = ResourceStrings.LoadStringResource(1183597003);
        this.label13.Size = new System.Drawing.Size(180, 15);
        this.label13.TabIndex = 35;
        this.label13.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label13, ResourceStrings.LoadStringResource(1183600134));
        this.label13.Click += new System.EventHandler(this.label13_Click);
        //
        // pb15
        //
        this.pb15.BackColor = System.Drawing.Color.Black;
        this.pb15.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb15.Location = new System.Drawing.Point(384, 187);
        this.pb15.Name = ResourceStrings.LoadStringResource(1183597018);
        this.pb15.Size = new System.Drawing.Size(180, 120);
        this.pb15.TabIndex = 34;
        this.pb15.TabStop = false;
        this.toolTip.SetToolTip(this.pb15, ResourceStrings.LoadStringResource(1183600134));
        this.pb15.Click += new System.EventHandler(this.pb15_Click);
        this.pb15.Paint += new System.Windows.Forms.PaintEventHandler(this.pb15_Paint);
        //
        // label25
        //
        this.label25.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label25.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label25.Location = new System.Drawing.Point(198, 457);
        this.label25.Name = ResourceStrings.LoadStringResource(1183597032);
        this.label25.Size = new System.Drawing.Size(180, 15);
        this.label25.TabIndex = 43;
        this.label25.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label25.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label25, ResourceStrings.LoadStringResource(1183600134));
        this.label25.Click += new System.EventHandler(this.label25_Click);
        //
        // pb17
        //
        this.pb17.BackColor = System.Drawing.Color.Black;
        this.pb17.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb17.Location = new System.Drawing.Point(198, 334);
        this.pb17.Name = ResourceStrings.LoadStringResource(1183597048);
        this.pb17.Size = new System.Drawing.Size(180, 120);
        this.pb17.TabIndex = 42;
        this.pb17.TabStop = false;
        this.toolTip.SetToolTip(this.pb17, ResourceStrings.LoadStringResource(1183600134));
        this.pb17.Click += new System.EventHandler(this.pb17_Click);
        this.pb17.Paint += new System.Windows.Forms.PaintEventHandler(this.pb17_Paint);
        //
        // label27
        //
        this.label27.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label27.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label27.Location = new System.Drawing.Point(12, 457);
        this.label27.Name = ResourceStrings.LoadStringResource(1183596823);
        this.label27.Size = new System.Drawing.Size(180, 15);
        this.label27.TabIndex = 41;
        this.label27.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label27.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label27, ResourceStrings.LoadStringResource(1183600134));
        this.label27.Click += new System.EventHandler(this.label27_Click);
        //
        // pb19
        //
        this.pb19.BackColor = System.Drawing.Color.Black;
        this.pb19.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb19.Location = new System.Drawing.Point(12, 334);
        this.pb19.Name = ResourceStrings.LoadStringResource(1183596839);
        this.pb19.Size = new System.Drawing.Size(180, 120);
        this.pb19.TabIndex = 40;
        this.pb19.TabStop = false;
        this.toolTip.SetToolTip(this.pb19, ResourceStrings.LoadStringResource(1183600134));
        this.pb19.Click += new System.EventHandler(this.pb19_Click);
        this.pb19.Paint += new System.Windows.Forms.PaintEventHandler(this.pb19_Paint);
        //
        // label29
        //
        this.label29.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label29.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label29.Location = new System.Drawing.Point(756, 310);
        this.label29.Name = ResourceStrings.LoadStringResource(1183596850);
        this.label29.Size = new System.Drawing.Size(180, 15);
        this.label29.TabIndex = 39;
        this.label29.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label29.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label29, ResourceStrings.LoadStringResource(1183600134));
        this.label29.Click += new System.EventHandler(this.label29_Click);
        //
        // pb21
        //
        this.pb21.BackColor = System.Drawing.Color.Black;
        this.pb21.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb21.Location = new System.Drawing.Point(756, 187);
        this.pb21.Name = ResourceStrings.LoadStringResource(1183596866);
        this.pb21.Size = new System.Drawing.Size(180, 120);
        this.pb21.TabIndex = 38;
        this.pb21.TabStop = false;
        this.toolTip.SetToolTip(this.pb21, ResourceStrings.LoadStringResource(1183600134));
        this.pb21.Click += new System.EventHandler(this.pb21_Click);
        this.pb21.Paint += new System.Windows.Forms.PaintEventHandler(this.pb21_Paint);
        //
        // label31
        //
        this.label31.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label31.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label31.Location = new System.Drawing.Point(570, 310);
        this.label31.Name = ResourceStrings.LoadStringResource(1183596881);
        this.label31.Size = new System.Drawing.Size(180, 15);
        this.label31.TabIndex = 37;
        this.label31.Text = ResourceStrings.LoadStringResource(1183601964);
        this.label31.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.label31, ResourceStrings.LoadStringResource(1183600134));
        this.label31.Click += new System.EventHandler(this.label31_Click);
        //
        // pb23
        //
        this.pb23.BackColor = System.Drawing.Color.Black;
        this.pb23.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb23.Location = new System.Drawing.Point(570, 187);
        this.pb23.Name = ResourceStrings.LoadStringResource(1183596896);
        this.pb23.Size = new System.Drawing.Size(180, 120);
        this.pb23.TabIndex = 36;
        this.pb23.TabStop = false;
        this.toolTip.SetToolTip(this.pb23, ResourceStrings.LoadStringResource(1183600134));
        this.pb23.Click += new System.EventHandler(this.pb23_Click);
        this.pb23.Paint += new System.Windows.Forms.PaintEventHandler(this.pb23_Paint);
        //
        // buttonBrowse
        //
        this.buttonBrowse.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.buttonBrowse.Location = new System.Drawing.Point(341, 499);
        this.buttonBrowse.Name = ResourceStrings.LoadStringResource(1183596926);
        this.buttonBrowse.Size = new System.Drawing.Size(125, 27);
        this.buttonBrowse.TabIndex = 44;
        this.buttonBrowse.Text = ResourceStrings.LoadStringResource(1183596686);
        this.toolTip.SetToolTip(this.buttonBrowse, ResourceStrings.LoadStringResource(1183596702));
        this.buttonBrowse.UseVisualStyleBackColor = true;
        this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowseClick);
        //
        // buttonCancel
        //
        this.buttonCancel.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.buttonCancel.Location = new System.Drawing.Point(485, 499);
        this.buttonCancel.Name = ResourceStrings.LoadStringResource(1183618679);
        this.buttonCancel.Size = new System.Drawing.Size(125, 27);
        this.buttonCancel.TabIndex = 45;
        this.buttonCancel.Text = "Delete Detail";
        this.toolTip.SetToolTip(this.buttonCancel, ResourceStrings.LoadStringResource(1183596714));
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancelClick);
        //
        // Caption
        //
        this.Caption.AutoSize = true;
        this.Caption.Location = new System.Drawing.Point(15, 505);
        this.Caption.Name = ResourceStrings.LoadStringResource(1183596740);
        this.Caption.Size = new System.Drawing.Size(183, 17);
        this.Caption.TabIndex = 46;
        this.Caption.Text = ResourceStrings.LoadStringResource(1183596753);
        this.toolTip.SetToolTip(this.Caption, ResourceStrings.LoadStringResource(1183596794));
        this.Caption.UseVisualStyleBackColor = true;
        this.Caption.CheckedChanged += new System.EventHandler(this.CheckedCaption);
        //
        // timerAnimation
        //
        this.timerAnimation.Enabled = true;
        this.timerAnimation.Interval = 25;
        this.timerAnimation.Tick += new System.EventHandler(this.timerTick);
        //
        // buttonAbout
        //
        this.buttonAbout.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.buttonAbout.Location = new System.Drawing.Point(756, 499);
        this.buttonAbout.Name = ResourceStrings.LoadStringResource(1183596576);
        this.buttonAbout.Size = new System.Drawing.Size(177, 27);
        this.buttonAbout.TabIndex = 48;
        this.buttonAbout.Text = ResourceStrings.LoadStringResource(1183596604);
        this.toolTip.SetToolTip(this.buttonAbout, ResourceStrings.LoadStringResource(1183596714));
        this.buttonAbout.UseVisualStyleBackColor = true;
        this.buttonAbout.Click += new System.EventHandler(this.buttonAboutClick);
        //
        // pb9
        //
        this.pb9.BackColor = System.Drawing.Color.Black;
        this.pb9.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb9.Location = new System.Drawing.Point(756, 40);
        this.pb9.Name = ResourceStrings.LoadStringResource(1183596638);
        this.pb9.Size = new System.Drawing.Size(180, 120);
        this.pb9.TabIndex = 28;
        this.pb9.TabStop = false;
        this.toolTip.SetToolTip(this.pb9, ResourceStrings.LoadStringResource(1183600134));
        this.pb9.Click += new System.EventHandler(this.pb9_Click);
        this.pb9.Paint += new System.Windows.Forms.PaintEventHandler(this.pb9_Paint);
        //
        // labelbr1
        //
        this.labelbr1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.labelbr1.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.labelbr1.Location = new System.Drawing.Point(756, 163);
        this.labelbr1.Name = ResourceStrings.LoadStringResource(1183596652);
        this.labelbr1.Size = new System.Drawing.Size(180, 15);
        this.labelbr1.TabIndex = 29;
        this.labelbr1.Text = ResourceStrings.LoadStringResource(1183601964);
        this.labelbr1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.labelbr1, ResourceStrings.LoadStringResource(1183600134));
        this.labelbr1.Click += new System.EventHandler(this.labelbr1_Click);
        //
        // labelot1
        //
        this.labelot1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.labelot1.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.labelot1.Location = new System.Drawing.Point(384, 457);
        this.labelot1.Name = ResourceStrings.LoadStringResource(1183596671);
        this.labelot1.Size = new System.Drawing.Size(180, 15);
        this.labelot1.TabIndex = 50;
        this.labelot1.Text = ResourceStrings.LoadStringResource(1183601964);
        this.labelot1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.labelot1, ResourceStrings.LoadStringResource(1183600134));
        this.labelot1.Click += new System.EventHandler(this.labelot1_Click);
        //
        // pb25
        //
        this.pb25.BackColor = System.Drawing.Color.Black;
        this.pb25.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb25.Location = new System.Drawing.Point(384, 334);
        this.pb25.Name = ResourceStrings.LoadStringResource(1183597455);
        this.pb25.Size = new System.Drawing.Size(180, 120);
        this.pb25.TabIndex = 49;
        this.pb25.TabStop = false;
        this.toolTip.SetToolTip(this.pb25, ResourceStrings.LoadStringResource(1183600134));
        this.pb25.Click += new System.EventHandler(this.pb25_Click);
        this.pb25.Paint += new System.Windows.Forms.PaintEventHandler(this.pb25_Paint);
        //
        // labelot3
        //
        this.labelot3.Cursor = System.Windows.Forms.Cursors.Hand;
        this.labelot3.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.labelot3.Location = new System.Drawing.Point(570, 457);
        this.labelot3.Name = ResourceStrings.LoadStringResource(1183597466);
        this.labelot3.Size = new System.Drawing.Size(180, 15);
        this.labelot3.TabIndex = 52;
        this.labelot3.Text = ResourceStrings.LoadStringResource(1183601964);
        this.labelot3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.labelot3, ResourceStrings.LoadStringResource(1183600134));
        this.labelot3.Click += new System.EventHandler(this.labelot3_Click);
        //
        // pb27
        //
        this.pb27.BackColor = System.Drawing.Color.Black;
        this.pb27.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb27.Location = new System.Drawing.Point(570, 334);
        this.pb27.Name = ResourceStrings.LoadStringResource(1183597482);
        this.pb27.Size = new System.Drawing.Size(180, 120);
        this.pb27.TabIndex = 51;
        this.pb27.TabStop = false;
        this.toolTip.SetToolTip(this.pb27, ResourceStrings.LoadStringResource(1183600134));
        this.pb27.Click += new System.EventHandler(this.pb27_Click);
        this.pb27.Paint += new System.Windows.Forms.PaintEventHandler(this.pb27_Paint);
        //
        // labelot5
        //
        this.labelot5.Cursor = System.Windows.Forms.Cursors.Hand;
        this.labelot5.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.labelot5.Location = new System.Drawing.Point(756, 457);
        this.labelot5.Name = ResourceStrings.LoadStringResource(1183597497);
        this.labelot5.Size = new System.Drawing.Size(180, 15);
        this.labelot5.TabIndex = 54;
        this.labelot5.Text = ResourceStrings.LoadStringResource(1183601964);
        this.labelot5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.toolTip.SetToolTip(this.labelot5, ResourceStrings.LoadStringResource(1183600134));
        this.labelot5.Click += new System.EventHandler(this.labelot5_Click);
        //
        // pb29
        //
        this.pb29.BackColor = System.Drawing.Color.Black;
        this.pb29.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pb29.Location = new System.Drawing.Point(756, 334);
        this.pb29.Name = ResourceStrings.LoadStringResource(1183597513);
        this.pb29.Size = new System.Drawing.Size(180, 120);
        this.pb29.TabIndex = 53;
        this.pb29.TabStop = false;
        this.toolTip.SetToolTip(this.pb29, ResourceStrings.LoadStringResource(1183600134));
        this.pb29.Click += new System.EventHandler(this.pb29_Click);
        this.pb29.Paint += new System.Windows.Forms.PaintEventHandler(this.pb29_Paint);
        //
        // labelSelect
        //
        this.labelSelect.AutoSize = true;
        this.labelSelect.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.labelSelect.Location = new System.Drawing.Point(12, 17);
        this.labelSelect.Name = ResourceStrings.LoadStringResource(1183590321);
        this.labelSelect.Size = new System.Drawing.Size(111, 13);
        this.labelSelect.TabIndex = 47;
        this.labelSelect.Text = "Select Surface Detail";
        //
        // vScrollBar1
        //
        this.vScrollBar1.LargeChange = 1;
        this.vScrollBar1.Location = new System.Drawing.Point(945, 40);
        this.vScrollBar1.Maximum = 0;
        this.vScrollBar1.Name = ResourceStrings.LoadStringResource(1183597540);
        this.vScrollBar1.Size = new System.Drawing.Size(22, 432);
        this.vScrollBar1.TabIndex = 55;
        this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
        //
        // ThumbnailPickerForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(975, 531);
        this.Controls.Add(this.vScrollBar1);
        this.Controls.Add(this.labelot5);
        this.Controls.Add(this.pb29);
        this.Controls.Add(this.labelot3);
        this.Controls.Add(this.pb27);
        this.Controls.Add(this.labelot1);
        this.Controls.Add(this.pb25);
        this.Controls.Add(this.buttonAbout);
        this.Controls.Add(this.labelSelect);
        this.Controls.Add(this.Caption);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonBrowse);
        this.Controls.Add(this.label25);
        this.Controls.Add(this.pb17);
        this.Controls.Add(this.label27);
        this.Controls.Add(this.pb19);
        this.Controls.Add(this.label29);
        this.Controls.Add(this.pb21);
        this.Controls.Add(this.label31);
        this.Controls.Add(this.pb23);
        this.Controls.Add(this.label13);
        this.Controls.Add(this.pb15);
        this.Controls.Add(this.label11);
        this.Controls.Add(this.pb13);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.pb11);
        this.Controls.Add(this.labelbr1);
        this.Controls.Add(this.pb9);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.pb7);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.pb5);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.pb3);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.pb1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.LoadStringResource(1183613590))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.LoadStringResource(1183597559);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.LoadStringResource(1183597313);
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.HelpClicked);
        this.Activated += new System.EventHandler(this.FormActivated);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThumbnailPickerFormClosed);
        this.Load += new System.EventHandler(this.FormLoad);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintChk);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoveChk);
        ((System.ComponentModel.ISupportInitialize)(this.pb1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb11)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb13)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb15)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb17)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb19)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb21)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb23)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb9)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb25)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb27)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb29)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
