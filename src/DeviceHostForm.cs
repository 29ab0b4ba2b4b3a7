/*
 * Hosts a vertical stack of MDI child panels for one selected entry. SelectDevice reads a
 * DeviceInfo record through Core.BreakpointApi and then calls ShowPanels. ShowPanels closes every
 * panel, reopens carsWindow plus each panel whose condition on selectedInfo.Type holds, places
 * them top to bottom and resizes the form to fit. When the same entry is selected again,
 * RefreshPanels reloads the visible panels in place instead. Activating the form refreshes the row
 * list of carsWindow. Every panel receives the MainForm given to the constructor, whose ScaleWidth
 * and ScaleHeight convert the layout margins.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class DeviceHostForm : Form {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Size set by the last ShowPanels call: the width follows carsWindow plus the window frame and
    /// a scaled margin, and the height is the stacked panel heights plus frame and margin, capped
    /// to the screen.
    /// </summary>
    public int TargetWidth;
    public int TargetHeight;
    /// <summary>
    /// Copy of the native record for currentEntry; it is only meaningful while infoLoaded is true,
    /// and holds a default-constructed value otherwise.
    /// </summary>
    private Core.BreakpointApi.DeviceInfo selectedInfo;
    /// <summary>
    /// Gates every panel that depends on Type in ShowPanels; after a failed lookup it is false, so
    /// carsWindow is shown alone.
    /// </summary>
    private bool infoLoaded;
    private MainForm uiHost;
    private RecordEditorForm carsWindow;
    private MacroForm driversWindow;
    private SliderForm raceWindow;
    private ShapeDialog bestLaptimeWindow;
    private EntryEditorForm championshipWindow;
    private SettingsForm2 timetrialsWindow;
    private SettingsForm racesWindow;
    private TrackMapForm soloTrainer;
    private GForceSettingsForm bestconversationTrainer;
    private TimeGraphSettingsForm circuitTrainer;
    private ImageParamDialog melbournewTrainer;
    /// <summary>
    /// uint.MaxValue marks no entry. SelectDevice skips error reporting for it, and a first
    /// SelectDevice(uint.MaxValue) takes the refresh path, which does nothing while no panel exists
    /// yet.
    /// </summary>
    private uint currentEntry = uint.MaxValue;

    public DeviceHostForm(MainForm parent) {
        uiHost = parent;
        InitializeComponent();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        SuspendLayout();
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(325, 439);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        IsMdiContainer = true;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(150, 100);
        Name = ResourceStrings.LoadStringResource(1183629095);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = ResourceStrings.LoadStringResource(1183629104);
        Activated += new EventHandler(DeviceHostForm_Activated);
        Load += new EventHandler(OnFormShown);
        ResumeLayout(false);
    }

    /// <summary>
    /// Selecting the current entry again only reloads the visible panels and keeps the layout; a
    /// different entry triggers a new lookup and a full rebuild through ShowPanels.
    /// </summary>
    public void SelectDevice(uint entry) {
        if (entry == currentEntry) {
            RefreshPanels();
            return;
        }

        currentEntry = entry;
        // Cleared before the lookup so that a failure leaves the panels that depend on Type
        // hidden.
        infoLoaded = false;
        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(currentEntry);
        // A null pointer means the lookup failed; for the uint.MaxValue no-entry value that is
        // expected and not reported.
        if (ptr == IntPtr.Zero) {
            if (currentEntry != uint.MaxValue) {
                Core.ErrorReporter.ReportLastError();
            }
            selectedInfo = new Core.BreakpointApi.DeviceInfo();
        } else {
            // PtrToStructure copies the native structure into a managed value, so later reads of
            // selectedInfo do not go through the pointer.
            selectedInfo = (Core.BreakpointApi.DeviceInfo) Marshal.PtrToStructure(ptr, typeof(Core.BreakpointApi.DeviceInfo));
            infoLoaded = true;
        }

        ShowPanels();
    }

    /// <summary>
    /// Reloads each panel that exists, is not disposed and is visible, passing currentEntry. Panels
    /// that are hidden or closed are skipped, and no panel is created, shown or moved here.
    /// </summary>
    public void RefreshPanels() {
        if ((carsWindow != null) && !carsWindow.IsDisposed && carsWindow.Visible) {
            carsWindow.LoadRecord(currentEntry);
        }

        if ((driversWindow != null) && !driversWindow.IsDisposed && driversWindow.Visible) {
            driversWindow.LoadSettings(currentEntry);
        }

        if ((raceWindow != null) && !raceWindow.IsDisposed && raceWindow.Visible) {
            raceWindow.LoadSlider(currentEntry);
        }

        if ((bestLaptimeWindow != null) && !bestLaptimeWindow.IsDisposed && bestLaptimeWindow.Visible) {
            bestLaptimeWindow.LoadShape(currentEntry);
        }

        if ((championshipWindow != null) && !championshipWindow.IsDisposed && championshipWindow.Visible) {
            championshipWindow.LoadRecord(currentEntry);
        }

        if ((timetrialsWindow != null) && !timetrialsWindow.IsDisposed && timetrialsWindow.Visible) {
            timetrialsWindow.LoadSettings(currentEntry);
        }

        if ((racesWindow != null) && !racesWindow.IsDisposed && racesWindow.Visible) {
            racesWindow.LoadSettings(currentEntry);
        }

        if ((soloTrainer != null) && !soloTrainer.IsDisposed && soloTrainer.Visible) {
            soloTrainer.LoadParams(currentEntry);
        }

        if ((bestconversationTrainer != null) && !bestconversationTrainer.IsDisposed && bestconversationTrainer.Visible) {
            bestconversationTrainer.LoadParams(currentEntry);
        }

        if ((circuitTrainer != null) && !circuitTrainer.IsDisposed && circuitTrainer.Visible) {
            circuitTrainer.LoadGraphParams(currentEntry);
        }

        if ((melbournewTrainer != null) && !melbournewTrainer.IsDisposed && melbournewTrainer.Visible) {
            melbournewTrainer.LoadParameters(currentEntry);
        }
    }

    /// <summary>
    /// Rebuilds the panel stack with drawing suspended: it closes all panels, then shows carsWindow
    /// at top 0 and each panel that applies directly below the previous one, keeping a running
    /// total in currentWindowOffsetZ. For example, Type 10 yields carsWindow, driversWindow and
    /// raceWindow; Type 11 yields carsWindow and raceWindow; a failed lookup yields carsWindow
    /// alone.
    /// </summary>
    private void ShowPanels() {
        AppHelper.NativeMethods.SuspendDrawing(this);

        // Every panel is closed first, so the decisions below start from an empty container. Close
        // disposes a form shown modelessly, so the IsDisposed checks below then create new
        // instances.
        if ((carsWindow != null) && !carsWindow.IsDisposed) {
            carsWindow.Close();
        }

        if ((bestLaptimeWindow != null) && !bestLaptimeWindow.IsDisposed) {
            bestLaptimeWindow.Close();
        }

        if ((championshipWindow != null) && !championshipWindow.IsDisposed) {
            championshipWindow.Close();
        }

        if ((timetrialsWindow != null) && !timetrialsWindow.IsDisposed) {
            timetrialsWindow.Close();
        }

        if ((racesWindow != null) && !racesWindow.IsDisposed) {
            racesWindow.Close();
        }

        if ((soloTrainer != null) && !soloTrainer.IsDisposed) {
            soloTrainer.Close();
        }

        if ((bestconversationTrainer != null) && !bestconversationTrainer.IsDisposed) {
            bestconversationTrainer.Close();
        }

        if ((circuitTrainer != null) && !circuitTrainer.IsDisposed) {
            circuitTrainer.Close();
        }

        if ((melbournewTrainer != null) && !melbournewTrainer.IsDisposed) {
            melbournewTrainer.Close();
        }

        if ((driversWindow != null) && !driversWindow.IsDisposed) {
            driversWindow.Close();
        }

        if ((raceWindow != null) && !raceWindow.IsDisposed) {
            raceWindow.Close();
        }

        // Frame thickness is outer size minus client size, measured before any resizing; it is
        // added back at the end so that the client area holds the stacked panels.
        int currentWidthOffset = Width - ClientSize.Width;
        int currentHeightOffset = Height - ClientSize.Height;
        int currentWindowOffsetZ = 0;
        LayoutMdi(MdiLayout.Cascade);

        if ((carsWindow == null) || carsWindow.IsDisposed) {
            carsWindow = new RecordEditorForm(uiHost, this);
        }

        carsWindow.MdiParent = this;
        carsWindow.Left = 0;
        carsWindow.Top = currentWindowOffsetZ;
        carsWindow.LoadRecord(currentEntry);
        carsWindow.Show();
        // The stack advances by formHeight, which is cached from the first shown Height while it
        // is still unset (below 1).
        if (carsWindow.formHeight < 1) {
            carsWindow.formHeight = carsWindow.Height;
        }

        currentWindowOffsetZ += carsWindow.formHeight;
        // Each optional panel follows the same pattern. When infoLoaded is true and Type matches,
        // the panel is created if missing or disposed, placed at the running offset, loaded with
        // currentEntry and shown, and the offset grows by its height; otherwise any live instance
        // is closed.
        if (infoLoaded && (selectedInfo.Type == 12)) {
            if ((bestLaptimeWindow == null) || bestLaptimeWindow.IsDisposed) {
                bestLaptimeWindow = new ShapeDialog(uiHost, this);
            }

            bestLaptimeWindow.MdiParent = this;
            bestLaptimeWindow.Left = 0;
            bestLaptimeWindow.Top = currentWindowOffsetZ;
            bestLaptimeWindow.LoadShape(currentEntry);
            bestLaptimeWindow.Show();
            currentWindowOffsetZ += bestLaptimeWindow.Height;
        } else if ((bestLaptimeWindow != null) && !bestLaptimeWindow.IsDisposed) {
            bestLaptimeWindow.Close();
        }

        // Five Type values share this panel; like carsWindow, it advances the stack by a cached
        // FormHeight rather than its current Height.
        if (infoLoaded && ((selectedInfo.Type == 13) || (selectedInfo.Type == 34) || (selectedInfo.Type == 75) || (selectedInfo.Type == 76) || (selectedInfo.Type == 77))) {
            if ((championshipWindow == null) || championshipWindow.IsDisposed) {
                championshipWindow = new EntryEditorForm(uiHost, this);
            }

            championshipWindow.MdiParent = this;
            championshipWindow.Left = 0;
            championshipWindow.Top = currentWindowOffsetZ;
            championshipWindow.LoadRecord(currentEntry);
            championshipWindow.Show();
            if (championshipWindow.FormHeight < 1) {
                championshipWindow.FormHeight = championshipWindow.Height;
            }

            currentWindowOffsetZ += championshipWindow.FormHeight;
        } else if ((championshipWindow != null) && !championshipWindow.IsDisposed) {
            championshipWindow.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 30)) {
            if ((timetrialsWindow == null) || timetrialsWindow.IsDisposed) {
                timetrialsWindow = new SettingsForm2(uiHost);
            }

            timetrialsWindow.MdiParent = this;
            timetrialsWindow.Left = 0;
            timetrialsWindow.Top = currentWindowOffsetZ;
            timetrialsWindow.LoadSettings(currentEntry);
            timetrialsWindow.Show();
            currentWindowOffsetZ += timetrialsWindow.Height;
        } else if ((timetrialsWindow != null) && !timetrialsWindow.IsDisposed) {
            timetrialsWindow.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 31)) {
            if ((racesWindow == null) || racesWindow.IsDisposed) {
                racesWindow = new SettingsForm(uiHost, this);
            }

            racesWindow.MdiParent = this;
            racesWindow.Left = 0;
            racesWindow.Top = currentWindowOffsetZ;
            racesWindow.LoadSettings(currentEntry);
            racesWindow.Show();
            currentWindowOffsetZ += racesWindow.Height;
        } else if ((racesWindow != null) && !racesWindow.IsDisposed) {
            racesWindow.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 70)) {
            if ((soloTrainer == null) || soloTrainer.IsDisposed) {
                soloTrainer = new TrackMapForm(uiHost);
            }

            soloTrainer.MdiParent = this;
            soloTrainer.Left = 0;
            soloTrainer.Top = currentWindowOffsetZ;
            soloTrainer.LoadParams(currentEntry);
            soloTrainer.Show();
            currentWindowOffsetZ += soloTrainer.Height;
        } else if ((soloTrainer != null) && !soloTrainer.IsDisposed) {
            soloTrainer.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 74)) {
            if ((bestconversationTrainer == null) || bestconversationTrainer.IsDisposed) {
                bestconversationTrainer = new GForceSettingsForm(uiHost);
            }

            bestconversationTrainer.MdiParent = this;
            bestconversationTrainer.Left = 0;
            bestconversationTrainer.Top = currentWindowOffsetZ;
            bestconversationTrainer.LoadParams(currentEntry);
            bestconversationTrainer.Show();
            currentWindowOffsetZ += bestconversationTrainer.Height;
        } else if ((bestconversationTrainer != null) && !bestconversationTrainer.IsDisposed) {
            bestconversationTrainer.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 35)) {
            if ((circuitTrainer == null) || circuitTrainer.IsDisposed) {
                circuitTrainer = new TimeGraphSettingsForm(uiHost, this);
            }

            circuitTrainer.MdiParent = this;
            circuitTrainer.Left = 0;
            circuitTrainer.Top = currentWindowOffsetZ;
            circuitTrainer.LoadGraphParams(currentEntry);
            circuitTrainer.Show();
            currentWindowOffsetZ += circuitTrainer.Height;
        } else if ((circuitTrainer != null) && !circuitTrainer.IsDisposed) {
            circuitTrainer.Close();
        }

        if (infoLoaded && (selectedInfo.Type == 14)) {
            if ((melbournewTrainer == null) || melbournewTrainer.IsDisposed) {
                melbournewTrainer = new ImageParamDialog(uiHost, this);
            }

            melbournewTrainer.MdiParent = this;
            melbournewTrainer.Left = 0;
            melbournewTrainer.Top = currentWindowOffsetZ;
            melbournewTrainer.LoadParameters(currentEntry);
            melbournewTrainer.Show();
            currentWindowOffsetZ += melbournewTrainer.Height;
        } else if ((melbournewTrainer != null) && !melbournewTrainer.IsDisposed) {
            melbournewTrainer.Close();
        }

        // Shown for every loaded Type except 11, so it also appears below any of the single-type
        // panels above.
        if (infoLoaded && (selectedInfo.Type != 11)) {
            if ((driversWindow == null) || driversWindow.IsDisposed) {
                driversWindow = new MacroForm(uiHost);
            }

            driversWindow.MdiParent = this;
            driversWindow.Left = 0;
            driversWindow.Top = currentWindowOffsetZ;
            driversWindow.LoadSettings(currentEntry);
            driversWindow.Show();
            currentWindowOffsetZ += driversWindow.Height;
        } else if ((driversWindow != null) && !driversWindow.IsDisposed) {
            driversWindow.Close();
        }

        // Type 10 gets both driversWindow and raceWindow, while Type 11 gets raceWindow without
        // driversWindow.
        if (infoLoaded && ((selectedInfo.Type == 10) || (selectedInfo.Type == 11))) {
            if ((raceWindow == null) || raceWindow.IsDisposed) {
                raceWindow = new SliderForm(uiHost);
            }

            raceWindow.MdiParent = this;
            raceWindow.Left = 0;
            raceWindow.Top = currentWindowOffsetZ;
            raceWindow.LoadSlider(currentEntry);
            raceWindow.Show();
            currentWindowOffsetZ += raceWindow.Height;
        } else if ((raceWindow != null) && !raceWindow.IsDisposed) {
            raceWindow.Close();
        }

        // Height is the stacked panel heights plus the frame height plus ScaleHeight(6); for
        // instance, panels totalling 400 with a 30-pixel frame give 436 if ScaleHeight(6) returns
        // 6.
        TargetHeight = currentWindowOffsetZ + currentHeightOffset + uiHost.ScaleHeight(6);

        Rectangle rect = Screen.GetWorkingArea(this);
        // Capped at the working-area height of the screen holding the form, minus ScaleHeight(16).
        // When the cap applies, the width gains ScaleWidth(22) because the panels no longer fit
        // vertically; e.g. an 800 working area caps the height at 784 if ScaleHeight(16) returns
        // 16.
        if (TargetHeight > (rect.Height - uiHost.ScaleHeight(16))) {
            TargetHeight = rect.Height - uiHost.ScaleHeight(16);
            currentWidthOffset += uiHost.ScaleWidth(22);
        }

        // Only carsWindow's width is measured; the other panels do not affect the form width.
        TargetWidth = carsWindow.Width + currentWidthOffset + uiHost.ScaleWidth(6);

        Height = TargetHeight;
        Width = TargetWidth;
        AppHelper.NativeMethods.ResumeDrawing(this);
    }

    void OnFormShown(object sender, EventArgs e) {
    }

    /// <summary>
    /// Each activation reloads the row list of a visible carsWindow by calling FillRowList(true).
    /// </summary>
    void DeviceHostForm_Activated(object sender, EventArgs e) {
        if ((carsWindow != null) && !carsWindow.IsDisposed && carsWindow.Visible) {
            carsWindow.FillRowList(true);
        }
    }
}
