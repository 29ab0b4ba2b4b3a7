/*
 * Shows a timeline editor that Core.PageRenderer draws into pictureBox1, with rows scrolled
 * vertically and time scrolled horizontally at a pixels-per-second zoom. Scrollbars, zoom buttons,
 * the mouse wheel and resizing update m_ViewStart, m_FirstRow and m_PixelsPerSecond, and each
 * change is passed to PageRenderer.SetView. A mouse press hit-tests the picture to pick an
 * entry/key pair, which is pushed both to the renderer and to the owning MainForm. Buttons,
 * context-menu items and keys add, edit, shift or delete keys through Core.EntryLookup and
 * BreakpointApi; before changing data they stop playback, mark the project modified and save an
 * undo state. ReloadPages attaches the renderer and resets the view, RefreshLayout resyncs the
 * scroll ranges, and m_UpdatingControls mutes handlers while the code itself sets controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class MapEditForm : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.VScrollBar vScrollBar1;
    private System.Windows.Forms.HScrollBar hScrollBar1;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Button button3;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button button4;
    private System.Windows.Forms.Button button5;
    private System.Windows.Forms.Button button6;
    private System.Windows.Forms.Button button7;
    private System.Windows.Forms.ToolTip toolTip2;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
    private System.Windows.Forms.Button button8;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
    /// <summary>
    /// While true, the scroll, zoom and checkbox handlers return at once, so values the code sets
    /// itself are not treated as user input; nested users save and restore the old value instead of
    /// clearing it.
    /// </summary>
    private bool m_UpdatingControls;
    private MainForm m_Control;
    /// <summary>
    /// Time at the left edge of the view, in the same units as BusyState.GetTiming(0); it is kept
    /// within 0..that length by hScrollBar1_Scroll.
    /// </summary>
    private float m_ViewStart;
    /// <summary>
    /// Top visible row; it starts at 1 to match vScrollBar1.Minimum and is kept equal to
    /// vScrollBar1.Value.
    /// </summary>
    private uint m_FirstRow = 1;
    private float m_PixelsPerSecond = 1.0f;
    /// <summary>
    /// uint.MaxValue means no entry is selected; the HitTest call in pictureBox1_MouseDown writes
    /// straight into this field and m_CurrKey.
    /// </summary>
    private uint m_CurrEntry = uint.MaxValue;
    /// <summary>
    /// uint.MaxValue here with a valid entry selects the entry itself rather than one of its keys;
    /// the add, shift and delete handlers branch on that.
    /// </summary>
    private uint m_CurrKey = uint.MaxValue;
    private int m_ToolTipMouseX;
    private int m_ToolTipMouseY;
    /// <summary>
    /// Position of the last tooltip that was built, compared against m_ToolTipMouseX/Y so an
    /// unmoved mouse does not rebuild the text.
    /// </summary>
    private int m_CachedToolTipMouseX;
    private int m_CachedToolTipMouseY;

    public MapEditForm(MainForm form_control)
    {
        m_Control = form_control;
        InitializeComponent();
        // The renderer paints the picture box through its handle, so the form draws only in
        // WM_PAINT with user painting.
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        // Wheel events on the form go through the same path as picture-box mouse moves, where a
        // nonzero Delta scrolls rows.
        MouseWheel += new MouseEventHandler(MapEditForm_MouseWheel);
        pictureBox1.MouseHover += new EventHandler(pictureBox1_MouseHover);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: most buttons and both scrollbars share MapEditForm_KeyDown, and the form's
    /// MouseMove is also routed to MapEditForm_MouseWheel.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
        this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
        this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.button3 = new System.Windows.Forms.Button();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.button4 = new System.Windows.Forms.Button();
        this.button5 = new System.Windows.Forms.Button();
        this.button6 = new System.Windows.Forms.Button();
        this.button7 = new System.Windows.Forms.Button();
        this.checkBox1 = new System.Windows.Forms.CheckBox();
        this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
        this.button8 = new System.Windows.Forms.Button();
        this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // pictureBox1
        // 
        this.pictureBox1.BackColor = System.Drawing.Color.Black;
        this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
        this.pictureBox1.Location = new System.Drawing.Point(12, 33);
        this.pictureBox1.Name = ResourceStrings.LoadStringResource(1183597341);
        this.pictureBox1.Size = new System.Drawing.Size(840, 149);
        this.pictureBox1.TabIndex = 18;
        this.pictureBox1.TabStop = false;
        this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
        this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
        this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
        this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
        this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripMenuItem1,
        this.toolStripMenuItem2,
        this.toolStripMenuItem6,
        this.toolStripMenuItem4,
        this.toolStripMenuItem5,
        this.toolStripMenuItem3});
        this.contextMenuStrip1.Name = ResourceStrings.LoadStringResource(1183597355);
        this.contextMenuStrip1.Size = new System.Drawing.Size(128, 120);
        // 
        // toolStripMenuItem1
        // 
        this.toolStripMenuItem1.Name = ResourceStrings.LoadStringResource(1183597368);
        this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem1.Text = ResourceStrings.LoadStringResource(1183639028);
        this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
        // 
        // toolStripMenuItem2
        // 
        this.toolStripMenuItem2.Name = ResourceStrings.LoadStringResource(1183597396);
        this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem2.Text = ResourceStrings.LoadStringResource(1183614901);
        this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
        // 
        // toolStripMenuItem4
        // 
        this.toolStripMenuItem4.Name = ResourceStrings.LoadStringResource(1183597409);
        this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem4.Text = ResourceStrings.LoadStringResource(1183583573);
        this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
        // 
        // toolStripMenuItem5
        // 
        this.toolStripMenuItem5.Name = ResourceStrings.LoadStringResource(1183582156);
        this.toolStripMenuItem5.Size = new System.Drawing.Size(149, 6);
        // 
        // toolStripMenuItem3
        // 
        this.toolStripMenuItem3.Name = ResourceStrings.LoadStringResource(1183597188);
        this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem3.Text = ResourceStrings.LoadStringResource(1183581505);
        this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
        // 
        // vScrollBar1
        // 
        this.vScrollBar1.LargeChange = 1;
        this.vScrollBar1.Location = new System.Drawing.Point(858, 33);
        this.vScrollBar1.Maximum = 1;
        this.vScrollBar1.Minimum = 1;
        this.vScrollBar1.Name = ResourceStrings.LoadStringResource(1183597215);
        this.vScrollBar1.Size = new System.Drawing.Size(17, 149);
        this.vScrollBar1.TabIndex = 19;
        this.vScrollBar1.Value = 1;
        this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
        this.vScrollBar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // hScrollBar1
        // 
        this.hScrollBar1.LargeChange = 50;
        this.hScrollBar1.Location = new System.Drawing.Point(12, 185);
        this.hScrollBar1.Maximum = 5000;
        this.hScrollBar1.Name = ResourceStrings.LoadStringResource(1183597229);
        this.hScrollBar1.Size = new System.Drawing.Size(840, 17);
        this.hScrollBar1.SmallChange = 10;
        this.hScrollBar1.TabIndex = 20;
        this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
        this.hScrollBar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(12, 4);
        this.button1.Name = ResourceStrings.LoadStringResource(1183597254);
        this.button1.Size = new System.Drawing.Size(65, 23);
        this.button1.TabIndex = 21;
        this.button1.Text = ResourceStrings.LoadStringResource(1183641774);
        this.toolTip1.SetToolTip(this.button1, ResourceStrings.LoadStringResource(1183597270));
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(83, 4);
        this.button2.Name = ResourceStrings.LoadStringResource(1183597305);
        this.button2.Size = new System.Drawing.Size(65, 23);
        this.button2.TabIndex = 22;
        this.button2.Text = ResourceStrings.LoadStringResource(1183641731);
        this.toolTip1.SetToolTip(this.button2, ResourceStrings.LoadStringResource(1183597078));
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        this.button2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button3
        // 
        this.button3.Location = new System.Drawing.Point(162, 4);
        this.button3.Name = ResourceStrings.LoadStringResource(1183597112);
        this.button3.Size = new System.Drawing.Size(80, 23);
        this.button3.TabIndex = 23;
        this.button3.Text = ResourceStrings.LoadStringResource(1183597143);
        this.toolTip1.SetToolTip(this.button3, ResourceStrings.LoadStringResource(1183597156));
        this.button3.UseVisualStyleBackColor = true;
        this.button3.Click += new System.EventHandler(this.button3_Click);
        this.button3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button4
        // 
        this.button4.Location = new System.Drawing.Point(742, 4);
        this.button4.Name = ResourceStrings.LoadStringResource(1183597982);
        this.button4.Size = new System.Drawing.Size(110, 23);
        this.button4.TabIndex = 24;
        this.button4.Text = ResourceStrings.LoadStringResource(1183588768);
        this.toolTip1.SetToolTip(this.button4, ResourceStrings.LoadStringResource(1183597993));
        this.button4.UseVisualStyleBackColor = true;
        this.button4.Click += new System.EventHandler(this.button4_Click);
        this.button4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button5
        // 
        this.button5.Location = new System.Drawing.Point(292, 4);
        this.button5.Name = ResourceStrings.LoadStringResource(1183636881);
        this.button5.Size = new System.Drawing.Size(65, 23);
        this.button5.TabIndex = 25;
        this.button5.Text = ResourceStrings.LoadStringResource(1183639028);
        this.toolTip1.SetToolTip(this.button5, ResourceStrings.LoadStringResource(1183598037));
        this.button5.UseVisualStyleBackColor = true;
        this.button5.Click += new System.EventHandler(this.button5_Click);
        this.button5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button6
        // 
        this.button6.Location = new System.Drawing.Point(363, 4);
        this.button6.Name = ResourceStrings.LoadStringResource(1183598065);
        this.button6.Size = new System.Drawing.Size(65, 23);
        this.button6.TabIndex = 26;
        this.button6.Text = ResourceStrings.LoadStringResource(1183614901);
        this.toolTip1.SetToolTip(this.button6, ResourceStrings.LoadStringResource(1183597834));
        this.button6.UseVisualStyleBackColor = true;
        this.button6.Click += new System.EventHandler(this.button6_Click);
        this.button6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // button7
        // 
        this.button7.Location = new System.Drawing.Point(516, 4);
        this.button7.Name = ResourceStrings.LoadStringResource(1183636969);
        this.button7.Size = new System.Drawing.Size(65, 23);
        this.button7.TabIndex = 27;
        this.button7.Text = ResourceStrings.LoadStringResource(1183581505);
        this.toolTip1.SetToolTip(this.button7, ResourceStrings.LoadStringResource(1183597908));
        this.button7.UseVisualStyleBackColor = true;
        this.button7.Click += new System.EventHandler(this.button7_Click);
        this.button7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        // 
        // checkBox1
        // 
        this.checkBox1.AutoSize = true;
        this.checkBox1.Checked = true;
        this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBox1.Location = new System.Drawing.Point(608, 8);
        this.checkBox1.Name = ResourceStrings.LoadStringResource(1183597947);
        this.checkBox1.Size = new System.Drawing.Size(103, 17);
        this.checkBox1.TabIndex = 28;
        this.checkBox1.Text = ResourceStrings.LoadStringResource(1183597716);
        this.toolTip1.SetToolTip(this.checkBox1, ResourceStrings.LoadStringResource(1183597742));
        this.checkBox1.UseVisualStyleBackColor = true;
        this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
        // 
        // toolTip2
        // 
        this.toolTip2.Active = false;
        // 
        // button8
        // 
        this.button8.Location = new System.Drawing.Point(435, 4);
        this.button8.Name = ResourceStrings.LoadStringResource(1183597806);
        this.button8.Size = new System.Drawing.Size(65, 23);
        this.button8.TabIndex = 29;
        this.button8.Text = ResourceStrings.LoadStringResource(1183597816);
        this.toolTip1.SetToolTip(this.button8, ResourceStrings.LoadStringResource(1183597580));
        this.button8.UseVisualStyleBackColor = true;
        this.button8.Click += new System.EventHandler(this.button8_Click);
        // 
        // toolStripMenuItem6
        // 
        this.toolStripMenuItem6.Name = ResourceStrings.LoadStringResource(1183597658);
        this.toolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
        this.toolStripMenuItem6.Text = ResourceStrings.LoadStringResource(1183597816);
        this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
        // 
        // MapEditForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(884, 212);
        this.Controls.Add(this.button8);
        this.Controls.Add(this.checkBox1);
        this.Controls.Add(this.button7);
        this.Controls.Add(this.button6);
        this.Controls.Add(this.button5);
        this.Controls.Add(this.button4);
        this.Controls.Add(this.button3);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.hScrollBar1);
        this.Controls.Add(this.vScrollBar1);
        this.Controls.Add(this.pictureBox1);
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(900, 140);
        this.Name = ResourceStrings.LoadStringResource(1183597684);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.LoadStringResource(1183598466);
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MapEditForm_HelpButtonClicked);
        this.Load += new System.EventHandler(this.MapEditForm_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapEditForm_KeyDown);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapEditForm_MouseWheel);
        this.Resize += new System.EventHandler(this.MapEditForm_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Resets the editor for new content: rebinds the renderer to the current picture size, drops
    /// the selection, starts the view at the main form's current time on row 1, then fits the whole
    /// length via button3_Click and restores the tooltip setting from the registry (default 1,
    /// checked). All of this runs with m_UpdatingControls set, so the checkbox change is not
    /// written back.
    /// </summary>
    public void ReloadPages()
    {
        m_UpdatingControls = true;
        Core.PageRenderer.Attach(pictureBox1.Handle, (uint)pictureBox1.Width, (uint)pictureBox1.Height);
        ClearSelection();
        m_ViewStart = m_Control.CurrentTime;
        m_FirstRow = 1;
        m_PixelsPerSecond = 1.0f;
        // With zero rows the maximum falls back to Minimum (1), so the bar keeps a valid range.
        int max = (int)Core.PageRenderer.RowCount();
        if (vScrollBar1.Minimum > max) {
            max = vScrollBar1.Minimum;
        }
        // Value 1 lies within every range this bar can have, because Minimum is 1 and Maximum is
        // never set below it, so it is set before Maximum.
        vScrollBar1.Value = (int)m_FirstRow;
        vScrollBar1.Maximum = max;
        ResetHScroll();
        button3_Click(null, null);
        if (AppHelper.ReadRegistryInt(ResourceStrings.LoadStringResource(1183598485), 1) > 0) {
            checkBox1.Checked = true;
        } else {
            checkBox1.Checked = false;
        }
        m_UpdatingControls = false;
    }

    public void ClearSelection()
    {
        m_CurrEntry = uint.MaxValue;
        m_CurrKey = uint.MaxValue;
        Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);
    }

    /// <summary>
    /// Called when row count or length changes: clamps the row scrollbar to the new count and
    /// redraws. If the current first row is past the new maximum (e.g. row 12 with 8 rows), it
    /// moves to 8 and the view is reapplied.
    /// </summary>
    public void RefreshLayout()
    {
        bool old_updating = m_UpdatingControls;
        m_UpdatingControls = true;

        int max = (int)Core.PageRenderer.RowCount();
        if (vScrollBar1.Minimum > max) {
            max = vScrollBar1.Minimum;
        }
        if (vScrollBar1.Value > max) {
            vScrollBar1.Value = max;
            m_FirstRow = (uint)vScrollBar1.Value;
            Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
        }
        vScrollBar1.Maximum = max;
        ResetHScroll();

        m_UpdatingControls = old_updating;
        Core.PageRenderer.Redraw(0u);
    }

    /// <summary>
    /// Maps m_ViewStart onto the horizontal bar in proportion to the total length. For example,
    /// with a view start of 30, a length of 120 and Maximum 5049, the position is 0.25 * 5049 =
    /// 1262; a length of 0 gives position 0.
    /// </summary>
    private void ResetHScroll()
    {
        float max = Core.BusyState.GetTiming(0);

        int pos;
        if (max > 0.0f) {
            pos = (int)(m_ViewStart / max * hScrollBar1.Maximum);
        } else {
            pos = 0;
        }
        if (pos < hScrollBar1.Minimum) {
            pos = hScrollBar1.Minimum;
        } else if (pos > hScrollBar1.Maximum) {
            pos = hScrollBar1.Maximum;
        }
        hScrollBar1.Value = pos;
    }

    private void MapEditForm_Load(object sender, EventArgs e)
    {
        // A user drag can reach at most Maximum - LargeChange + 1, so with LargeChange 50 this
        // sets Maximum to 5049 and the largest reachable value to 5000.
        hScrollBar1.Maximum = hScrollBar1.LargeChange - 1 + 5000;
    }

    private void MapEditForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        AppHelper.OpenLink(ResourceStrings.LoadStringResource(1183598511));
        // Cancelling stops the form from entering its built-in help-cursor mode after the link is
        // opened.
        e.Cancel = true;
    }

    private void pictureBox1_Paint(object sender, PaintEventArgs e)
    {
        // The picture box paints nothing itself; the renderer redraws into the handle it was
        // attached to.
        Core.PageRenderer.Redraw(1u);
    }

    private void MapEditForm_Resize(object sender, EventArgs e)
    {
        // The picture fills the client area minus margins, the vertical bar and the button strip;
        // the scrollbars are then placed against its edges and the renderer is reattached at the
        // new size.
        pictureBox1.Width = ClientRectangle.Width - (m_Control.ScaleWidth(16) + vScrollBar1.Width);
        pictureBox1.Height = ClientRectangle.Height - (button1.Top + button1.Height + m_Control.ScaleHeight(8) + hScrollBar1.Height);
        button4.Left = pictureBox1.Left + pictureBox1.Width - button4.Width;
        vScrollBar1.Top = pictureBox1.Top;
        vScrollBar1.Height = pictureBox1.Height;
        vScrollBar1.Left = pictureBox1.Left + pictureBox1.Width;
        hScrollBar1.Top = pictureBox1.Top + pictureBox1.Height;
        hScrollBar1.Left = pictureBox1.Left;
        hScrollBar1.Width = pictureBox1.Width;
        Core.PageRenderer.Attach(pictureBox1.Handle, (uint)pictureBox1.Width, (uint)pictureBox1.Height);
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
    {
        if (m_UpdatingControls) {
            return;
        }
        // Rows move one at a time (LargeChange 1), so the bar value is taken directly as the first
        // row.
        m_FirstRow = (uint)vScrollBar1.Value;
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
    {
        if (m_UpdatingControls) {
            return;
        }
        float max = Core.BusyState.GetTiming(0);
        // The inverse of ResetHScroll. For example, value 2524 of Maximum 5049 with a length of
        // 120 gives a start of about 60.
        m_ViewStart = hScrollBar1.Value / (float)hScrollBar1.Maximum * max;
        if (m_ViewStart < 0.0f) {
            m_ViewStart = 0.0f;
        } else if (m_ViewStart > max) {
            m_ViewStart = max;
        }
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    /// <summary>
    /// Zoom in: each press doubles pixels per second, so three presses from 1 give 8.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        if (m_UpdatingControls) {
            return;
        }
        m_PixelsPerSecond *= 2.0f;
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    private void button2_Click(object sender, EventArgs e)
    {
        if (m_UpdatingControls) {
            return;
        }
        // Zoom out: each press halves pixels per second, the inverse of button1.
        m_PixelsPerSecond /= 2.0f;
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    /// <summary>
    /// Fit: scales the whole length to 300 pixels and scrolls to the start. For example, a length
    /// of 60 gives 5 pixels per second; lengths of 0.1 or less fall back to 1.
    /// </summary>
    private void button3_Click(object sender, EventArgs e)
    {
        float max = Core.BusyState.GetTiming(0);
        if (max > 0.1f) {
            m_PixelsPerSecond = 300.0f / max;
        } else {
            m_PixelsPerSecond = 1.0f;
        }
        // The flag is saved and restored rather than cleared, because ReloadPages calls this
        // method while the flag is already set.
        bool old_updating = m_UpdatingControls;
        m_UpdatingControls = true;
        m_ViewStart = 0.0f;
        ResetHScroll();
        m_UpdatingControls = old_updating;
        Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
    }

    /// <summary>
    /// Serves both picture-box moves (coordinates relative to the picture) and wheel events
    /// forwarded from the form (coordinates relative to the form), and keeps the hover tooltip
    /// current.
    /// </summary>
    private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
    {
        int x = e.X;
        int y = e.Y;

        if (e.Delta != 0 && m_UpdatingControls == false) { // mouse wheel
            m_UpdatingControls = true;
            // A wheel turned toward the user (negative Delta) moves down one row, up to the bar
            // Maximum; the other way moves up to Minimum.
            if (e.Delta < 0) {
                if (m_FirstRow < vScrollBar1.Maximum) {
                    m_FirstRow++;
                }
            } else if (m_FirstRow > vScrollBar1.Minimum) {
                m_FirstRow--;
            }
            vScrollBar1.Value = (int)m_FirstRow;
            m_UpdatingControls = false;
            Core.PageRenderer.SetView(m_ViewStart, m_FirstRow, m_PixelsPerSecond);
        }

        // Form coordinates are shifted into picture space; a point outside the picture hides any
        // shown tooltip and stops here.
        if (sender != pictureBox1) {
            x -= pictureBox1.Left;
            y -= pictureBox1.Top;
            if (x < 0 || y < 0 || x >= pictureBox1.Width || y >= pictureBox1.Height) {
                // tooltip
                if (toolTip2.Active) {
                    toolTip2.Hide(pictureBox1);
                    toolTip2.Active = false;
                }

                return;
            }
        }
        m_ToolTipMouseX = x;
        m_ToolTipMouseY = y;
        // A wheel step rebuilds the tooltip even when the mouse has not moved, because a different
        // row is now under it.
        if (x != m_CachedToolTipMouseX || y != m_CachedToolTipMouseY || e.Delta != 0) {
            UpdateToolTip();
        }
    }

    /// <summary>
    /// A negative HitTest result is a miss and clears the selection. A hit selects the entry/key
    /// written by HitTest; a hit time of 0 or more stops playback and moves the main form's current
    /// time there, capped at the total length.
    /// </summary>
    private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
    {
        float clicked_time = -1.0f;
        if (Core.PageRenderer.HitTest((uint)e.X, (uint)e.Y, ref m_CurrEntry, ref m_CurrKey, ref clicked_time) < 0) {
            m_CurrEntry = uint.MaxValue;
            m_CurrKey = uint.MaxValue;
            Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);
            return;
        }
        Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);

        if (clicked_time >= 0.0f) {
            float project_length = Core.BusyState.GetTiming(0);
            if (clicked_time > project_length) {
                clicked_time = project_length;
            }
            Core.PlaybackEngine.Stop();
            m_Control.CurrentTime = clicked_time;
            m_Control.RefreshView();
        }
        if (m_CurrEntry != uint.MaxValue) {
            m_Control.SelectEntry(m_CurrEntry);
            // Takes focus back to this form after the main form has selected the entry.
            Select();
        }
    }

    private void pictureBox1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Double-click, like the context-menu item, opens the main form's details for the selected
    /// entry.
    /// </summary>
    private void pictureBox1_DoubleClick(object sender, EventArgs e)
    {
        if (m_CurrEntry != uint.MaxValue) {
            m_Control.ShowDetails(null, null);
        }
    }

    private void pictureBox1_MouseHover(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Builds the hover text for the point under the mouse, or hides the tooltip if the checkbox is
    /// off or the hit test misses. For an entry, it shows the span of the hovered key. Key k runs
    /// to key k+1, and the entry itself (key uint.MaxValue) runs to key 0. If the next key is past
    /// the last one (e.g. key 2 of 3), the span runs to the total length and the end shows a fixed
    /// text.
    /// </summary>
    private void UpdateToolTip()
    {
        float time = -1.0f;
        uint entry = uint.MaxValue;
        uint key = uint.MaxValue;
        if (!checkBox1.Checked || Core.PageRenderer.HitTest((uint)m_ToolTipMouseX, (uint)m_ToolTipMouseY, ref entry, ref key, ref time) < 0) {
            if (toolTip2.Active) {
                toolTip2.Hide(pictureBox1);
                toolTip2.Active = false;
            }
            return;
        }

        string line_end = ResourceStrings.LoadStringResource(1183587700);
        string text = ResourceStrings.LoadStringResource(1183598528) + Core.ValueFormatter.FormatTime(time) + line_end;
        if (entry != uint.MaxValue) {
            float start = Core.EntryLookup.GetKeyTime(entry, key);
            string start_text = Core.ValueFormatter.FormatTime(start);

            uint next = (key == uint.MaxValue) ? 0u : key + 1;
            float end;
            string end_text;
            if (next >= Core.EntryLookup.GetKeyCount(entry)) {
                end = Core.BusyState.GetTiming(0);
                end_text = ResourceStrings.LoadStringResource(1183636659);
            } else {
                end = Core.EntryLookup.GetKeyTime(entry, next);
                end_text = Core.ValueFormatter.FormatTime(end);
            }
            float length = end - start;

            uint source = Core.EntryLookup.GetKeySource(entry, key);
            string source_name = string.Empty;
            uint source_kind = 0;
            string source_kind_name = string.Empty;
            float sample_interval = 0.0f;
            // When the source is 255, the device lookups are skipped and source_kind stays 0, so
            // the source lines below are left out.
            if (source != 255) {
                source_name = Core.DeviceTable.GetName(source);
                source_kind = Core.DeviceTable.GetChannelKind(source);
                source_kind_name = Core.DeviceTable.KindNames[source_kind];
                sample_interval = Core.DeviceTable.GetSampleInterval(source);
            }

            uint kind = Core.BreakpointApi.GetKind(entry);
            string kind_name = Core.BreakpointApi.GetKindName(kind);

            text += ResourceStrings.LoadStringResource(1183598549) + Core.BreakpointApi.GetDataDesc(entry) + line_end;
            text += ResourceStrings.LoadStringResource(1183598566) + start_text +
                ResourceStrings.LoadStringResource(1183636665) + end_text + line_end;
            text += ResourceStrings.LoadStringResource(1183587471) + Core.ValueFormatter.FormatTime(length) + line_end;
            text += ResourceStrings.LoadStringResource(1183598582) + kind_name + line_end;
            if (source_kind != 0) {
                text += source_kind_name + ResourceStrings.LoadStringResource(1183598338) + source_name + line_end;
                if (sample_interval > 0.0f) {
                    text += ResourceStrings.LoadStringResource(1183598357) + Core.ValueFormatter.FormatTime(sample_interval) + line_end;
                }
            }
        }

        // Records where this text was built so MouseMove can skip rebuilding it until the mouse
        // moves.
        m_CachedToolTipMouseX = m_ToolTipMouseX;
        m_CachedToolTipMouseY = m_ToolTipMouseY;
        toolTip2.UseAnimation = false;
        toolTip2.UseFading = false;
        toolTip2.ShowAlways = true;
        toolTip2.Active = true;
        // The tooltip is placed 20 scaled pixels right of the cursor so it does not sit under the
        // pointer.
        toolTip2.Show(text, pictureBox1, m_ToolTipMouseX + m_Control.ScaleWidth(20), m_ToolTipMouseY);
    }

    private void MapEditForm_MouseWheel(object sender, MouseEventArgs e)
    {
        pictureBox1_MouseMove(sender, e);
    }

    /// <summary>
    /// Lets the main form apply a new length, then refits the zoom (button3) only if the length
    /// actually changed.
    /// </summary>
    private void button4_Click(object sender, EventArgs e)
    {
        float max = Core.BusyState.GetTiming(0);
        m_Control.ApplyLengthInput(null, null);
        if (max != Core.BusyState.GetTiming(0)) {
            button3_Click(null, null);
        }
    }

    /// <summary>
    /// Adds a key to the selected entry at a time the user types, prefilled with the current time.
    /// The time must be later than the entry's own start (GetKeyTime with uint.MaxValue). On
    /// success the new key is selected, the current time moves to it and the details are shown.
    /// </summary>
    private void button5_Click(object sender, EventArgs e)
    {
        if (m_CurrEntry == uint.MaxValue) {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183598380),
                m_Control.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        Core.PlaybackEngine.Stop();

        bool cancelled = false;
        string time_text = m_Control.PromptInput(
            ResourceStrings.LoadStringResource(1183636701),
            ResourceStrings.LoadStringResource(1183637420),
            ResourceStrings.LoadStringResource(1183636559),
            Core.ValueFormatter.FormatTime(m_Control.CurrentTime),
            Dialogs.InputMode.TextBox, ref cancelled);
        if (cancelled) {
            return;
        }
        float key_time = Core.ValueFormatter.ParseTime(time_text);

        if (key_time <= Core.EntryLookup.GetKeyTime(m_CurrEntry, uint.MaxValue)) {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183636581),
                ResourceStrings.LoadStringResource(1183637420), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // The project is marked modified and an undo state saved before AddKey runs, so the change
        // can be rolled back.
        m_Control.SetModified(true);
        Core.BusyState.SaveUndoState();
        uint new_key = Core.EntryLookup.AddKey(m_CurrEntry, key_time);
        Core.ErrorReporter.ReportLastError();
        // AddKey returns uint.MaxValue on failure; the selection is then left as it was.
        if (new_key == uint.MaxValue) {
            // fail
            return;
        }
        // activate only if successful
        m_CurrKey = new_key;
        Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);
        m_Control.CurrentTime = Core.EntryLookup.GetKeyTime(m_CurrEntry, m_CurrKey);
        m_Control.RefreshView();
        m_Control.SelectEntry(m_CurrEntry);
        if (m_CurrEntry != uint.MaxValue) {
            m_Control.ShowDetails(null, null);
        }
        Select();
    }

    /// <summary>
    /// Edits the selected entry/key in a modal EditAmountForm. The modified flag and undo snapshot
    /// are set before the dialog opens, so they also happen when it is cancelled.
    /// </summary>
    private void button6_Click(object sender, EventArgs e)
    {
        if (m_CurrEntry == uint.MaxValue) {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183598445),
                m_Control.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        Core.PlaybackEngine.Stop();
        m_Control.SetModified(true);
        Core.BusyState.SaveUndoState();
        EditAmountForm key_form = new EditAmountForm();
        AddOwnedForm(key_form);
        key_form.Open(m_CurrEntry, m_CurrKey);
        DialogResult result = key_form.ShowDialog();
        if (result == DialogResult.OK) {
            if (key_form.ValueChanged) {
                // When the dialog reports the key as overwritten, the old selection is dropped;
                // otherwise the key is redrawn and the current time follows it.
                if (key_form.Overwritten) {
                    m_CurrEntry = uint.MaxValue;
                    m_CurrKey = uint.MaxValue;
                    Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);
                } else {
                    Core.PageRenderer.Redraw(1u);
                    m_Control.CurrentTime = Core.EntryLookup.GetKeyTime(m_CurrEntry, m_CurrKey);
                }
            }
            m_Control.RefreshView();
            m_Control.SelectEntry(m_CurrEntry);
            Select();
        }
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
        key_form.Dispose();
    }

    /// <summary>
    /// Shifts the selected key by a signed amount the user types. Negative shifts are checked
    /// first: the key may not go below 0 or reach the previous key. For example, key 2 at 10 with
    /// key 1 at 8 and an amount of -3 gives 7, which is not past 8 and is rejected. For key 0, the
    /// previous time is the entry start (index uint.MaxValue).
    /// </summary>
    private void button8_Click(object sender, EventArgs e)
    {
        if (m_CurrEntry == uint.MaxValue) {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183598380),
                m_Control.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        Core.PlaybackEngine.Stop();

        bool cancelled = false;
        string amount_text = m_Control.PromptInput(
            ResourceStrings.LoadStringResource(1183598258),
            ResourceStrings.LoadStringResource(1183598177),
            ResourceStrings.LoadStringResource(1183611267),
            ResourceStrings.LoadStringResource(1183611292),
            Dialogs.InputMode.SignedNumber, ref cancelled);
        if (cancelled) {
            return;
        }
        float amount = Core.ValueFormatter.ParseTime(amount_text);

        if (amount < 0.0f) {
            float new_start = Core.EntryLookup.GetKeyTime(m_CurrEntry, m_CurrKey) + amount;
            uint prev_index = uint.MaxValue;
            if (m_CurrKey > 0) {
                prev_index = m_CurrKey - 1;
            }
            float prev_start = Core.EntryLookup.GetKeyTime(m_CurrEntry, prev_index);
            if (new_start < 0.0f) {
                MessageBox.Show(ResourceStrings.LoadStringResource(1183611298),
                    ResourceStrings.LoadStringResource(1183598177), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // When the entry itself is selected (key uint.MaxValue), only the check against 0
            // applies.
            if (m_CurrKey != uint.MaxValue && new_start <= prev_start) {
                MessageBox.Show(ResourceStrings.LoadStringResource(1183611374),
                    ResourceStrings.LoadStringResource(1183598177), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        m_Control.SetModified(true);
        Core.BusyState.SaveUndoState();
        if (Core.EntryLookup.ShiftKey(m_CurrEntry, m_CurrKey, amount) != 0) {
            Core.ErrorReporter.ReportLastError();
        }
        m_Control.CurrentTime = Core.EntryLookup.GetKeyTime(m_CurrEntry, m_CurrKey);
        m_Control.RefreshView();
        m_Control.SelectEntry(m_CurrEntry);
        Select();
    }

    /// <summary>
    /// Deletes after a Yes/No confirmation. With no key selected, the whole entry is removed, the
    /// main form's list is reloaded and the selection cleared. Otherwise, only the key is removed
    /// and the selection steps back one key (deleting key 3 selects key 2), or to the entry itself
    /// when key 0 was removed.
    /// </summary>
    private void button7_Click(object sender, EventArgs e)
    {
        if (m_CurrEntry == uint.MaxValue) {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183598445),
                m_Control.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        Core.PlaybackEngine.Stop();
        if (m_CurrKey == uint.MaxValue) {
            DialogResult result = MessageBox.Show(ResourceStrings.LoadStringResource(1183611187) +
                Core.BreakpointApi.GetDataDesc(m_CurrEntry) + ResourceStrings.LoadStringResource(1183611018),
                ResourceStrings.LoadStringResource(1183611050), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes) {
                return;
            }
            m_Control.SetModified(true);
            Core.BusyState.SaveUndoState();
            if (Core.BreakpointApi.Remove(m_CurrEntry, 1) != 0) {
                Core.ErrorReporter.ReportLastError();
            }

            m_Control.ReloadEntryList(uint.MaxValue);
            m_CurrEntry = uint.MaxValue;
            m_CurrKey = uint.MaxValue;
        } else {
            DialogResult result = MessageBox.Show(ResourceStrings.LoadStringResource(1183611087) +
                Core.BreakpointApi.GetDataDesc(m_CurrEntry) + ResourceStrings.LoadStringResource(1183611102),
                ResourceStrings.LoadStringResource(1183637347), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes) {
                return;
            }
            m_Control.SetModified(true);
            Core.BusyState.SaveUndoState();
            if (Core.EntryLookup.RemoveKey(m_CurrEntry, m_CurrKey) != 0) {
                Core.ErrorReporter.ReportLastError();
            }

            if (m_CurrKey == 0) {
                m_CurrKey = uint.MaxValue;
            } else {
                m_CurrKey--;
            }
        }
        Core.PageRenderer.Select(m_CurrEntry, m_CurrKey);
        m_Control.RefreshView();
        m_Control.SelectEntry(m_CurrEntry);
        Select();
    }

    /// <summary>
    /// Delete and Enter act like the delete and edit buttons; Keys.Enter and Keys.Return share one
    /// value, so the second test adds nothing. F5 forces a redraw.
    /// </summary>
    private void MapEditForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete) {
            button7_Click(sender, null);
            return;
        }
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
            button6_Click(sender, null);
            return;
        }
        if (e.KeyCode == Keys.F5) {
            Core.PageRenderer.Redraw(1u);
        }
    }

    /// <summary>
    /// Stores the tooltip setting in the registry as 1 or 0, the value ReloadPages reads;
    /// unchecking also hides any visible tooltip.
    /// </summary>
    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (m_UpdatingControls) {
            return;
        }

        if (checkBox1.Checked) {
            AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183598485), 1);
            return;
        }
        AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183598485), 0);
        if (toolTip2.Active) {
            toolTip2.Hide(pictureBox1);
            toolTip2.Active = false;
        }
    }

    /// <summary>
    /// Context-menu items forward to the matching buttons: add, edit, delete, shift, and details
    /// via the double-click handler.
    /// </summary>
    private void toolStripMenuItem1_Click(object sender, EventArgs e)
    {
        button5_Click(sender, e);
    }

    private void toolStripMenuItem2_Click(object sender, EventArgs e)
    {
        button6_Click(sender, e);
    }

    private void toolStripMenuItem3_Click(object sender, EventArgs e)
    {
        button7_Click(sender, e);
    }

    private void toolStripMenuItem4_Click(object sender, EventArgs e)
    {
        pictureBox1_DoubleClick(sender, e);
    }

    private void toolStripMenuItem6_Click(object sender, EventArgs e)
    {
        button8_Click(sender, e);
    }
}
