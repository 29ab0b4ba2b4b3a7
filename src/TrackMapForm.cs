/*
 * Edits the drawing parameters of one track map element through a borderless panel of check boxes,
 * color swatches, spinners, a lap list and a zoom scroll bar. LoadParams copies the element's
 * native parameter block into the cached struct ps and fills the controls while the inUpdate flag
 * mutes their change handlers. Each handler writes its own part of ps, raises inUpdate while it
 * ticks companion controls, and then calls SaveSettings. SaveSettings folds the check box states
 * into ps, sends the whole struct back to the native side and asks the main form to redraw. A
 * color is hidden by setting its top byte to 0xff and shown by clearing that byte, so the swatch
 * color and the on/off state share one field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class TrackMapForm : Form
{
  private System.ComponentModel.IContainer components = null;

  /// <summary>
  /// Owner window, told of every saved change through SetModified and RefreshView.
  /// </summary>
  MainForm mainForm;

  /// <summary>
  /// Stays uint.MaxValue until LoadParams runs; SaveSettings writes to whatever id is held here.
  /// </summary>
  uint elementId = uint.MaxValue;
  /// <summary>
  /// Re-entrancy guard: while true, the change handlers return at once, so setting controls from
  /// code neither saves nor cascades.
  /// </summary>
  bool inUpdate = false;
  /// <summary>
  /// Managed copy of the element's parameters; handlers edit it in place and SaveSettings writes
  /// the whole struct back, including fields this form never touches.
  /// </summary>
  TrackMapParamStruct ps;
  /// <summary>
  /// Only ChannelIndex is read, to size the lap list.
  /// </summary>
  Core.BreakpointApi.DeviceInfo info;

  private PictureBox pictureBoxMapColor;
  private CheckBox checkBoxMapColor;
  private PictureBox pictureBoxMapLowColor;
  private PictureBox pictureBoxMapEdgeColor;
  private CheckBox checkBoxMapLowColor;
  private CheckBox checkBoxMapEdgeColor;
  private NumericUpDown numericUpDownMapLineSize;
  private Label labelMapLineSize;
  private CheckBox checkBoxStartColor;
  private PictureBox pictureBoxStartColor;
  private Label labelPosSize;
  private NumericUpDown numericUpDownPosSize;
  private PictureBox pictureBoxPosColor;
  private CheckBox checkBoxPosColor;
  private PictureBox pictureBoxGhostColor;
  private CheckBox checkBoxGhostColor;
  private NumericUpDown numericUpDownStartSize;
  private CheckBox checkBoxPosHalf;
  private CheckBox checkBoxPosGhostColor;
  private CheckBox checkBoxStraighten;
  private CheckBox checkBoxZoomArea;
  private HScrollBar hScrollBarZoomArea;
  private ToolTip toolTip;
  private ComboBox comboBoxLap;
  private Label label1;
  private CheckBox checkBoxBigPosHalf;
  private CheckBox checkBoxStartAngle;
  private NumericUpDown numericUpDownStartLineAngle;
  private CheckBox checkBoxStart;
  private Label label2;
  private CheckBox checkBoxTwice;

  public TrackMapForm(MainForm mainForm)
  {
    this.mainForm = mainForm;
    InitializeComponent();
  }

  /// <summary>
  /// Releases the designer container and, with it, the tooltip created on it.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region コードは Windows フォーム デザイナで生成されました

  /// <summary>
  /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
  /// コード エディタで変更しないでください。
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.pictureBoxMapColor = new System.Windows.Forms.PictureBox();
    this.checkBoxMapColor = new System.Windows.Forms.CheckBox();
    this.pictureBoxMapLowColor = new System.Windows.Forms.PictureBox();
    this.pictureBoxMapEdgeColor = new System.Windows.Forms.PictureBox();
    this.checkBoxMapLowColor = new System.Windows.Forms.CheckBox();
    this.checkBoxMapEdgeColor = new System.Windows.Forms.CheckBox();
    this.numericUpDownMapLineSize = new System.Windows.Forms.NumericUpDown();
    this.labelMapLineSize = new System.Windows.Forms.Label();
    this.checkBoxStartColor = new System.Windows.Forms.CheckBox();
    this.pictureBoxStartColor = new System.Windows.Forms.PictureBox();
    this.labelPosSize = new System.Windows.Forms.Label();
    this.numericUpDownPosSize = new System.Windows.Forms.NumericUpDown();
    this.pictureBoxPosColor = new System.Windows.Forms.PictureBox();
    this.checkBoxPosColor = new System.Windows.Forms.CheckBox();
    this.pictureBoxGhostColor = new System.Windows.Forms.PictureBox();
    this.checkBoxGhostColor = new System.Windows.Forms.CheckBox();
    this.numericUpDownStartSize = new System.Windows.Forms.NumericUpDown();
    this.checkBoxPosHalf = new System.Windows.Forms.CheckBox();
    this.checkBoxPosGhostColor = new System.Windows.Forms.CheckBox();
    this.checkBoxStraighten = new System.Windows.Forms.CheckBox();
    this.checkBoxZoomArea = new System.Windows.Forms.CheckBox();
    this.hScrollBarZoomArea = new System.Windows.Forms.HScrollBar();
    this.toolTip = new System.Windows.Forms.ToolTip(this.components);
    this.checkBoxBigPosHalf = new System.Windows.Forms.CheckBox();
    this.checkBoxStartAngle = new System.Windows.Forms.CheckBox();
    this.numericUpDownStartLineAngle = new System.Windows.Forms.NumericUpDown();
    this.checkBoxStart = new System.Windows.Forms.CheckBox();
    this.checkBoxTwice = new System.Windows.Forms.CheckBox();
    this.comboBoxLap = new System.Windows.Forms.ComboBox();
    this.label1 = new System.Windows.Forms.Label();
    this.label2 = new System.Windows.Forms.Label();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapLowColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapEdgeColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMapLineSize)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStartColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosSize)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPosColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGhostColor)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartSize)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLineAngle)).BeginInit();
    this.SuspendLayout();
    // 
    // pictureBoxMapColor
    // 
    this.pictureBoxMapColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxMapColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxMapColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxMapColor.Location = new System.Drawing.Point(90, 30);
    this.pictureBoxMapColor.Name = "pictureBoxMapColor";
    this.pictureBoxMapColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxMapColor.TabIndex = 54;
    this.pictureBoxMapColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxMapColor, "Map baseline color\r\n地図のベースライン色");
    this.pictureBoxMapColor.Click += new System.EventHandler(this.pictureBoxMapColor_Click);
    // 
    // checkBoxMapColor
    // 
    this.checkBoxMapColor.AutoSize = true;
    this.checkBoxMapColor.Location = new System.Drawing.Point(7, 33);
    this.checkBoxMapColor.Name = "checkBoxMapColor";
    this.checkBoxMapColor.Size = new System.Drawing.Size(75, 17);
    this.checkBoxMapColor.TabIndex = 53;
    this.checkBoxMapColor.Text = "Base Color";
    this.toolTip.SetToolTip(this.checkBoxMapColor, "Display map baseline\r\n地図のベースラインを\r\n表示する");
    this.checkBoxMapColor.UseVisualStyleBackColor = true;
    this.checkBoxMapColor.CheckedChanged += new System.EventHandler(this.checkBoxMapColor_CheckedChanged);
    // 
    // pictureBoxMapLowColor
    // 
    this.pictureBoxMapLowColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxMapLowColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxMapLowColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxMapLowColor.Location = new System.Drawing.Point(172, 86);
    this.pictureBoxMapLowColor.Name = "pictureBoxMapLowColor";
    this.pictureBoxMapLowColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxMapLowColor.TabIndex = 55;
    this.pictureBoxMapLowColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxMapLowColor, "Map shade color\r\n地図の影部分色\r\n整地に使う時は\r\nちょっと濃い色が良いかも знак。");
    this.pictureBoxMapLowColor.Click += new System.EventHandler(this.pictureBoxMapLowColor_Click);
    // 
    // pictureBoxMapEdgeColor
    // 
    this.pictureBoxMapEdgeColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxMapEdgeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxMapEdgeColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxMapEdgeColor.Location = new System.Drawing.Point(172, 109);
    this.pictureBoxMapEdgeColor.Name = "pictureBoxMapEdgeColor";
    this.pictureBoxMapEdgeColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxMapEdgeColor.TabIndex = 56;
    this.pictureBoxMapEdgeColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxMapEdgeColor, "Map edge line color\r\n地図の枠線の色");
    this.pictureBoxMapEdgeColor.Click += new System.EventHandler(this.pictureBoxMapEdgeColor_Click);
    // 
    // checkBoxMapLowColor
    // 
    this.checkBoxMapLowColor.AutoSize = true;
    this.checkBoxMapLowColor.Location = new System.Drawing.Point(39, 89);
    this.checkBoxMapLowColor.Name = "checkBoxMapLowColor";
    this.checkBoxMapLowColor.Size = new System.Drawing.Size(127, 17);
    this.checkBoxMapLowColor.TabIndex = 57;
    this.checkBoxMapLowColor.Text = "Half Shade Color";
    this.toolTip.SetToolTip(this.checkBoxMapLowColor, "Display for half shade\r\n地図の影部分を表示する");
    this.checkBoxMapLowColor.UseVisualStyleBackColor = true;
    this.checkBoxMapLowColor.CheckedChanged += new System.EventHandler(this.checkBoxMapLowColor_CheckedChanged);
    // 
    // checkBoxMapEdgeColor
    // 
    this.checkBoxMapEdgeColor.AutoSize = true;
    this.checkBoxMapEdgeColor.Location = new System.Drawing.Point(39, 112);
    this.checkBoxMapEdgeColor.Name = "checkBoxMapEdgeColor";
    this.checkBoxMapEdgeColor.Size = new System.Drawing.Size(87, 17);
    this.checkBoxMapEdgeColor.TabIndex = 58;
    this.checkBoxMapEdgeColor.Text = "Edge Color";
    this.toolTip.SetToolTip(this.checkBoxMapEdgeColor, "Display map edge line\r\n地図の枠線を表示する");
    this.checkBoxMapEdgeColor.UseVisualStyleBackColor = true;
    this.checkBoxMapEdgeColor.CheckedChanged += new System.EventHandler(this.checkBoxMapEdgeColor_CheckedChanged);
    // 
    // numericUpDownMapLineSize
    // 
    this.numericUpDownMapLineSize.Location = new System.Drawing.Point(196, 32);
    this.numericUpDownMapLineSize.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
    this.numericUpDownMapLineSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownMapLineSize.Name = "numericUpDownMapLineSize";
    this.numericUpDownMapLineSize.Size = new System.Drawing.Size(36, 20);
    this.numericUpDownMapLineSize.TabIndex = 59;
    this.toolTip.SetToolTip(this.numericUpDownMapLineSize, "Size of the Base line\r\nベースラインの幅\r\n整地に使う時は\r\n太くした方が良いかも？");
    this.numericUpDownMapLineSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownMapLineSize.ValueChanged += new System.EventHandler(this.numericUpDownMapLineSize_ValueChanged);
    // 
    // labelMapLineSize
    // 
    this.labelMapLineSize.AutoSize = true;
    this.labelMapLineSize.Location = new System.Drawing.Point(137, 34);
    this.labelMapLineSize.Name = "labelMapLineSize";
    this.labelMapLineSize.Size = new System.Drawing.Size(53, 13);
    this.labelMapLineSize.TabIndex = 60;
    this.labelMapLineSize.Text = "Line Size";
    this.labelMapLineSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
    // 
    // checkBoxStartColor
    // 
    this.checkBoxStartColor.AutoSize = true;
    this.checkBoxStartColor.Location = new System.Drawing.Point(39, 135);
    this.checkBoxStartColor.Name = "checkBoxStartColor";
    this.checkBoxStartColor.Size = new System.Drawing.Size(107, 17);
    this.checkBoxStartColor.TabIndex = 62;
    this.checkBoxStartColor.Text = "Start Line Color";
    this.toolTip.SetToolTip(this.checkBoxStartColor, "Display Start/Finish line\r\nスタート/ゴールライン を\r\n表示する");
    this.checkBoxStartColor.UseVisualStyleBackColor = true;
    this.checkBoxStartColor.CheckedChanged += new System.EventHandler(this.checkBoxStartColor_CheckedChanged);
    // 
    // pictureBoxStartColor
    // 
    this.pictureBoxStartColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxStartColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxStartColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxStartColor.Location = new System.Drawing.Point(172, 132);
    this.pictureBoxStartColor.Name = "pictureBoxStartColor";
    this.pictureBoxStartColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxStartColor.TabIndex = 61;
    this.pictureBoxStartColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxStartColor, "Start line color\r\nスタートラインの色");
    this.pictureBoxStartColor.Click += new System.EventHandler(this.pictureBoxStartColor_Click);
    // 
    // labelPosSize
    // 
    this.labelPosSize.AutoSize = true;
    this.labelPosSize.Location = new System.Drawing.Point(160, 219);
    this.labelPosSize.Name = "labelPosSize";
    this.labelPosSize.Size = new System.Drawing.Size(30, 13);
    this.labelPosSize.TabIndex = 66;
    this.labelPosSize.Text = "Size";
    this.labelPosSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
    // 
    // numericUpDownPosSize
    // 
    this.numericUpDownPosSize.Location = new System.Drawing.Point(196, 217);
    this.numericUpDownPosSize.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
    this.numericUpDownPosSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownPosSize.Name = "numericUpDownPosSize";
    this.numericUpDownPosSize.Size = new System.Drawing.Size(36, 20);
    this.numericUpDownPosSize.TabIndex = 65;
    this.toolTip.SetToolTip(this.numericUpDownPosSize, "Size of the Start line\r\nスタートラインの幅");
    this.numericUpDownPosSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownPosSize.ValueChanged += new System.EventHandler(this.numericUpDownPosSize_ValueChanged);
    // 
    // pictureBoxPosColor
    // 
    this.pictureBoxPosColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxPosColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxPosColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxPosColor.Location = new System.Drawing.Point(121, 215);
    this.pictureBoxPosColor.Name = "pictureBoxPosColor";
    this.pictureBoxPosColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxPosColor.TabIndex = 64;
    this.pictureBoxPosColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxPosColor, "Mark color of leading car\r\n先頭の車のマーク色");
    this.pictureBoxPosColor.Click += new System.EventHandler(this.pictureBoxPosColor_Click);
    // 
    // checkBoxPosColor
    // 
    this.checkBoxPosColor.AutoSize = true;
    this.checkBoxPosColor.Location = new System.Drawing.Point(7, 218);
    this.checkBoxPosColor.Name = "checkBoxPosColor";
    this.checkBoxPosColor.Size = new System.Drawing.Size(101, 17);
    this.checkBoxPosColor.TabIndex = 63;
    this.checkBoxPosColor.Text = "Leading Color";
    this.toolTip.SetToolTip(this.checkBoxPosColor, "Display of leading car\r\n先頭のキャラを表示する");
    this.checkBoxPosColor.UseVisualStyleBackColor = true;
    this.checkBoxPosColor.CheckedChanged += new System.EventHandler(this.checkBoxPosColor_CheckedChanged);
    // 
    // pictureBoxGhostColor
    // 
    this.pictureBoxGhostColor.BackColor = System.Drawing.Color.White;
    this.pictureBoxGhostColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pictureBoxGhostColor.Cursor = System.Windows.Forms.Cursors.Hand;
    this.pictureBoxGhostColor.Location = new System.Drawing.Point(153, 263);
    this.pictureBoxGhostColor.Name = "pictureBoxGhostColor";
    this.pictureBoxGhostColor.Size = new System.Drawing.Size(32, 22);
    this.pictureBoxGhostColor.TabIndex = 68;
    this.pictureBoxGhostColor.TabStop = false;
    this.toolTip.SetToolTip(this.pictureBoxGhostColor, "Mark color of ghost car\r\nゴーストの車のマーク色");
    this.pictureBoxGhostColor.Click += new System.EventHandler(this.pictureBoxGhostColor_Click);
    // 
    // checkBoxGhostColor
    // 
    this.checkBoxGhostColor.AutoSize = true;
    this.checkBoxGhostColor.Location = new System.Drawing.Point(39, 266);
    this.checkBoxGhostColor.Name = "checkBoxGhostColor";
    this.checkBoxGhostColor.Size = new System.Drawing.Size(103, 17);
    this.checkBoxGhostColor.TabIndex = 67;
    this.checkBoxGhostColor.Text = "Ghost Color";
    this.toolTip.SetToolTip(this.checkBoxGhostColor, "Display ghost car\r\nゴーストの車を表示する");
    this.checkBoxGhostColor.UseVisualStyleBackColor = true;
    this.checkBoxGhostColor.CheckedChanged += new System.EventHandler(this.checkBoxGhostColor_CheckedChanged);
    // 
    // numericUpDownStartSize
    // 
    this.numericUpDownStartSize.Location = new System.Drawing.Point(210, 134);
    this.numericUpDownStartSize.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
    this.numericUpDownStartSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownStartSize.Name = "numericUpDownStartSize";
    this.numericUpDownStartSize.Size = new System.Drawing.Size(36, 20);
    this.numericUpDownStartSize.TabIndex = 70;
    this.toolTip.SetToolTip(this.numericUpDownStartSize, "Width of the Start line\r\nスタートラインの太さ");
    this.numericUpDownStartSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.numericUpDownStartSize.ValueChanged += new System.EventHandler(this.numericUpDownStartSize_ValueChanged);
    // 
    // checkBoxPosHalf
    // 
    this.checkBoxPosHalf.AutoSize = true;
    this.checkBoxPosHalf.Location = new System.Drawing.Point(7, 7);
    this.checkBoxPosHalf.Name = "checkBoxPosHalf";
    this.checkBoxPosHalf.Size = new System.Drawing.Size(101, 17);
    this.checkBoxPosHalf.TabIndex = 72;
    this.checkBoxPosHalf.Text = "Small Marker";
    this.toolTip.SetToolTip(this.checkBoxPosHalf, "Draw small leading car marker\r\n先頭の車のマーク を\r\n小さく描く");
    this.checkBoxPosHalf.UseVisualStyleBackColor = true;
    this.checkBoxPosHalf.CheckedChanged += new System.EventHandler(this.checkBoxPosHalf_CheckedChanged);
    // 
    // checkBoxPosGhostColor
    // 
    this.checkBoxPosGhostColor.AutoSize = true;
    this.checkBoxPosGhostColor.Location = new System.Drawing.Point(39, 243);
    this.checkBoxPosGhostColor.Name = "checkBoxPosGhostColor";
    this.checkBoxPosGhostColor.Size = new System.Drawing.Size(107, 17);
    this.checkBoxPosGhostColor.TabIndex = 73;
    this.checkBoxPosGhostColor.Text = "Ghost Mark Color";
    this.toolTip.SetToolTip(this.checkBoxPosGhostColor, "Display mark of ghost\r\nゴーストのマーク を表示する");
    this.checkBoxPosGhostColor.UseVisualStyleBackColor = true;
    this.checkBoxPosGhostColor.CheckedChanged += new System.EventHandler(this.checkBoxPosGhostColor_CheckedChanged);
    // 
    // checkBoxStraighten
    // 
    this.checkBoxStraighten.AutoSize = true;
    this.checkBoxStraighten.Location = new System.Drawing.Point(7, 295);
    this.checkBoxStraighten.Name = "checkBoxStraighten";
    this.checkBoxStraighten.Size = new System.Drawing.Size(211, 17);
    this.checkBoxStraighten.TabIndex = 74;
    this.checkBoxStraighten.Text = "Prevent distortion of straight part";
    this.toolTip.SetToolTip(this.checkBoxStraighten, "Correct the distortion of38 directly connecting the start / finish\r\n直接繋がるスタート/427ーン付近の歪みを修正する");
    this.checkBoxStraighten.UseVisualStyleBackColor = true;
    this.checkBoxStraighten.CheckedChanged += new System.EventHandler(this.checkBoxStraighten_CheckedChanged);
    // 
    // checkBoxZoomArea
    // 
    this.checkBoxZoomArea.AutoSize = true;
    this.checkBoxZoomArea.Location = new System.Drawing.Point(7, 318);
    this.checkBoxZoomArea.Name = "checkBoxZoomArea";
    this.checkBoxZoomArea.Size = new System.Drawing.Size(146, 17);
    this.checkBoxZoomArea.TabIndex = 75;
    this.checkBoxZoomArea.Text = "Zoom Area";
    this.toolTip.SetToolTip(this.checkBoxZoomArea, "Zoom in around the leading car\r\n先頭の車の周囲を拡大する");
    this.checkBoxZoomArea.UseVisualStyleBackColor = true;
    this.checkBoxZoomArea.CheckedChanged += new System.EventHandler(this.checkBoxZoomArea_CheckedChanged);
    // 
    // hScrollBarZoomArea
    // 
    this.hScrollBarZoomArea.Location = new System.Drawing.Point(156, 318);
    this.hScrollBarZoomArea.Maximum = 200;
    this.hScrollBarZoomArea.Minimum = 5;
    this.hScrollBarZoomArea.Name = "hScrollBarZoomArea";
    this.hScrollBarZoomArea.Size = new System.Drawing.Size(90, 17);
    this.hScrollBarZoomArea.TabIndex = 76;
    this.toolTip.SetToolTip(this.hScrollBarZoomArea, "Size of zoom range\r\n拡大する範囲の大きさ");
    this.hScrollBarZoomArea.Value = 80;
    this.hScrollBarZoomArea.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarZoomArea_Scroll);
    // 
    // checkBoxBigPosHalf
    // 
    this.checkBoxBigPosHalf.AutoSize = true;
    this.checkBoxBigPosHalf.Location = new System.Drawing.Point(175, 7);
    this.checkBoxBigPosHalf.Name = "checkBoxBigPosHalf";
    this.checkBoxBigPosHalf.Size = new System.Drawing.Size(71, 17);
    this.checkBoxBigPosHalf.TabIndex = 79;
    this.checkBoxBigPosHalf.Text = "番号1側";
    this.toolTip.SetToolTip(this.checkBoxBigPosHalf, "スタートラインを２本にしていたら\r\n左側のラインを正規のスタートラインとして描く");
    this.checkBoxBigPosHalf.UseVisualStyleBackColor = true;
    this.checkBoxBigPosHalf.Visible = false;
    this.checkBoxBigPosHalf.CheckedChanged += new System.EventHandler(this.checkBoxBigPosHalf_CheckedChanged);
    // 
    // checkBoxStartAngle
    // 
    this.checkBoxStartAngle.AutoSize = true;
    this.checkBoxStartAngle.Location = new System.Drawing.Point(63, 162);
    this.checkBoxStartAngle.Name = "checkBoxStartAngle";
    this.checkBoxStartAngle.Size = new System.Drawing.Size(74, 17);
    this.checkBoxStartAngle.TabIndex = 80;
    this.checkBoxStartAngle.Text = "Large size";
    this.toolTip.SetToolTip(this.checkBoxStartAngle, "Draw larger leading car marker\r\n先頭の車のマーク を\r\n大きく描く");
    this.checkBoxStartAngle.UseVisualStyleBackColor = true;
    this.checkBoxStartAngle.CheckedChanged += new System.EventHandler(this.checkBoxStartAngle_CheckedChanged);
    // 
    // numericUpDownStartLineAngle
    // 
    this.numericUpDownStartLineAngle.Location = new System.Drawing.Point(162, 161);
    this.numericUpDownStartLineAngle.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
    this.numericUpDownStartLineAngle.Name = "numericUpDownStartLineAngle";
    this.numericUpDownStartLineAngle.Size = new System.Drawing.Size(42, 20);
    this.numericUpDownStartLineAngle.TabIndex = 81;
    this.toolTip.SetToolTip(this.numericUpDownStartLineAngle, "AngleLine angle\r\n角度\r\n最後の１フレームだけ入力できる");
    this.numericUpDownStartLineAngle.ValueChanged += new System.EventHandler(this.numericUpDownStartLineAngle_ValueChanged);
    // 
    // checkBoxStart
    // 
    this.checkBoxStart.AutoSize = true;
    this.checkBoxStart.Location = new System.Drawing.Point(162, 187);
    this.checkBoxStart.Name = "checkBoxStart";
    this.checkBoxStart.Size = new System.Drawing.Size(73, 17);
    this.checkBoxStart.TabIndex = 82;
    this.checkBoxStart.Text = "Perpendi.";
    this.toolTip.SetToolTip(this.checkBoxStart, "After that, start line is drawn to be perpendicular \r\nか、　らそのあとは直角に引くようにする\r\n最後の１フレームだけ入力できる");
    this.checkBoxStart.UseVisualStyleBackColor = true;
    this.checkBoxStart.CheckedChanged += new System.EventHandler(this.checkBoxStart_CheckedChanged);
    // 
    // checkBoxTwice
    // 
    this.checkBoxTwice.AutoSize = true;
    this.checkBoxTwice.Location = new System.Drawing.Point(114, 7);
    this.checkBoxTwice.Name = "checkBoxTwice";
    this.checkBoxTwice.Size = new System.Drawing.Size(79, 17);
    this.checkBoxTwice.TabIndex = 84;
    this.checkBoxTwice.Text = "2x Zoom";
    this.toolTip.SetToolTip(this.checkBoxTwice, "Draw small leading car marker\r\n先頭の車のマーク を\r\n小さく描く");
    this.checkBoxTwice.UseVisualStyleBackColor = true;
    this.checkBoxTwice.CheckedChanged += new System.EventHandler(this.checkBoxTwice_CheckedChanged);
    // 
    // comboBoxLap
    // 
    this.comboBoxLap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.comboBoxLap.FormattingEnabled = true;
    this.comboBoxLap.Location = new System.Drawing.Point(140, 59);
    this.comboBoxLap.Name = "comboBoxLap";
    this.comboBoxLap.Size = new System.Drawing.Size(78, 21);
    this.comboBoxLap.TabIndex = 77;
    this.comboBoxLap.SelectedIndexChanged += new System.EventHandler(this.comboBoxLap_SelectedIndexChanged);
    // 
    // label1
    // 
    this.label1.AutoSize = true;
    this.label1.Location = new System.Drawing.Point(36, 62);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(101, 13);
    this.label1.TabIndex = 78;
    this.label1.Text = "Display Lap Map";
    // 
    // label2
    // 
    this.label2.AutoSize = true;
    this.label2.Location = new System.Drawing.Point(207, 163);
    this.label2.Name = "label2";
    this.label2.Size = new System.Drawing.Size(45, 13);
    this.label2.TabIndex = 83;
    this.label2.Text = "Degree";
    // 
    // TrackMapForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(258, 340);
    this.ControlBox = false;
    this.Controls.Add(this.checkBoxTwice);
    this.Controls.Add(this.label2);
    this.Controls.Add(this.checkBoxStart);
    this.Controls.Add(this.numericUpDownStartLineAngle);
    this.Controls.Add(this.checkBoxStartAngle);
    this.Controls.Add(this.checkBoxBigPosHalf);
    this.Controls.Add(this.label1);
    this.Controls.Add(this.comboBoxLap);
    this.Controls.Add(this.hScrollBarZoomArea);
    this.Controls.Add(this.checkBoxZoomArea);
    this.Controls.Add(this.checkBoxStraighten);
    this.Controls.Add(this.checkBoxPosGhostColor);
    this.Controls.Add(this.checkBoxPosHalf);
    this.Controls.Add(this.numericUpDownStartSize);
    this.Controls.Add(this.pictureBoxGhostColor);
    this.Controls.Add(this.checkBoxGhostColor);
    this.Controls.Add(this.labelPosSize);
    this.Controls.Add(this.numericUpDownPosSize);
    this.Controls.Add(this.pictureBoxPosColor);
    this.Controls.Add(this.checkBoxPosColor);
    this.Controls.Add(this.checkBoxStartColor);
    this.Controls.Add(this.pictureBoxStartColor);
    this.Controls.Add(this.labelMapLineSize);
    this.Controls.Add(this.numericUpDownMapLineSize);
    this.Controls.Add(this.checkBoxMapEdgeColor);
    this.Controls.Add(this.checkBoxMapLowColor);
    this.Controls.Add(this.pictureBoxMapEdgeColor);
    this.Controls.Add(this.pictureBoxMapLowColor);
    this.Controls.Add(this.pictureBoxMapColor);
    this.Controls.Add(this.checkBoxMapColor);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
    this.Name = "TrackMapParamForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    this.Text = "Map Parameters";
    this.Load += new System.EventHandler(this.TrackMapForm_Load);
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapLowColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMapEdgeColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMapLineSize)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStartColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosSize)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPosColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGhostColor)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartSize)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartLineAngle)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();

  }

  #endregion

  /// <summary>
  /// A scroll bar can only be scrolled up to Maximum - LargeChange + 1, so this makes 200 the top
  /// value a user can reach; with a LargeChange of 10, Maximum becomes 209.
  /// </summary>
  void TrackMapForm_Load(object sender, EventArgs e)
  {
    hScrollBarZoomArea.Maximum = hScrollBarZoomArea.LargeChange-1+200;
  }

  /// <summary>
  /// Disables the advanced controls when the license level is below 3. LoadParams calls
  /// CheckBigPosHalf after this, so flag 0x40 can still disable the straighten and zoom controls.
  /// </summary>
  void CheckEnable()
  {
    bool disenabled = false;
    if ((int)Core.AccessChecker.GetLicenseLevel() < 3) {
      disenabled = true;
    }

    Control[] control_list = {
                              labelMapLineSize, numericUpDownMapLineSize, 
                              checkBoxMapLowColor, pictureBoxMapLowColor,
                              checkBoxMapEdgeColor, pictureBoxMapEdgeColor,
                              numericUpDownStartSize, numericUpDownPosSize,
                              checkBoxGhostColor, pictureBoxGhostColor,
                              checkBoxStraighten, checkBoxZoomArea,
                              hScrollBarZoomArea
                            };
    foreach (Control c in control_list) {
      c.Enabled = !disenabled;
    }
  }

  public void LoadParams(uint index)
  {
    // Set before the fetches, so the id changes even if a fetch fails.
    elementId = index;
    IntPtr p1 = Core.BreakpointApi.GetElementParams(elementId);
    // Returns before inUpdate is raised, so on failure the controls keep their previous contents
    // and ps may hold only part of the new data.
    if (p1 == IntPtr.Zero) {
      Core.ErrorReporter.ReportLastError();
      return;
    }
    // Copies the native block into the managed struct; the native layout must match
    // TrackMapParamStruct field for field.
    ps = (TrackMapParamStruct)Marshal.PtrToStructure(p1, typeof(TrackMapParamStruct));
    IntPtr p2 = Core.BreakpointApi.GetDeviceInfo(elementId);
    if (p2 == IntPtr.Zero) {
      Core.ErrorReporter.ReportLastError();
      return;
    }
    info = (Core.BreakpointApi.DeviceInfo)Marshal.PtrToStructure(p2, typeof(Core.BreakpointApi.DeviceInfo));

    inUpdate = true;

    // Flag 0x10 gives a scale of 3 and ticks both size check boxes; otherwise flag 0x80 gives 2.
    // For example, Options 0x80 gives a scale of 2 and size maxima of 40.
    float magni = (float)1.0;
    if ((ps.Options & 0x10) > 0) { 
      magni = (float)3.0;
      checkBoxTwice.Checked = true;
      checkBoxPosHalf.Checked = true;
    } else {
      checkBoxTwice.Checked = false;
      if ((ps.Options & 0x80) > 0) {
        magni = (float)2.0;
        checkBoxPosHalf.Checked = true;
      } else {
        magni = (float)1.0;
        checkBoxPosHalf.Checked = false;
      }
    }
    // The maxima are set before the stored sizes are put into the spinners, so a stored size of up
    // to 60 can still be shown.
    numericUpDownMapLineSize.Maximum = (decimal)(20.0f * magni);
    numericUpDownStartSize.Maximum = (decimal)(20.0f * magni);
    numericUpDownPosSize.Maximum = (decimal)(20.0f * magni);
    
    if ((ps.Options & 0x40) > 0) {
      checkBoxBigPosHalf.Checked = true;
    } else {
      checkBoxBigPosHalf.Checked = false;
    }

    // This first call runs before flag 0x04 and ZoomArea are read into controls below, so when
    // flag 0x40 is set it clears them in ps and the controls load the cleared values.
    CheckBigPosHalf();

    // A top byte of 0xff means hidden. For example, 0xff00ff00 leaves the box unchecked, and the
    // swatch still shows 0xff00ff00 because the OR forces full opacity for display.
    if ((ps.MapColor&0xff000000)==0xff000000) {
      checkBoxMapColor.Checked = false;
    } else {
      checkBoxMapColor.Checked = true;
    }
    pictureBoxMapColor.BackColor = Color.FromArgb((int)ps.MapColor|unchecked((int)0xff000000));
    Core.SetNumericValue(numericUpDownMapLineSize, (decimal)ps.MapLineSize);

    comboBoxLap.Items.Clear();
    comboBoxLap.Items.Add("セクター"); // 0
    comboBoxLap.Items.Add("最速周回"); // 1
    // The list holds the two fixed entries, then the numbers 1 to the resolved lap count, capped
    // at 255 so each number fits the byte SelectedLap.
    int max_laps = (int)Core.FieldResolver.ResolveValue(info.ChannelIndex, 0, 1, 7);
    for (int i = 1; i <= max_laps && i <= 255; i++) {
      comboBoxLap.Items.Add(Convert.ToString(i));
    }
    // Flag 0x01 selects the second fixed entry regardless of SelectedLap; otherwise a nonzero
    // SelectedLap selects its number and zero selects the first entry.
    if ((ps.Options & 0x01) > 0) {
      comboBoxLap.SelectedItem = "最速周回";
    } else if (ps.SelectedLap > 0) {
      comboBoxLap.SelectedItem = Convert.ToString(ps.SelectedLap);
    } else {
      comboBoxLap.SelectedItem = "セクター";
    }


    if ((ps.MapLowColor&0xff000000) == 0xff000000) {
      checkBoxMapLowColor.Checked = false;
    } else {
      checkBoxMapLowColor.Checked = true;
    }
    pictureBoxMapLowColor.BackColor = Color.FromArgb((int)ps.MapLowColor|unchecked((int)0xff000000));

    if ((ps.MapEdgeColor&0xff000000)==0xff000000) {
      checkBoxMapEdgeColor.Checked = false;
    } else {
      checkBoxMapEdgeColor.Checked = true;
    }
    pictureBoxMapEdgeColor.BackColor = Color.FromArgb((int)ps.MapEdgeColor|unchecked((int)0xff000000));

    if ((ps.StartColor&0xff000000)==0xff000000) {
      checkBoxStartColor.Checked = false;
    } else {
      checkBoxStartColor.Checked = true;
    }
    pictureBoxStartColor.BackColor = Color.FromArgb((int)ps.StartColor|unchecked((int)0xff000000));
    
    Core.SetNumericValue(numericUpDownStartSize, (decimal)ps.StartSize);

    // Angle encoding: ushort.MaxValue means the angle box is off, 360 or more means perpendicular,
    // and 0 to 359 is an explicit angle shown in the spinner.
    if (ps.StartLineAngle == ushort.MaxValue) {
      checkBoxStartAngle.Checked = false;
      checkBoxStart.Checked = true;
    } else {
      checkBoxStartAngle.Checked = true;
      if (ps.StartLineAngle >= 360) {
        checkBoxStart.Checked = true;
      } else {
        checkBoxStart.Checked = false;
        Core.SetNumericValue(numericUpDownStartLineAngle, (decimal)ps.StartLineAngle);
      }
    }
    
    if ((ps.PosColor&0xff000000)==0xff000000) {
      checkBoxPosColor.Checked = false;
    } else {
      checkBoxPosColor.Checked = true;
    }
    pictureBoxPosColor.BackColor = Color.FromArgb((int)ps.PosColor|unchecked((int)0xff000000));
    Core.SetNumericValue(numericUpDownPosSize, (decimal)ps.PosSize);
    
    if ((ps.Options & 0x02) > 0) {
      checkBoxPosGhostColor.Checked = true;
    } else {
      checkBoxPosGhostColor.Checked = false;
    }

    if ((ps.GhostColor&0xff000000)==0xff000000) {
      checkBoxGhostColor.Checked = false;
    } else {
      checkBoxGhostColor.Checked = true;
    }
    pictureBoxGhostColor.BackColor = Color.FromArgb((int)ps.GhostColor|unchecked((int)0xff000000));

    if ((ps.Options & 0x04) > 0) {
      checkBoxStraighten.Checked = true;
    } else {
      checkBoxStraighten.Checked = false;
    }

    // The stored value is the scroll position plus 20. For example, 100 loads as position 80,
    // while 10 would give -10 and is clamped to the minimum of 5. Zero means zoom is off.
    if (ps.ZoomArea > 0) {
      int zv = ps.ZoomArea - 20;
      if (zv < hScrollBarZoomArea.Minimum) {
        zv = hScrollBarZoomArea.Minimum;
      } else if (zv > hScrollBarZoomArea.Maximum) {
        zv = hScrollBarZoomArea.Maximum;
      }
      checkBoxZoomArea.Checked = true;
      hScrollBarZoomArea.Value = zv;
    } else {
      checkBoxZoomArea.Checked = false;
    }

    // CheckEnable may enable the straighten and zoom controls, so CheckBigPosHalf must follow it
    // to disable them again when flag 0x40 is set.
    CheckEnable();
    CheckBigPosHalf();
    
    inUpdate = false;
  }

  public void SaveSettings()
  {
    // Blocks saves caused by code setting controls during a load or a cascade.
    if (inUpdate) {
      return;
    }

    // The undo snapshot is taken before ps is changed and sent.
    Core.BusyState.SaveUndoState();
    mainForm.SetModified(true);

    // A ticked box clears the top byte so the color is drawn; an unticked box sets it to 0xff,
    // keeping the lower 24 color bits for later.
    if (checkBoxMapColor.Checked) {
      ps.MapColor &= 0x00ffffff;
    } else {
      ps.MapColor |= 0xff000000;
    }
    if (checkBoxMapLowColor.Checked) {
      ps.MapLowColor &= 0x00ffffff;
    } else {
      ps.MapLowColor |= 0xff000000;
    }
    if (checkBoxMapEdgeColor.Checked) {
      ps.MapEdgeColor &= 0x00ffffff;
    } else {
      ps.MapEdgeColor |= 0xff000000;
    }
    if (checkBoxStartColor.Checked) {
      ps.StartColor &= 0x00ffffff;
    } else {
      ps.StartColor |= 0xff000000;
    }

    // Writes the angle encoding used by LoadParams: 360 for perpendicular, the spinner value 0 to
    // 359, or ushort.MaxValue for off.
    if (checkBoxStartAngle.Checked) {
      if (checkBoxStart.Checked) {
        ps.StartLineAngle = 360;
      } else {
        ps.StartLineAngle = (ushort)numericUpDownStartLineAngle.Value;
      }
    } else {
      ps.StartLineAngle = ushort.MaxValue;
    }

    if (checkBoxPosColor.Checked) {
      ps.PosColor &= 0x00ffffff;
    } else {
      ps.PosColor |= 0xff000000;
    }
    if (checkBoxGhostColor.Checked) {
      ps.GhostColor &= 0x00ffffff;
    } else {
      ps.GhostColor |= 0xff000000;
    }

    // The largest reachable scroll position, 200, stores 220, which fits the byte.
    if (checkBoxZoomArea.Checked) {
      ps.ZoomArea = (byte)(hScrollBarZoomArea.Value + 20);
    } else {
      ps.ZoomArea = 0;
    }
    
    // The unmanaged copy is freed right after the call, so the pointer must not be kept past
    // SetElementParams.
    IntPtr p1 = Core.StructToHGlobal(ps);
    Core.BreakpointApi.SetElementParams(elementId, p1);
    Marshal.FreeHGlobal(p1);

    mainForm.RefreshView();
  }

  /// <summary>
  /// Unticking the small marker also unticks 2x zoom. That raises checkBoxTwice_CheckedChanged,
  /// which rescales and saves first, so the call here then finds no scale change.
  /// </summary>
  void checkBoxPosHalf_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    if (!checkBoxPosHalf.Checked) {
      checkBoxTwice.Checked = false;
    }
    ApplySizeScale();
  }

  /// <summary>
  /// Ticking 2x zoom also ticks the small marker, since LoadParams shows flag 0x10 with both boxes
  /// ticked.
  /// </summary>
  void checkBoxTwice_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    if (checkBoxTwice.Checked) {
      checkBoxPosHalf.Checked = true;
    }
    ApplySizeScale();
  }

  void ApplySizeScale()
  {
    if (inUpdate) {
      return;
    }

    // The old scale comes from the flags still stored in ps, before they are rewritten below.
    float magni = (float)1.0;
    if ((ps.Options & 0x10) > 0) { 
      magni = (float)3.0;
    } else if ((ps.Options & 0x80) > 0) {
      magni = (float)2.0;
    } else {
      magni = (float)1.0;
    }

    // The new scale comes from the check boxes: 3 for 2x zoom, 2 for the small marker, otherwise
    // 1.
    float magni2 = (float)1.0;
    if (checkBoxTwice.Checked) {
      magni2 = (float)3.0;
    } else if (checkBoxPosHalf.Checked) {
      magni2 = (float)2.0;
    } else {
      magni2 = (float)1.0;
    }
    inUpdate = true;
    // Values are read before the maxima change, so a value above a lower new maximum is read
    // before the spinner can limit it.
    decimal mapLineSize = numericUpDownMapLineSize.Value, startSize = numericUpDownStartSize.Value, posSize = numericUpDownPosSize.Value;
    numericUpDownMapLineSize.Maximum = (decimal)(20.0f * magni2);
    numericUpDownStartSize.Maximum = (decimal)(20.0f * magni2);
    numericUpDownPosSize.Maximum = (decimal)(20.0f * magni2);

    // Ratio of new to old scale. For example, going from 2 to 1 gives 0.5, so a line size of 10
    // becomes 5; going from 1 to 3 turns 20 into 60 under a new maximum of 60.
    decimal adjust = (decimal)(magni2 / magni);
    
    // 0x6f clears flags 0x80 and 0x10 and keeps all others, so they can be rebuilt from the boxes.
    ps.Options &= 0x6f;
    if (checkBoxTwice.Checked) {
      ps.Options |= 0x10;
    }
    if (checkBoxPosHalf.Checked) {
      ps.Options |= 0x80;
    }
    
    // inUpdate is still raised, so the spinner handlers stay silent and ps takes the sizes
    // directly.
    Core.SetNumericValue(numericUpDownMapLineSize, mapLineSize * adjust);
    ps.MapLineSize = (byte)numericUpDownMapLineSize.Value;
    Core.SetNumericValue(numericUpDownStartSize, startSize * adjust);
    ps.StartSize = (byte)numericUpDownStartSize.Value;
    Core.SetNumericValue(numericUpDownPosSize, posSize * adjust);
    ps.PosSize = (byte)numericUpDownPosSize.Value;
    inUpdate = false;

    SaveSettings();
  }

  void checkBoxBigPosHalf_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    if (checkBoxBigPosHalf.Checked) {
      ps.Options |= 0x40;
    } else {
      // 0xbf clears only flag 0x40.
      ps.Options &= 0xbf;
    }
    CheckBigPosHalf();
    SaveSettings();
  }

  void CheckBigPosHalf()
  {
    // The caller's inUpdate is restored, so this works both during LoadParams, where it is already
    // true, and from a live handler.
    bool lastUpdate = inUpdate;
    bool disenabled = false;
    if ((int)Core.AccessChecker.GetLicenseLevel() < 3) {
      disenabled = true;
    }

    inUpdate = true;
    // With flag 0x40 set, straightening (flag 0x04) and zoom are forced off in ps and their
    // controls are disabled; without it, they are enabled again only when the license level
    // allows.
    if ((ps.Options & 0x40) > 0) {
      ps.Options &= 0xfb;
      checkBoxStraighten.Checked = false;
      checkBoxStraighten.Enabled = false;
      ps.ZoomArea = 0;
      checkBoxZoomArea.Checked = false;
      checkBoxZoomArea.Enabled = false;
      hScrollBarZoomArea.Enabled = false;
    } else if (!disenabled) {
      checkBoxStraighten.Enabled = true;
      checkBoxZoomArea.Enabled = true;
      hScrollBarZoomArea.Enabled = true;
    }
    inUpdate = lastUpdate;
  }

  void checkBoxMapColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    SaveSettings();
  }

  /// <summary>
  /// Opens the shared color dialog with the current swatch; Cancel changes nothing.
  /// </summary>
  void pictureBoxMapColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxMapColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxMapColor.BackColor = Core.ColorPicker.Color;
      pictureBoxMapColor.Refresh();
      // The picked color is stored with its top byte cleared, so it shows as visible, and the box
      // is ticked to match before saving once.
      ps.MapColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      checkBoxMapColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  /// <summary>
  /// Changing the line width also makes the base line visible.
  /// </summary>
  void numericUpDownMapLineSize_ValueChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    ps.MapLineSize = (byte)numericUpDownMapLineSize.Value;
    inUpdate = true;
    checkBoxMapColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void comboBoxLap_SelectedIndexChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    // Raised for the whole handler so ticking the base color box below does not trigger a second
    // save.
    inUpdate = true;

    string s = string.Empty;
    if (comboBoxLap.SelectedItem != null) {
      s = comboBoxLap.SelectedItem.ToString();
    }
    // Flag 0x01 is cleared first; selecting the second fixed entry sets it again and leaves
    // SelectedLap unchanged.
    ps.Options &= 0xfe;
    if (s == "最速周回") {
      ps.Options |= 0x01;
    } else if (s == "セクター") {
      ps.SelectedLap = 0;
    } else {
      // The non-fixed items are the numbers 1 to 255, so the conversion fits a byte.
      ps.SelectedLap = Convert.ToByte(s);
    }

    checkBoxMapColor.Checked = true;
    
    inUpdate = false;
    SaveSettings();
  }

  void checkBoxMapLowColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxMapColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void pictureBoxMapLowColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxMapLowColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxMapLowColor.BackColor = Core.ColorPicker.Color;
      pictureBoxMapLowColor.Refresh();
      ps.MapLowColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      // Choosing a shade color also turns on the base line and the shade.
      checkBoxMapColor.Checked = true;
      checkBoxMapLowColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  void checkBoxMapEdgeColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxMapColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void pictureBoxMapEdgeColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxMapEdgeColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxMapEdgeColor.BackColor = Core.ColorPicker.Color;
      pictureBoxMapEdgeColor.Refresh();
      ps.MapEdgeColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      checkBoxMapColor.Checked = true;
      checkBoxMapEdgeColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  void checkBoxStartColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxMapColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void pictureBoxStartColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxStartColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxStartColor.BackColor = Core.ColorPicker.Color;
      pictureBoxStartColor.Refresh();
      ps.StartColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      checkBoxMapColor.Checked = true;
      checkBoxStartColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  /// <summary>
  /// Changing the start line width turns on both the base line and the start line.
  /// </summary>
  void numericUpDownStartSize_ValueChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    ps.StartSize = (byte)numericUpDownStartSize.Value;
    inUpdate = true;
    checkBoxMapColor.Checked = true;
    checkBoxStartColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void checkBoxPosColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    SaveSettings();
  }

  void pictureBoxPosColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxPosColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxPosColor.BackColor = Core.ColorPicker.Color;
      pictureBoxPosColor.Refresh();
      ps.PosColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      checkBoxPosColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  void numericUpDownPosSize_ValueChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    // Changing the marker size turns the leading car marker on.
    ps.PosSize = (byte)numericUpDownPosSize.Value;
    inUpdate = true;
    checkBoxPosColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void checkBoxPosGhostColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    if (checkBoxPosGhostColor.Checked) {
      ps.Options |= 0x02;
    } else {
      // 0xfd clears only flag 0x02.
      ps.Options &= 0xfd;
    }
    inUpdate = true;
    checkBoxPosColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void checkBoxGhostColor_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxPosColor.Checked = true;
    inUpdate = false;
    SaveSettings();
  }

  void pictureBoxGhostColor_Click(object sender, EventArgs e)
  {
    Core.ColorPicker.Color = pictureBoxGhostColor.BackColor;
    if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
      pictureBoxGhostColor.BackColor = Core.ColorPicker.Color;
      pictureBoxGhostColor.Refresh();
      ps.GhostColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00ffffff);
      inUpdate = true;
      checkBoxPosColor.Checked = true;
      checkBoxGhostColor.Checked = true;
      inUpdate = false;
      SaveSettings();
    }
  }

  void checkBoxStraighten_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    if (checkBoxStraighten.Checked) {
      ps.Options |= 0x04;
    } else {
      // 0xfb clears only flag 0x04.
      ps.Options &= 0xfb;
    }
    SaveSettings();
  }

  void checkBoxZoomArea_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    SaveSettings();
  }

  void hScrollBarZoomArea_Scroll(object sender, ScrollEventArgs e)
  {
    if (inUpdate) {
      return;
    }
    // Moving the bar turns zoom on; SaveSettings then reads the new position.
    checkBoxZoomArea.Checked = true;
    SaveSettings();
  }

  void checkBoxStartAngle_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxStartColor.Checked = true;
    inUpdate = false;
    // Forwards to the start color handler, which turns on the base line and saves.
    checkBoxStartColor_CheckedChanged(sender, e);
  }

  void numericUpDownStartLineAngle_ValueChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    // Typing an angle selects explicit-angle mode, so SaveSettings stores the spinner value
    // instead of 360.
    checkBoxStartAngle.Checked = true;
    checkBoxStart.Checked = false;
    inUpdate = false;
    checkBoxStartAngle_CheckedChanged(sender, e);
  }

  void checkBoxStart_CheckedChanged(object sender, EventArgs e)
  {
    if (inUpdate) {
      return;
    }
    inUpdate = true;
    checkBoxStartAngle.Checked = true;
    inUpdate = false;
    checkBoxStartAngle_CheckedChanged(sender, e);
  }

  /// <summary>
  /// Sequential layout that must match the native parameter block: four doubles (32 bytes), six
  /// uints (24), six bytes at offsets 56 to 61 and the ushort at 62, 64 bytes in all.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
  public struct TrackMapParamStruct
  {
    public double MinX;
    public double MinY;
    public double MaxX;
    public double MaxY;
    public uint MapColor;
    public uint MapLowColor;
    public uint MapEdgeColor;
    public uint StartColor;
    public uint PosColor;
    public uint GhostColor;
    public byte Options;
    public byte MapLineSize;
    public byte StartSize;
    public byte PosSize;
    public byte ZoomArea;
    public byte SelectedLap;
    public ushort StartLineAngle;
  }
}
