/*
 * Runs the main window's project lifecycle: startup, stored preferences, new, open, save, adding
 * files, export and the modal dialogs around them. OnFormLoad runs the core's startup command and
 * exits on failure. It then reads the screen DPI, resets to an empty project through OnNewClick
 * and calls ApplyPreferences, which validates stored values and attaches the renderer through
 * ResizeCanvas, before opening any file named at launch. The projectModified flag is shared:
 * SetModified rebuilds the title, and New, Open and closing all read it to decide whether to offer
 * a save. Owned dialogs live in ChildForms, are created on first use and reused until disposed.
 * Core.BusyState.Open and Save return a status where negative means failure and positive means
 * success with a warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

public sealed partial class MainForm : Form
{
    #region Winforms methods

    // Flags the open project as changed and refreshes the title bar.
    public void SetModified(bool modified)
    {
        // Acts only on a real change, so repeated calls with the same value don't rebuild the
        // title. The field must be set before RefreshTitle, because RefreshTitle reads it back
        // through IsProjectModified to choose the title suffix.
        if (projectModified != modified)
        {
            projectModified = modified;
            RefreshTitle();
        }
    }

    public bool IsProjectModified()
    {
        // Read by the title builder and by New, Open, export and window closing. After calling
        // OnSaveClick they test it again to see whether the save actually took place.
        return projectModified;
    }

    // Hides this window and every visible owned window, remembering which were shown.
    public void HideOwnedWindows()
    {
        // All flags are cleared first so that a window hidden by some other path is not brought
        // back by a flag left over from an earlier call.
        ChildForms.exportVisible = false;
        ChildForms.itemVisible = false;
        ChildForms.toolVisible = false;
        ChildForms.nodeVisible = false;
        ChildForms.previewVisible = false;
        // The main window hides first. Each owned window is then hidden only if it exists, is not
        // disposed and is currently visible, and its flag records that so ShowOwnedWindows can
        // restore exactly that set.
        this.Hide();
        if (ChildForms.exportForm != null &&
            !ChildForms.exportForm.IsDisposed &&
            ChildForms.exportForm.Visible)
        {
            ChildForms.exportVisible = true;
            ChildForms.exportForm.Hide();
        }
        if (ChildForms.itemForm != null &&
            !ChildForms.itemForm.IsDisposed &&
            ChildForms.itemForm.Visible)
        {
            ChildForms.itemVisible = true;
            ChildForms.itemForm.Hide();
        }
        if (ChildForms.toolForm != null &&
            !ChildForms.toolForm.IsDisposed &&
            ChildForms.toolForm.Visible)
        {
            ChildForms.toolVisible = true;
            ChildForms.toolForm.Hide();
        }
        if (ChildForms.nodeForm != null &&
            !ChildForms.nodeForm.IsDisposed &&
            ChildForms.nodeForm.Visible)
        {
            ChildForms.nodeVisible = true;
            ChildForms.nodeForm.Hide();
        }
        if (ChildForms.previewForm != null &&
            !ChildForms.previewForm.IsDisposed &&
            ChildForms.previewForm.Visible)
        {
            ChildForms.previewVisible = true;
            ChildForms.previewForm.Hide();
        }
    }

    // Shows this window again together with the owned windows that were hidden.
    public void ShowOwnedWindows()
    {
        // An owned window is shown again only if its flag was set and the form still exists. A
        // window disposed between the two calls is skipped even though its flag is true.
        base.Show();
        if (ChildForms.exportForm != null &&
            !ChildForms.exportForm.IsDisposed &&
            ChildForms.exportVisible)
        {
            ChildForms.exportForm.Show();
        }
        if (ChildForms.itemForm != null &&
            !ChildForms.itemForm.IsDisposed &&
            ChildForms.itemVisible)
        {
            ChildForms.itemForm.Show();
        }
        if (ChildForms.toolForm != null &&
            !ChildForms.toolForm.IsDisposed &&
            ChildForms.toolVisible)
        {
            ChildForms.toolForm.Show();
        }
        if (ChildForms.nodeForm != null &&
            !ChildForms.nodeForm.IsDisposed &&
            ChildForms.nodeVisible)
        {
            ChildForms.nodeForm.Show();
        }
        if (ChildForms.previewForm != null &&
            !ChildForms.previewForm.IsDisposed &&
            ChildForms.previewVisible)
        {
            ChildForms.previewForm.Show();
        }
        // Flags are reset after restoring, so a second call without a new HideOwnedWindows shows
        // nothing further.
        ChildForms.exportVisible = false;
        ChildForms.itemVisible = false;
        ChildForms.toolVisible = false;
        ChildForms.nodeVisible = false;
        ChildForms.previewVisible = false;
    }

    public string PromptInput(
        string caption, string message,
        string hint, string initialText,
        Dialogs.InputMode inputMode,
        ref bool cancelled)
    {
        // The input dialog is built once and reused. It is rebuilt only after it has been
        // disposed, and it is owned by the main window.
        if (ChildForms.inputDialog == null ||
            ChildForms.inputDialog.IsDisposed)
        {
            ChildForms.inputDialog = new Dialogs();
            this.AddOwnedForm(ChildForms.inputDialog);
        }
        // Setup runs before every show, so each call starts from the caption, message, hint, text
        // and mode it was given.
        ChildForms.inputDialog.Setup(caption, message, hint, initialText, inputMode);
        System.Windows.Forms.DialogResult answer = ChildForms.inputDialog.ShowDialog();
        // Only OK counts as accepted. Any other result sets cancelled and hands back initialText
        // unchanged, so a caller can use the return value either way.
        if (answer == System.Windows.Forms.DialogResult.OK)
        {
            cancelled = false;
            return ChildForms.inputDialog.GetText();
        }
        cancelled = true;
        return initialText;
    }

    private DialogResult ShowNoticeDialog(
        string heading, string message, string title)
    {
        // Same lazy create-and-reuse rule as the input dialog. The result of the modal viewer is
        // passed back to the caller; AddFiles uses this to show its combined import report.
        if (ChildForms.textViewer == null ||
            ChildForms.textViewer.IsDisposed)
        {
            ChildForms.textViewer = new TextViewerDialog();
            this.AddOwnedForm(ChildForms.textViewer);
        }
        ChildForms.textViewer.SetContent(heading, message, title);
        DialogResult result = ChildForms.textViewer.ShowDialog();
        return result;
    }

    // Invoked when the main window first opens.
    // After checking the licence and reading the settings it opens
    // the file given on the command line, if there is one.
    private void OnFormLoad(object sender, EventArgs e)
    {
        // Session state is reset before anything else runs. suppressEvents starts at zero so
        // ApplyPreferences can raise and lower it in balance.
        DeveloperMode = false;
        suppressEvents = 0;
        isDragging = false;
        AppTitle = this.ProductName;
        // This starting value is always overwritten by the startup command, because the catch path
        // returns before it is read.
        int license = -999999999;
        string l_message = string.Empty;
        AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593029));
        try 
        {
            // The command's result decides the startup path: zero or negative closes the
            // application, 2 turns on DeveloperMode, and any other positive value continues
            // normally.
            license = Core.SendCommand(Core.StartupCommand);
            l_message = Core.ErrorReporter.Describe(license);
        } 
        catch (Exception error)
        {
            // isClosing makes OnFormClosing return at once. Closing during startup therefore shows
            // no save prompt and skips Core.Shutdown.
            isClosing = true;
            MessageBox.Show(ResourceStrings.LoadStringResource(1183593047) + error.Message + ResourceStrings.LoadStringResource(1183593874), ResourceStrings.LoadStringResource(1183593934), MessageBoxButtons.OK, MessageBoxIcon.Error);
            AppHelper.CloseSplash();
            Application.Exit();
            return;
        }
        // For a result such as -3, the message shows the number and the reporter's description of
        // it, and then the application exits.
        if (license <= 0)
        {
            isClosing = true;
            string three = ResourceStrings.LoadStringResource(1183593939)+license+ResourceStrings.LoadStringResource(1183587700)+l_message+ResourceStrings.LoadStringResource(1183593874);
            MessageBox.Show(three, ResourceStrings.LoadStringResource(1183593934), MessageBoxButtons.OK, MessageBoxIcon.Error);
            AppHelper.CloseSplash();
            Application.Exit();
            return;
        }
        if (license == 2)
        {
            DeveloperMode = true;
        }
        // Cleared here because ApplyPreferences sets it again if the agreement dialog is not
        // accepted.
        isClosing = false;
        AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593759));

        // Get dpi information from the graphics context of this form
        Graphics g = this.CreateGraphics();
        // DPI must be known before ApplyPreferences runs. That method reaches LayoutControls
        // through ResizeCanvas, and LayoutControls scales its offsets with ScaleWidth and
        // ScaleHeight, which divide these values by 96.
        DpiX = g.DpiX;
        DpiY = g.DpiY;
        g.Dispose();
        RefreshTitle();
        SetModified(false);
        CurrentTime = 0.0f;
        // The modified flag was just cleared, so OnNewClick resets to an empty project without
        // asking to save.
        OnNewClick(sender, e);
        ApplyPreferences();
        // Set when the agreement dialog was declined. The method then returns without enabling the
        // playback timer or opening any file.
        if (isClosing) return;
        startupDone = true;
        playbackTimer.Enabled = true;
        if (sourcePath.Length > 0)
        {
            AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593760));
            // Same status rules as OnOpenClick, with one difference: a negative status means the
            // path is passed to AddFile, so a file that fails to open as a project is tried as an
            // added file instead.
            int status = Core.BusyState.Open(sourcePath);
            if (status >= 0)
            {
                if (status > 0)
                {
                    Core.ErrorReporter.ReportLastError();
                }
                // For status 92 or 93 the name is marked as converted. SetCurrentFileName inserts
                // a suffix into projectPath, so a later Save writes to that altered path rather
                // than to the file that was opened.
                if (status == 92 || status == 93)
                {
                    SetCurrentFileName(sourcePath, true);
                }
                else
                {
                    SetCurrentFile(sourcePath);
                }
                Core.BusyState.Finish();
            }
            else
            {
                AddFile(sourcePath);
            }
        }
        AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593789));
        // Lists and view are refreshed after any open or import, with the same arguments New and
        // Open use.
        ReloadNodes(0xff);
        ReloadEntryList(uint.MaxValue);
        RefreshView();
        AppHelper.CloseSplash();
    }

    // Reads in the configuration from previous sessions
    // and inserts its values into the interface
    private void ApplyPreferences()
    {
        // Raised while menu items and the canvas are set from stored values. It is lowered again
        // before LayoutControls and before the agreement dialog, whose early return therefore
        // leaves the counter balanced.
        suppressEvents++;
        AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593813));
        // Restricted mode hides the help, register, theme and options menus.
        if (Core.RestrictedMode != 0)
        {
            helpMenu.Visible = false;
            registerMenuItem.Visible = false;
            themeMenuItem.Visible = false;
            optionsMenuItem.Visible = false;
        }
        uint paranoidRendererLevel = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183583150), 0);
        uint volume = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593816), 100);
        PreviewQuality = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593844), 1);
        // Stored as hundredths in an integer value, so the default 2997 becomes 29.97.
        FrameRate = (float)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593601), 2997) / 100.0f;
        uint videoWidth = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593624), 600);
        uint videoHeight = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593643), 400);
        SampleFormat = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593658), 3);
        SampleRate = (uint)AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593685), 22050);
        // OR-ing with int.MinValue forces the top bit on, so the default int.MaxValue gives
        // 0xFFFFFFFF with every bit set. A stored 5 gives 0x80000005: the font size and italic
        // items are checked and the rest are unchecked.
        previewMask = (uint)(AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593708), int.MaxValue) | int.MinValue);
        if ((previewMask & 1) > 0)
        {
            fontSizeMenuItem.Checked = true;
        }
        else
        {
            fontSizeMenuItem.Checked = false;
        }
        if ((previewMask & 2) > 0)
        {
            fontBoldItem.Checked = true;
        }
        else
        {
            fontBoldItem.Checked = false;
        }
        if ((previewMask & 4) > 0)
        {
            fontItalicItem.Checked = true;
        }
        else
        {
            fontItalicItem.Checked = false;
        }
        if ((previewMask & 8) > 0)
        {
            fontUnderlineItem.Checked = true;
        }
        else
        {
            fontUnderlineItem.Checked = false;
        }
        if ((previewMask & 16) > 0)
        {
            colorMenuItem.Checked = true;
        }
        else
        {
            colorMenuItem.Checked = false;
        }
        if ((previewMask & 32) > 0)
        {
            colorRedItem.Checked = true;
        }
        else
        {
            colorRedItem.Checked = false;
        }
        if ((previewMask & 64) > 0)
        {
            colorGreenItem.Checked = true;
        }
        else
        {
            colorGreenItem.Checked = false;
        }
        // The core receives the full mask including the top bit. The value written back has the
        // top bit masked off, so it is stored as a non-negative int.
        Core.SetChannelMask(previewMask);
        AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183593708), (int)previewMask & int.MaxValue);
        // Any positive stored value means true and zero or negative means false. The defaults are
        // off for this one and on for the next two.
        if (0 < AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593724), 0))
        {
            SaveWavSeparately = true;
        }
        else
        {
            SaveWavSeparately = false;
        }
        if (0 < AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593502), 1))
        {
            SaveXsfSeparately = true;
        }
        else
        {
            SaveXsfSeparately = false;
        }
        if (0 < AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593512), 1))
        {
            loopPlayback = true;
        }
        else
        {
            loopPlayback = false;
        }
        loopMenuItem.Checked = loopPlayback;
        // Each value is clamped after reading. Because the reads are cast to uint, a negative
        // stored volume such as -5 becomes a huge number and clamps to 100.
        if (volume > 100)
        {
            volume = 100;
        }
        // Quality values 0 to 5 are kept. Anything higher, including a negative stored value after
        // the uint cast, falls back to 1.
        if (PreviewQuality >= 6)
        {
            PreviewQuality = 1;
        }
        // A stored 6000 would give 60.0, which is outside 1 to 30, so it resets to 29.97.
        if (FrameRate < 1.0f || FrameRate > 30.0f)
        {
            FrameRate = 29.97f;
        }
        // Make sure the window is not too big for the screen
        Rectangle scrbnds = Screen.GetBounds(this);
        // Screen size is taken as an absolute value. A stored size below 160 by 90, or larger than
        // the screen, falls back to 600 by 400.
        int scrw = scrbnds.Right - scrbnds.Left;
        int scrh = scrbnds.Bottom - scrbnds.Top;
        if (scrw < 0) scrw = 0 - scrw;
        if (scrh < 0) scrh = 0 - scrh;
        if (videoWidth < 160 || videoHeight < 90 || videoWidth > scrw || videoHeight > scrh)
        {
            videoWidth = 600;
            videoHeight = 400;
        }
        // Formats 0 to 3 are kept; any higher value becomes 3.
        if (SampleFormat >= 4)
        {
            SampleFormat = 3;
        }
        // Make sure the desired sample rate works, or go with the default
        switch (SampleRate)
        {
            case 8000:
            case 11025:
            case 22050:
            case 44100:
            case 48000:
                break;
            default:
                SampleRate = 22050;
                break;
        }

        // ResizeCanvas attaches the renderer using FrameRate, SampleFormat and SampleRate, so
        // those values must be validated before this point.
        SetVolume(volume);
        ResizeCanvas(videoWidth, videoHeight);
        suppressEvents--;
        LayoutControls();
        CenterToScreen();
        // The dialog is skipped only when the stored value equals this constant, and the default
        // of 0 always shows it. Declining sets isClosing, which OnFormLoad checks as soon as this
        // method returns.
        if (paranoidRendererLevel != 20111106)
        {
            AgreementForm ar = new AgreementForm();
            this.AddOwnedForm(ar);
            ar.ShowDialog();
            RemoveOwnedForm(ar);
            ar.Dispose();
            // The form's DialogResult property is read after the modal loop ends to decide whether
            // to continue.
            if (ar.DialogResult != DialogResult.OK) { isClosing = true; return; }
        }
        AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593529));
        CheckDailyReminder();
        AppHelper.UpdateSplashStatus(string.Empty);
        bool showStartupPicker = true;
        // If we already know a file to open, skip the startup prompt.
        if (sourcePath.Length > 0) showStartupPicker = false;
        if (showStartupPicker)
        {
            // The restore prompt is offered only for this launch mode and only when no file was
            // named at launch.
            if (Core.GetLaunchMode() == 1000)
            {
                AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593549));
                DontAskAgainDialog restoreDialog = new DontAskAgainDialog();
                this.AddOwnedForm(restoreDialog);
                DialogResult restoreAnswer = restoreDialog.ShowDialog();
                uint dontAskAgain = restoreDialog.DontAskAgain;
                RemoveOwnedForm(restoreDialog);
                restoreDialog.Dispose();
                Cursor.Current = Cursors.WaitCursor;
                // The "don't ask again" choice is passed to the core whatever the answer was, and
                // a nonzero return is reported.
                if (Core.ApplyStartupChoice(dontAskAgain) != 0)
                {
                    Core.ErrorReporter.ReportLastError();
                }
                if (restoreAnswer == DialogResult.Yes)
                {
                    // A nonzero result is reported. A negative result resets the busy state; zero
                    // or positive marks the restored project as modified and suppresses the
                    // template picker. Finish runs in both cases.
                    int restoreResult = Core.RestoreSession();
                    if (restoreResult != 0)
                    {
                        Core.ErrorReporter.ReportLastError();
                    }
                    if (restoreResult < 0)
                    {
                        Core.BusyState.Reset();
                    }
                    else
                    {
                        SetModified(true);
                        showStartupPicker = false;
                    }
                    Core.BusyState.Finish();
                }
                Cursor.Current = Cursors.Default;
            }
            // The picker appears only when nothing was restored and the stored setting, which
            // defaults to 1, is positive. The splash is closed before the picker opens.
            if (showStartupPicker && 0 < AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183593573), 1))
            {
                AppHelper.UpdateSplashStatus(ResourceStrings.LoadStringResource(1183593599));
                AppHelper.CloseSplash();
                ShowTemplatePicker(0, 0xff);
            }
            AppHelper.UpdateSplashStatus(string.Empty);
        }
    }

    public void RefreshTitle()
    {
        // The title is built as product title, separator and version, with the status name
        // appended when restricted mode is off and the name is not empty.
        AppTitle = Core.AccessChecker.ProductTitle();
        AppTitle = AppTitle + ResourceStrings.LoadStringResource(1183620243) + Core.AccessChecker.VersionText();
        Core.AccessChecker.LicenseStatus n = Core.AccessChecker.GetStatus();
        string def = Core.AccessChecker.StatusNames[(uint)n];

        if (Core.RestrictedMode != 0)
        {
            registerMenuItem.Visible = false;
        }
        else
        {
            if (def.Length > 0)
            {
                AppTitle = AppTitle + ResourceStrings.LoadStringResource(1183620243) + def;
            }
            // Status values of 3 and above hide the register item and lower values show it.
            // DeveloperMode shows it in every case, and restricted mode hides it in every case.
            if ((uint)n >= 3)
            {
                registerMenuItem.Visible = false;
            }
            else
            {
                registerMenuItem.Visible = true;
            }
            if (DeveloperMode)
            {
                registerMenuItem.Visible = true;
            }
        }
        // The window text is the base name plus one of two suffixes chosen by the modified flag,
        // followed by AppTitle. An empty baseName leaves only AppTitle.
        string s = string.Empty;
        if (baseName.Length > 0)
        {
            if (IsProjectModified())
            {
                s = baseName + ResourceStrings.LoadStringResource(1183594388);
            }
            else
            {
                s = baseName + ResourceStrings.LoadStringResource(1183636665);
            }
        }
        s = s + AppTitle;
        this.Text = s;
    }

    // Resizes the preview area if needed and restarts the renderer in it
    public void ResizeCanvas(uint w, uint h)
    {
        // Playback state is captured before Attach, so ApplyPlaybackState can resume playback if
        // it was running.
        bool wasPlaying = false;
        if (Core.PlaybackEngine.PlayingCount() > 0U) wasPlaying = true;
        // Update the dimensions of the video window if they've changed
        if (VideoWidth != w || VideoHeight != h)
        {
            // A zero width or height leaves the size alone. ShowRenderDialog relies on this by
            // calling ResizeCanvas(0, 0), which only re-attaches the renderer at the current size.
            if (w > 0 && h > 0)
            {
                VideoWidth = w;
                VideoHeight = h;
                canvasBox.Width = (int)VideoWidth;
                canvasBox.Height = (int)VideoHeight;
                // Recenter the video window if it's possible to do that
                if (VideoWidth >= 640) canvasBox.Left = 10;
                else canvasBox.Left = 10 + (int)(640 - VideoWidth) / 2;
                if (VideoHeight >= 480) canvasBox.Top = 20;
                else canvasBox.Top = 20 + (int)(480 - VideoHeight) / 2;
                // Rearrange all controls to match the new size
                LayoutControls();
            }
        }
        // Attach runs on every call, even when the size is unchanged. A negative result is
        // reported, but the earlier playback state is still reapplied.
        int result = Core.PlaybackEngine.Attach(
                canvasBox.Handle,
                VideoWidth,
                VideoHeight,
                0,
                0,
                FrameRate,
                SampleFormat,
                SampleRate
                );
        if (result < 0)
        {
            Core.ErrorReporter.ReportLastError();
        }
        ApplyPlaybackState(false, wasPlaying);
    }

    private void OnFormResize(object sender, EventArgs e)
    {
        LayoutControls();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // Set by startup failures, by a declined agreement or by an earlier pass through this
        // handler. In those cases the prompt and shutdown are both skipped.
        if (isClosing)
        {
            return;
        }
        if (IsProjectModified())
        {
            DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183594395), AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes saves; if the flag is still set afterwards because the save failed or Save As
            // was cancelled, closing is cancelled. No closes without saving, and Cancel stops the
            // close.
            if (result == DialogResult.Yes)
            {
                OnSaveClick(sender, null);
                if (IsProjectModified()) { e.Cancel = true; return; }
            }
            else if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
        }
        // The flag is set first so a nested close during DoEvents returns at once. The timer is
        // stopped and pending messages are processed before Core.Shutdown runs.
        isClosing = true;
        playbackTimer.Enabled = false;
        Application.DoEvents();
        Core.Shutdown();
    }

    // Exit menu item slot
    private void OnExitClick(object sender, EventArgs e)
    {
        Close();
    }

    private void OnDragEnter(object sender, DragEventArgs e)
    {
        // Only file drops are accepted, and they are shown with the Link effect; any other data is
        // refused.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Link;
            return;
        }
        e.Effect = DragDropEffects.None;
    }

    private void OnDragDrop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Dropped files go through the same steps as the Add Files button: Finish, AddFiles,
            // then the project is marked modified even if every file failed.
            Core.BusyState.Finish();
            AddFiles(files);
            SetModified(true);
            RefreshView();
        }
    }

    // Call this to scale a horizontal value to the user's ppi setting
    public int ScaleWidth(int dimension)
    {
        // A 96 DPI screen leaves values unchanged. At 144 DPI, 21 becomes 31.5, and
        // Convert.ToInt32 rounds it to the even 32.
        dimension = Convert.ToInt32(dimension * (DpiX / 96.0f));
        return dimension;
    }

    // Call this to scale a vertical value to the user's ppi setting
    public int ScaleHeight(int dimension)
    {
        // At 120 DPI, 103 becomes 128.75, which rounds to 129.
        dimension = Convert.ToInt32(dimension * (DpiY / 96.0f));
        return dimension;
    }

    // Rearrange all controls within the MainForm window to fit
    // the window, and set the minimum acceptable window size
    private void LayoutControls()
    {
        // We cannot re-enter this function
        if (isResizing) return;
        // Changing Width or Height raises Resize, which calls back into this method. The guard
        // blocks that re-entry while the layout runs, and it is cleared before each size change so
        // the Resize that follows performs a fresh layout.
        isResizing = true;
        int adjust;
        int client_width = this.Width;
        // Outer window size is used rather than ClientSize, less the menu height.
        int client_height = this.Height - mainMenu.Height;
        int canvasWidth = canvasBox.Width;
        int canvasHeight = canvasBox.Height;
        // Enforce a minimum size for the video frame window
        if (canvasWidth < 640) canvasWidth = 640;
        if (canvasHeight < 480) canvasHeight = 480;
        // Size the envelope around the video frame window
        optionsGroup.Width = canvasWidth + ScaleWidth(21);
        optionsGroup.Height = canvasHeight + ScaleHeight(103);
        // The options group is widened if needed so it reaches the right edge of the render
        // button.
        if ((optionsGroup.Left + optionsGroup.Width) < (renderVideoButton.Left + renderVideoButton.Width))
        {
            optionsGroup.Width = (renderVideoButton.Left + renderVideoButton.Width) - optionsGroup.Left;
        }
        // Move the slider and the controls below it to where they should go
        positionTrack.Top = canvasHeight + ScaleHeight(22);
        resetButton.Top = positionTrack.Top + ScaleHeight(42);
        volumeButton.Top = resetButton.Top;
        importButton.Top = volumeButton.Top;
        rightPanel.Top = positionTrack.Top + ScaleHeight(41);
        leftPanel.Top = rightPanel.Top;
        bottomPanel.Top = leftPanel.Top;
        positionTrack.Width = canvasWidth + ScaleWidth(10);
        // Grow the window if the video window is too tall
        if (optionsGroup.Top + optionsGroup.Height + ScaleHeight(18) > client_height)
        {
            adjust = optionsGroup.Top + optionsGroup.Height + ScaleHeight(18) - client_height;
            isResizing = false;
            this.Height = this.Height + adjust;
            return; // must re-evaluate after resizing
        }
        // Both right-hand groups share a left edge set 20 scaled pixels in from the right. If that
        // edge would overlap the options group, the window widens and the layout is redone the
        // same way.
        outputGroup.Left = inputGroup.Left = client_width - (inputGroup.Width + ScaleWidth(20));
        // If we were about to get too small to fit anything, make width bigger.
        if (inputGroup.Left < (optionsGroup.Left + optionsGroup.Width + ScaleWidth(6)))
        {
            adjust = optionsGroup.Left + optionsGroup.Width + ScaleWidth(6) - inputGroup.Left;
            isResizing = false;
            this.Width = this.Width + adjust;
            return; // must re-evaluate after resizing
        }
        // The input group takes 41.5 percent of the client height less 51 unscaled pixels. A
        // client height of 851 gives 800 * 415 / 1000 = 332.
        inputGroup.Height = (client_height - 51) * 415 / 1000;
        // The list fills what remains above the buttons, and the lock, solo, mute and record
        // buttons are stacked beneath it.
        lanesList.Height = inputGroup.Height - lanesList.Top - (recordButton.Height + lockButton.Height + ScaleHeight(16));
        lockButton.Top = lanesList.Top + lanesList.Height + ScaleHeight(5);
        soloButton.Top = muteButton.Top = lockButton.Top;
        recordButton.Top = lockButton.Top + lockButton.Height + ScaleHeight(5);
        // Resize the lower group to fit the remaining space in the window
        outputGroup.Top = inputGroup.Top + inputGroup.Height + ScaleHeight(6);
        outputGroup.Height = client_height - outputGroup.Top - ScaleHeight(18);
        itemsList.Height = outputGroup.Height - itemsList.Top - refreshButton.Height - ScaleHeight(11);
        refreshButton.Top = itemsList.Top + itemsList.Height + ScaleHeight(5);
        stopTestButton.Top = refreshButton.Top;
        testButton.Top = stopTestButton.Top;
        isResizing = false;
    }

    // Change the name of the window to reflect the newly opened filename
    public void SetCurrentFile(string path)
    {
        SetCurrentFileName(path, false);
    }

    // Change the name of the window to reflect the newly opened filename
    public void SetCurrentFileName(string path, bool converted)
    {
        // Take the filename in and extract the title from it
        // Everything after the final '\' mark and before the last '.' mark
        projectPath = path;
        // An empty path gives the default name from resources and leaves the stored folder
        // unchanged.
        if (projectPath.Length == 0)
        {
            baseName = ResourceStrings.LoadStringResource(1183594461);
        }
        else
        {
            // The folder is remembered under the key that the Open and Save As dialogs use for
            // their starting directory.
            AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183588203), Path.GetDirectoryName(path));
            int fn_offset;
            int ext_offset;
            // For C:\a\song.v1.prj, the last separator and the last dot give song.v1. If a dot
            // appears only in a folder name, as in C:\a.b\song, it lies before the name, so the
            // whole remainder is kept. A name that starts with a dot, such as .prj, gives an empty
            // base name.
            fn_offset = projectPath.LastIndexOfAny(new char[] { '\\', '/' });
            ext_offset = projectPath.LastIndexOf('.');
            if (fn_offset < 0 || fn_offset >= projectPath.Length)
                fn_offset = 0;
            else
                fn_offset++;
            if (ext_offset < fn_offset || ext_offset >= projectPath.Length)
                ext_offset = projectPath.Length;
            ext_offset = ext_offset - fn_offset;
            baseName = projectPath.Substring(fn_offset, ext_offset);
            // A converted file gets the suffix on its name and also inside the path just before
            // the extension. For example, C:\a\song.prj becomes C:\a\song, then the suffix, then
            // .prj, so later saves go to that new path.
            if (converted)
            {
                baseName += ResourceStrings.LoadStringResource(1183594476);
                projectPath = projectPath.Insert(fn_offset + ext_offset, ResourceStrings.LoadStringResource(1183594476));
            }
        }
        RefreshTitle();
    }

    // FILE NEW - closes the current project and starts an empty one
    private void OnNewClick(object sender, EventArgs e)
    {
        // Any open preview closes first. Pending edits are committed before the modified flag is
        // tested.
        if (ChildForms.previewForm != null &&
            !ChildForms.previewForm.IsDisposed &&
            ChildForms.previewForm.Visible)
        {
            ChildForms.previewForm.Close();
        }
        CommitPendingEdits();
        // Yes saves and gives up if the flag is still set afterwards. Cancel gives up. No discards
        // the changes.
        if (IsProjectModified())
        {
            DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183594483), AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                OnSaveClick(sender, null);
                if (IsProjectModified()) return;
            }
            else if (result == DialogResult.Cancel)
                return;
        }
        // Core state is reset and finished before the lists reload, then the flag and file name
        // are cleared. SetCurrentFile with an empty path restores the default name and refreshes
        // the title.
        Core.BusyState.Reset();
        Core.BusyState.Finish();
        ReloadNodes(0xff);
        ReloadEntryList(uint.MaxValue);
        SetModified(false);
        SetCurrentFile(string.Empty);
        CurrentTime = 0.0f;
        RefreshView();
        // An open item window loses its selection, and Select returns focus to the main window.
        if (ChildForms.itemForm != null &&
            !ChildForms.itemForm.IsDisposed &&
            ChildForms.itemForm.Visible)
        {
            ChildForms.itemForm.SelectDevice(uint.MaxValue);
            Select();
        }
        if (ChildForms.nodeForm != null &&
            !ChildForms.nodeForm.IsDisposed &&
            ChildForms.nodeForm.Visible)
        {
            ChildForms.nodeForm.SelectChannel(0xff);
        }
    }

    private void OnNewButtonClick(object sender, EventArgs e)
    {
        OnNewClick(sender, e);
    }

    // FILE OPEN - handles the user request to open a file
    private void OnOpenClick(object sender, EventArgs e)
    {
        if (ChildForms.previewForm != null &&
            !ChildForms.previewForm.IsDisposed &&
            ChildForms.previewForm.Visible)
        {
            ChildForms.previewForm.Close();
        }
        CommitPendingEdits();
        if (IsProjectModified())
        {
            DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183594483), AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                OnSaveClick(sender, null);
                if (IsProjectModified()) return;
            }
            else if (result == DialogResult.Cancel)
                return;
        }
        openFileDialog.Title = ResourceStrings.LoadStringResource(1183581284);
        openFileDialog.Filter = ResourceStrings.LoadStringResource(1183594284);
        openFileDialog.FilterIndex = 0;
        openFileDialog.Multiselect = false;
        openFileDialog.CheckFileExists = true;
        openFileDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183588203));
        openFileDialog.FileName = string.Empty;
        // Cancelling, or picking no name, leaves the current project loaded. It may already have
        // been saved by the prompt above.
        if (openFileDialog.ShowDialog() == DialogResult.Cancel || openFileDialog.FileName.Length == 0) return;
        Cursor.Current = Cursors.WaitCursor;
        int status = Core.BusyState.Open(openFileDialog.FileName);
        Cursor.Current = Cursors.Default;
        // A negative status reports the error and returns before any list reload or name change. A
        // positive status reports a warning but continues.
        if (status < 0)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        else
        {
            if (status > 0)
            {
                Core.ErrorReporter.ReportLastError();
            }
            if (status == 92 || status == 93)
            {
                SetCurrentFileName(openFileDialog.FileName, true);
            }
            else
            {
                SetCurrentFile(openFileDialog.FileName);
            }
        }
        // After a successful open, the lists, time position and item windows are reset just as in
        // OnNewClick, and the project counts as unmodified.
        Core.BusyState.Finish();
        ReloadNodes(0xff);
        ReloadEntryList(uint.MaxValue);
        SetModified(false);
        CurrentTime = 0.0f;
        RefreshView();
        if (ChildForms.itemForm != null &&
            !ChildForms.itemForm.IsDisposed &&
            ChildForms.itemForm.Visible)
        {
            ChildForms.itemForm.SelectDevice(uint.MaxValue);
            Select();
        }
        if (ChildForms.nodeForm != null &&
            !ChildForms.nodeForm.IsDisposed &&
            ChildForms.nodeForm.Visible)
        {
            ChildForms.nodeForm.SelectChannel(0xff);
        }
    }

    // Open button slot
    private void OnOpenButtonClick(object sender, EventArgs e)
    {
        OnOpenClick(sender, e);
    }

    // Save button slot
    private void OnSaveClick(object sender, EventArgs e)
    {
        // Without a path this goes to Save As. If that dialog is cancelled, the flag stays set,
        // which callers detect through IsProjectModified.
        if (projectPath.Length == 0)
        {
            OnSaveAsClick(sender, e);
            return;
        }
        Cursor.Current = Cursors.WaitCursor;
        int ans = Core.BusyState.Save(projectPath);
        Cursor.Current = Cursors.Default;
        // A negative result leaves the project marked modified. A positive result reports a
        // warning but still counts as saved.
        if (ans < 0)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        if (ans > 0)
        {
            Core.ErrorReporter.ReportLastError();
        }
        SetModified(false);
    }

    // Slot for the Save menu item
    private void OnSaveButtonClick(object sender, EventArgs e)
    {
        OnSaveClick(sender, e);
    }

    // Save as menu item slot
    private void OnSaveAsClick(object sender, EventArgs e)
    {
        exportDialog.Title = ResourceStrings.LoadStringResource(1183594334);
        exportDialog.Filter = ResourceStrings.LoadStringResource(1183594359);
        exportDialog.FilterIndex = 0;
        exportDialog.DefaultExt = ResourceStrings.LoadStringResource(1183594137);
        exportDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183588203));
        exportDialog.FileName = projectPath;
        // Cancelling leaves the current path unchanged.
        if (exportDialog.ShowDialog() == DialogResult.Cancel || exportDialog.FileName.Length == 0)
        {
            return;
        }
        // The chosen path becomes current before saving, so the title and projectPath change even
        // if the save then fails; in that case the flag stays set.
        SetCurrentFile(exportDialog.FileName);
        OnSaveClick(sender, e);
    }

    private void OnRenderVideoClick(object sender, EventArgs e)
    {
        ShowRenderDialog(false);
    }

    private void OnRenderVideoButtonClick(object sender, EventArgs e)
    {
        ShowRenderDialog(false);
    }

    // Opens the export window; it needs at least one item in the project
    private void ShowRenderDialog(bool showImageOptions)
    {
        // Export requires at least one entry in BreakpointApi. Otherwise a warning is shown and
        // nothing changes.
        if (Core.BreakpointApi.Count() < 1)
        {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183594156), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        Core.PlaybackEngine.Stop();
        if (IsProjectModified())
        {
            // Answering No continues to the export without saving.
            DialogResult result = MessageBox.Show(ResourceStrings.LoadStringResource(1183594215), AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                OnSaveClick(null, null);
            }
        }
        // The timer is stopped and pending messages are processed before the export window opens.
        playbackTimer.Enabled = false;
        Application.DoEvents();
        // A new export window is created for each export. It is disposed and set back to null
        // afterwards, so HideOwnedWindows and ShowOwnedWindows skip it.
        ChildForms.exportForm = new ExportForm2(this, showImageOptions);
        this.AddOwnedForm(ChildForms.exportForm);
        ChildForms.exportForm.Prepare();
        ChildForms.exportForm.ShowDialog();
        RemoveOwnedForm(ChildForms.exportForm);
        ChildForms.exportForm.Dispose();
        ChildForms.exportForm = null;
        // Zero sizes make ResizeCanvas keep the current size and only re-attach the renderer,
        // after which the view and timer resume.
        ResizeCanvas(0, 0);
        RefreshView();
        playbackTimer.Enabled = true;
        if (Core.HasPendingCommand)
        {
            Core.SendCommand(8);
        }
    }

    private void OnRenderOrUploadClick(object sender, EventArgs e)
    {
        Core.PlaybackEngine.Stop();
        DialogResult answer = MessageBox.Show(ResourceStrings.LoadStringResource(1183594006), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        // Yes opens the export window with image options. Any other answer opens the credential
        // form instead.
        if (answer == DialogResult.Yes)
        {
            ShowRenderDialog(true);
            return;
        }
        CredentialForm credentials = new CredentialForm(null, false);
        this.AddOwnedForm(credentials);
        credentials.ShowDialog();
        RemoveOwnedForm(credentials);
        credentials.Dispose();
    }

    private void OnSaveFrameClick(object sender, EventArgs e)
    {
        exportDialog.Title = ResourceStrings.LoadStringResource(1183590789);
        exportDialog.Filter = ResourceStrings.LoadStringResource(1183590808);
        exportDialog.FilterIndex = 0;
        exportDialog.DefaultExt = ResourceStrings.LoadStringResource(1183627607);
        exportDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
        // The suggested file name is the project's base name plus the default extension, or empty
        // when there is no base name.
        if (baseName.Length > 0)
        {
            exportDialog.FileName = baseName + ResourceStrings.LoadStringResource(1183627607);
        }
        else
        {
            exportDialog.FileName = string.Empty;
        }
        if (exportDialog.ShowDialog() == DialogResult.Cancel || exportDialog.FileName.Length == 0)
        {
            return;
        }
        // The folder is stored under its own key, separate from the project folder, and is used as
        // the starting folder next time.
        AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), Path.GetDirectoryName(exportDialog.FileName));
        if (Core.PlaybackEngine.Export(exportDialog.FileName) != 0)
        {
            Core.ErrorReporter.ReportLastError();
        }
    }

    private void OnSaveFrameButtonClick(object sender, EventArgs e)
    {
        OnSaveFrameClick(sender, e);
    }

    private void OnOptionsClick(object sender, EventArgs e)
    {
        bool wasPlaying = false;
        // Playback state is saved, then playback and the timer stop while the dialog is open.
        if (Core.PlaybackEngine.PlayingCount() > 0U) wasPlaying = true;
        Core.PlaybackEngine.Stop();
        playbackTimer.Enabled = false;
        if (ChildForms.optionsDialog == null ||
            ChildForms.optionsDialog.IsDisposed)
        {
            ChildForms.optionsDialog = new CaptureSettingsForm(this);
            this.AddOwnedForm(ChildForms.optionsDialog);
        }
        // Controls are reloaded from the current settings on every show, so a reused dialog never
        // shows stale values.
        ChildForms.optionsDialog.LoadSettingsIntoControls();
        ChildForms.optionsDialog.ShowDialog();
        // The project is marked modified whatever the dialog returned. After that the timer
        // restarts and playback resumes if it was running.
        SetModified(true);
        playbackTimer.Enabled = true;
        ApplyPlaybackState(false, wasPlaying);
    }

    private void OnOptionsButtonClick(object sender, EventArgs e)
    {
        OnOptionsClick(sender, e);
    }

    private void OnAddFilesClick(object sender, EventArgs e)
    {
        openFileDialog.Title = ResourceStrings.LoadStringResource(1183590851);
        openFileDialog.Filter = Core.GetImportFilter();
        openFileDialog.FilterIndex = 0;
        openFileDialog.FileName = string.Empty;
        openFileDialog.Multiselect = true;
        openFileDialog.CheckFileExists = true;
        openFileDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183627760));
        // Cancelling adds nothing. Otherwise the steps match a file drop, including marking the
        // project modified unconditionally.
        if (openFileDialog.ShowDialog() == DialogResult.Cancel)
        {
            return;
        }
        Core.BusyState.Finish();
        AddFiles(openFileDialog.FileNames);
        SetModified(true);
        RefreshView();
    }

    private void OnAddFilesMenuClick(object sender, EventArgs e)
    {
        OnAddFilesClick(sender, e);
    }

    public void AddFile(string path)
    {
        AddFiles(new string[] { path });
    }

    // Adds each file to the project and collects the problems
    // of a multi-file import into a single report.
    public void AddFiles(string[] files)
    {
        // Failures are kept in four parallel arrays that share an index. Only the first 128
        // failing files are recorded, and later ones are left out of the report.
        int[] codes = new int[128];
        string[] messages = new string[128];
        string[] sources = new string[128];
        string[] names = new string[128];
        uint failures = 0;
        Cursor.Current = Cursors.WaitCursor;
        foreach (string file in files)
        {
            uint track;
            // The extension runs from the last separator onward and is upper-cased. When the
            // separator is missing, the whole upper-cased path is compared.
            int dot = file.LastIndexOf(ResourceStrings.LoadStringResource(1183590893));
            if (dot < 0)
            {
                dot = 0;
            }
            string extension = file.Substring(dot).ToUpper();
            // The first match is imported through BreakpointApi and the second applies a format
            // preset. Both set track to 0xff, which skips the per-track follow-up below.
            if (extension == ResourceStrings.LoadStringResource(1183590901))
            {
                Core.BreakpointApi.Import(uint.MaxValue, file, 1);
                track = 0xff;
            }
            else if (extension == ResourceStrings.LoadStringResource(1183590904))
            {
                ApplyFormatPreset(file);
                track = 0xff;
            }
            else
            {
                // Any other file is added to the device table, which returns its track, and its
                // folder becomes the default for the next Add Files dialog.
                track = Core.DeviceTable.Add(file);
                AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183627760), Path.GetDirectoryName(file));
            }
            // With a single file, the last error is reported right away. With several files, each
            // nonzero code is stored for the combined report.
            if (files.Length == 1)
            {
                Core.ErrorReporter.ReportLastError();
            }
            else if (failures < codes.Length)
            {
                codes[failures] = Core.ErrorReporter.GetLastErrorCode();
                if (codes[failures] != 0)
                {
                    messages[failures] = Core.ErrorReporter.LastMessage();
                    sources[failures] = Core.ErrorReporter.LastSource();
                    names[failures] = file;
                    failures++;
                }
            }
            if (track != 0xff)
            {
                SetModified(true);
                ReloadNodes(track);
                // The new track's kind decides what follows. Kinds 1 and 3 post one request, kind
                // 2 posts another, kind 4 opens the template picker, and any other kind needs
                // nothing more.
                switch (Core.DeviceTable.GetChannelKind(track))
                {
                    case 1:
                    case 3:
                        Core.BreakpointApi.Post(10, (byte)track);
                        break;
                    case 2:
                        Core.BreakpointApi.Post(11, (byte)track);
                        break;
                    case 4:
                        ShowTemplatePicker(3, track);
                        break;
                }
            }
        }
        ReloadEntryList(uint.MaxValue);
        Cursor.Current = Cursors.Default;
        string report = string.Empty;
        for (int i = 0; i < failures; i++)
        {
            if (codes[i] != 0)
            {
                // Negative codes get one heading string and positive codes another. Each entry
                // lists the source, the code and the file name, with a separator between entries
                // but none after the last.
                if (codes[i] < 0)
                {
                    report += ResourceStrings.LoadStringResource(1183590671);
                }
                else
                {
                    report += ResourceStrings.LoadStringResource(1183590672);
                }
                report = report + ResourceStrings.LoadStringResource(1183620243) + sources[i] + ResourceStrings.LoadStringResource(1183587700);
                report = report + ResourceStrings.LoadStringResource(1183590703) + codes[i] + ResourceStrings.LoadStringResource(1183587700);
                report = report + ResourceStrings.LoadStringResource(1183590715) + names[i] + ResourceStrings.LoadStringResource(1183590733);
                if (i + 1 < failures)
                {
                    report += ResourceStrings.LoadStringResource(1183587700);
                }
            }
        }
        // The notice dialog appears only if at least one failure was collected.
        if (report.Length > 0)
        {
            ShowNoticeDialog(ResourceStrings.LoadStringResource(1183590738), report, AppTitle);
        }
    }

    private void OnAboutClick(object sender, EventArgs e)
    {
        AboutDialog about = new AboutDialog(this);
        this.AddOwnedForm(about);
        about.ShowDialog();
        RemoveOwnedForm(about);
        about.Dispose();
    }

    // Handler for activating an entry of the lanes list
    private void SyncSelectedNode(object sender, EventArgs e)
    {
        // With nothing selected, a warning is shown and nothing opens.
        if (lanesList.SelectedItems.Count < 1)
        {
            System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183590768), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        // The channel is found by the text of the first selected lane. Kinds 5 and 6 are refused
        // with a warning, kind 7 opens the node properties, and every other kind opens the track
        // dialog.
        uint ichannel = Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text);
        if (Core.DeviceTable.GetChannelKind(ichannel) == 5 || Core.DeviceTable.GetChannelKind(ichannel) == 6)
        {
            System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183590582), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        if (Core.DeviceTable.GetChannelKind(ichannel) == 7)
        {
            ShowNodeProperties(sender, e);
            return;
        }
        ShowSyncDialog(ichannel);
    }

    // Opens the track dialog for the given track and applies its result
    public void ShowSyncDialog(uint ichannel)
    {
        // The value 0xff makes this return before any state changes.
        if (ichannel == 0xff) return;
        Cursor.Current = Cursors.WaitCursor;
        bool wasPlaying = false;
        if (Core.PlaybackEngine.PlayingCount() > 0U) wasPlaying = true;
        // Playback stops and busy state is finished before the dialog opens, so changes made in
        // the dialog can later be kept or reverted on their own.
        Core.PlaybackEngine.Stop();
        Core.BusyState.Finish();
        if (ChildForms.trackDialog == null ||
            ChildForms.trackDialog.IsDisposed)
        {
            ChildForms.trackDialog = new TrackSelectDialog(this);
            this.AddOwnedForm(ChildForms.trackDialog);
        }
        ChildForms.trackDialog.SetTrack(ichannel, CurrentTime);
        DialogResult result = ChildForms.trackDialog.ShowDialog();
        // OK keeps the changes, marks the project modified and reloads the nodes. Any other result
        // calls Revert and then Finish to throw away what the dialog changed.
        if (result == DialogResult.OK)
        {
            SetModified(true);
            ReloadNodes(0xff);
        }
        else
        {
            Core.BusyState.Revert();
            Core.BusyState.Finish();
        }
        ApplyPlaybackState(false, wasPlaying);
        if (ChildForms.itemForm != null &&
            !ChildForms.itemForm.IsDisposed &&
            ChildForms.itemForm.Visible)
        {
            // The item window is reselected from the first selected entry's text, or cleared when
            // nothing is selected.
            if (itemsList.SelectedItems.Count > 0)
            {
                ChildForms.itemForm.SelectDevice(Core.BreakpointApi.IndexOf(itemsList.SelectedItems[0].Text));
            }
            else
            {
                ChildForms.itemForm.SelectDevice(uint.MaxValue);
            }
            // Select the application window so arrow-keys, etc. still work
            Select();
        }
        if (ChildForms.nodeForm != null &&
            !ChildForms.nodeForm.IsDisposed &&
            ChildForms.nodeForm.Visible)
        {
            // An open node window refreshes its channels to reflect any changes kept from the
            // dialog.
            ChildForms.nodeForm.RefreshChannels();
        }
        Cursor.Current = Cursors.Default;
    }

    private void HandleNodeDoubleClick(object sender, MouseEventArgs e)
    {
        // EventArgs is passed as null. SyncSelectedNode forwards it unchanged to
        // ShowNodeProperties for kind 7 lanes.
        SyncSelectedNode(sender, null);
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        // The help and website handlers open a path taken from resources, passing AppTitle along
        // with it.
        AppHelper.OpenPath(ResourceStrings.LoadStringResource(1183590435), AppTitle);
    }

    private void OnWebsiteClick(object sender, EventArgs e)
    {
        AppHelper.OpenPath(ResourceStrings.LoadStringResource(1183590460), AppTitle);
    }

    #endregion
}
