/*
 * Edits one entry's native label record and shows its device type's settings on a borderless form.
 * LoadRecord reads the label and device structures through BreakpointApi, fills the controls and
 * shows or hides the position panel. Each control's change handler updates the cached lpLabel, and
 * SaveRecord then writes the whole structure back and refreshes the main form and host panels.
 * While LoadRecord fills the controls, bInUpdateControls is set so that the change events it
 * triggers do not write anything back. LoadRecord must run before any save, because saves use
 * currentEntry and the cached structures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

public sealed class EntryEditorForm : Form
{
	/// <summary>
	/// Stays uint.MaxValue until LoadRecord succeeds, and every save targets this entry.
	/// </summary>
	uint currentEntry=uint.MaxValue;
	/// <summary>
	/// True only while LoadRecord sets controls from code, so their change events skip writing
	/// back.
	/// </summary>
	bool bInUpdateControls;
	/// <summary>
	/// Cached copy of the native label record; handlers edit it and SaveRecord sends all of it back
	/// at once.
	/// </summary>
	Core.BreakpointApi.EntryRecord lpLabel;
	Core.BreakpointApi.DeviceInfo lpDevice;
	MainForm mainForm;
	DeviceHostForm hostForm;
	/// <summary>
	/// Form height that LoadRecord last computed from the visible panels.
	/// </summary>
	public int FormHeight;
	private IContainer components;
	private Label label1;
	private TextBox EditText;
	private Label label2;
	private PictureBox EditColor;
	private Button EditBut;
	private CheckBox ChkInWorld;
	private CheckBox ChkOnFace;
	private CheckBox ChkInMap;
	private CheckBox ChkOnMain;
	private NumericUpDown NumLabelFontSize;
	private Label label4;
	private ComboBox ComboFontName;
	private Label label3;
	private RadioButton RBAlignCenter;
	private RadioButton RBAlignLeft;
	private RadioButton RBAlignRight;
	private ToolTip ToolTipMain;
	private ComboBox ComboAttachType;
	private CheckBox ChkMaxHideRange;
	private CheckBox ChkMinHideRange;
	private NumericUpDown NumMaxHideRange;
	private NumericUpDown NumRadialAngle;
	private ComboBox ComboAttachTo;
	private Label label6;
	private NumericUpDown NumPitch;
	private Label label7;
	private Panel PanPosition;
	private Panel PanRendering;
	private CheckBox ChkShowOnTop;
	private Label label8;
	private Label label10;
	private NumericUpDown NumMinHideRange;
	private Label label9;
	private Label label5;
	private Label label11;
	private NumericUpDown NumLabelHighlightAlpha;
	private CheckBox ChkShowItemBackground;

	/// <summary>
	/// The main form and host form are kept so SaveRecord can mark the document modified and
	/// refresh both views.
	/// </summary>
	public EntryEditorForm(MainForm main, DeviceHostForm host)
	{
		mainForm=main;
		hostForm=host;

		InitializeComponent();
	}

	public void LoadRecord(uint entry)
	{
		// Both pointers are checked before anything is cached, so a failed lookup leaves the
		// previous entry and controls unchanged.
		IntPtr labelMemPtr=Core.BreakpointApi.GetElementParams(entry);
		if (labelMemPtr==IntPtr.Zero)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}

		IntPtr devicePtr=Core.BreakpointApi.GetDeviceInfo(entry);
		if (devicePtr==IntPtr.Zero)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}
		lpLabel=(Core.BreakpointApi.EntryRecord)System.Runtime.InteropServices.Marshal.PtrToStructure(labelMemPtr, typeof(Core.BreakpointApi.EntryRecord));
		lpDevice=(Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(devicePtr, typeof(Core.BreakpointApi.DeviceInfo));
		currentEntry=entry;
		bInUpdateControls=true;

		ComboFontName.Items.Clear();
		for (int i=0; i<AppHelper.fontCount; ++i)
		{
			ComboFontName.Items.Add(AppHelper.fontFamilies[i]);
		}

		EditText.Text=Core.CharsToString(lpLabel.szText);
		// The stored color has its top byte forced to 0xFF so the swatch is opaque, e.g.
		// 0x00FF8000 becomes 0xFFFF8000.
		EditColor.BackColor=System.Drawing.Color.FromArgb((int)lpLabel.colColor | unchecked((int)0xff000000));
		ComboFontName.SelectedItem=Core.CharsToString(lpLabel.szFontName);

		if ((lpLabel.dwShowFlags & 0x01) > 0)			ChkInWorld.Checked=true;
		else											ChkInWorld.Checked=false;
		if ((lpLabel.dwShowFlags & 0x02) > 0)			ChkOnFace.Checked=true;
		else											ChkOnFace.Checked=false;
		if ((lpLabel.dwShowFlags & 0x04) > 0)			ChkInMap.Checked=true;
		else											ChkInMap.Checked=false;
		if ((lpLabel.dwShowFlags & 0x08) > 0)			ChkOnMain.Checked=true;
		else											ChkOnMain.Checked=false;
		
		// The low two bits select alignment: 1 is center, 2 is right, and 0 or 3 fall back to
		// left. For example, 0x81 gives center with the background box checked.
		if ((lpLabel.nAlignFlags & 3)==1)
			RBAlignCenter.Checked=true;
		else if ((lpLabel.nAlignFlags & 3)==2)
			RBAlignRight.Checked=true;
		else
			RBAlignLeft.Checked=true;

		if ((lpLabel.nAlignFlags & 0x80u)==0x80u)
			ChkShowItemBackground.Checked=true;
		else
			ChkShowItemBackground.Checked=false;

		Core.SetNumericValue(NumLabelFontSize, (decimal)(float)lpLabel.nSize);

		if (lpDevice.Type==76)
			ChkShowOnTop.Visible = true;
		else
			ChkShowOnTop.Visible = false;

		// Type 13 gets no position panel. For other types, the rendering panel moves below the
		// position panel, so the form height becomes 4+108+230=342 instead of 4+230=234.
		if (lpDevice.Type!=13)
		{
			uint sourceIndex = lpDevice.ChannelIndex;
			PanPosition.Visible=true;
			PanRendering.Top=PanPosition.Top+PanPosition.Height;

			if (lpDevice.Type==76)
				label6.Enabled = ComboAttachTo.Enabled = false;
			else
				label6.Enabled = ComboAttachTo.Enabled = true;

			// The first item in the combo box is a fixed entry chosen by device type, and field
			// names are added after it.
			ComboBox [] cbAttachToAll = new ComboBox[] { ComboAttachTo };
			foreach (ComboBox cbAttachTo in cbAttachToAll)
			{
				cbAttachTo.Items.Clear();
				if (lpDevice.Type==34)
					cbAttachTo.Items.Add(ResourceStrings.LoadStringResource(1183627446));
				else if (lpDevice.Type==77)
					cbAttachTo.Items.Add(ResourceStrings.LoadStringResource(1183632549));
				else
					cbAttachTo.Items.Add(ResourceStrings.LoadStringResource(1183627451));


				// 255 means no source channel. Otherwise up to 128 field indices are queried,
				// stopping at the first negative error code and skipping null or empty names.
				if (sourceIndex!=255)
				{
					for (uint i=0; i<128; ++i)
					{
						string fieldName=Core.FieldResolver.GetFieldName(sourceIndex, i, 1);
						if (Core.ErrorReporter.GetLastErrorCode()<0)
							break;
						if (fieldName!=null && fieldName.Length!=0)
							cbAttachTo.Items.Add(fieldName);
					}
				}
			}
			// An empty attach string maps to the fixed first item.
			// ComboAttachTo_SelectedIndexChanged maps that item back to an empty string.
			if (lpLabel.szAttachParamString[0]==0)
			{
				if (lpDevice.Type==34)
					ComboAttachTo.SelectedItem = ResourceStrings.LoadStringResource(1183627446);
				else if (lpDevice.Type==77)
					ComboAttachTo.SelectedItem = ResourceStrings.LoadStringResource(1183632549);
				else
					ComboAttachTo.SelectedItem = ResourceStrings.LoadStringResource(1183627451);
			}
			else
				ComboAttachTo.SelectedItem = Core.CharsToString(lpLabel.szAttachParamString);

			ComboAttachType.Items.Clear();
			ComboAttachType.Items.Add(ResourceStrings.LoadStringResource(1183632562));
			ComboAttachType.Items.Add(ResourceStrings.LoadStringResource(1183632576));
			ComboAttachType.Items.Add(ResourceStrings.LoadStringResource(1183632604));
			ComboAttachType.Items.Add(ResourceStrings.LoadStringResource(1183632616));
			EditText.Enabled=true;
			// Attach type 2 to 4 select their own items. Any other value selects the first item
			// and disables the text box, matching ComboAttachType_SelectedIndexChanged.
			if (lpLabel.nAttachType==4)
				ComboAttachType.SelectedItem = ResourceStrings.LoadStringResource(1183632616);
			else if (lpLabel.nAttachType==3)
				ComboAttachType.SelectedItem = ResourceStrings.LoadStringResource(1183632604);
			else if (lpLabel.nAttachType==2)
				ComboAttachType.SelectedItem = ResourceStrings.LoadStringResource(1183632576);
			else
			{
				ComboAttachType.SelectedItem = ResourceStrings.LoadStringResource(1183632562);
				EditText.Enabled=false;
			}
			Core.SetNumericValue(NumPitch, (decimal)lpLabel.nThickness);
			Core.SetNumericValue(NumRadialAngle, (decimal)lpLabel.nHighlight);
			if (lpDevice.Type==77)
			{
				NumLabelHighlightAlpha.Visible = label11.Visible=true;
				// The stored alpha is shown divided by 10, e.g. 25 displays as 2.5. The handler
				// multiplies it back.
				Core.SetNumericValue(NumLabelHighlightAlpha, (decimal)lpLabel.dwLabelHighlightAlpha/10);
			}
			else
				NumLabelHighlightAlpha.Visible = label11.Visible = false;
			

			decimal dec;
			// Values at or beyond ±999999999 are used to mark a range as off. The checkbox is then
			// cleared and the spinner shows 0 (min) or 100 (max).
			if (lpLabel.fMinHideRange<=-999999999.0)
			{
				ChkMinHideRange.Checked = false;
				dec=0;
			}
			else
			{
				ChkMinHideRange.Checked = true;
				dec=(decimal)lpLabel.fMinHideRange;
			}
			NumMinHideRange.Enabled=ChkMinHideRange.Checked;
			Core.SetNumericValue(NumMinHideRange, dec);

			if (lpLabel.fMaxHideRange>=999999999.0)
			{
				ChkMaxHideRange.Checked = false;
				dec=100;
			}
			else
			{
				ChkMaxHideRange.Checked = true;
				dec=(decimal)lpLabel.fMaxHideRange;
			}
			NumMaxHideRange.Enabled=ChkMaxHideRange.Checked;
			Core.SetNumericValue(NumMaxHideRange, dec);
			if ((unchecked(lpLabel.nFlags & 0x01)) == 0x01)
				ChkShowOnTop.Checked=true;
			else
				ChkShowOnTop.Checked=false;
		}
		else
		{
			PanPosition.Visible=false;
			PanRendering.Top=PanPosition.Top;
			EditText.Enabled=true;
		}
		// The height must be set after panel visibility and position are final, since it is
		// computed from PanRendering's bottom edge.
		this.Height=FormHeight=PanRendering.Top+PanRendering.Height;
		// Runs while bInUpdateControls is still true, so any change it makes does not trigger a
		// save.
		EnableDisableControls();
		bInUpdateControls=false;
	}

	/// <summary>
	/// A license level below 2 disables the listed controls. The cast to uint makes a negative
	/// level very large, e.g. -1 becomes 4294967295, so that level leaves them enabled.
	/// </summary>
	void EnableDisableControls()
	{
		bool bWizard=false;
		if (lpDevice.Type==13)
		{
			if ((uint)Core.AccessChecker.GetLicenseLevel()<2)
				bWizard=true;
		}
		else
		{
			if ((uint)Core.AccessChecker.GetLicenseLevel()<2)
				bWizard=true;
		}
		Control [] ctrls = new Control [] {label8, ComboAttachType, label1, ComboFontName, ChkInWorld, ChkOnFace, ChkInMap, ChkOnMain };
		foreach (Control ctrl in ctrls)
			ctrl.Enabled=!bWizard;
	}

	/// <summary>
	/// Returning while loading also covers the alignment radio handlers, which do not check the
	/// flag themselves.
	/// </summary>
	public void SaveRecord()
	{
		if (bInUpdateControls)
			return;

		// An undo snapshot is taken before the new values are written, so undo restores the state
		// from before this edit.
		Core.BusyState.SaveUndoState();

		mainForm.SetModified(true);

		Core.StringToChars(EditText.Text, ref lpLabel.szText);
		
		// ToArgb includes the alpha byte, so the stored color keeps its 0xFF top byte.
		lpLabel.colColor=(uint)(EditColor.BackColor.ToArgb());

		int showType=0;
		int alignType=0;
		if (RBAlignCenter.Checked)
			alignType=1;
		else if (RBAlignRight.Checked)
			alignType=2;
		else
			alignType=0;

		if (ChkShowItemBackground.Checked)
			showType|=0x80;

		// Alignment and the background bit are rebuilt from the controls on every save, e.g.
		// center with background checked gives 1|0x80=0x81.
		lpLabel.nAlignFlags=(byte)(alignType | showType);


		// The unmanaged buffer is freed immediately after SetElementParams returns.
		IntPtr newLabelPtr=Core.StructToHGlobal(lpLabel);
		Core.BreakpointApi.SetElementParams(currentEntry, newLabelPtr);
		System.Runtime.InteropServices.Marshal.FreeHGlobal(newLabelPtr);

		mainForm.RefreshView();

		hostForm.RefreshPanels();
	}

	/// <summary>
	/// The picker starts at the current swatch color. Nothing is saved if the dialog is cancelled.
	/// </summary>
	void EditColor_Click(object sender, EventArgs e)
	{
		Core.ColorPicker.Color=EditColor.BackColor;
		if (Core.ColorPicker.ShowDialog()==DialogResult.OK)
		{
			EditColor.BackColor = Core.ColorPicker.Color;
			EditColor.Refresh();
			SaveRecord();
		}
	}

	void EditBut_Click(object sender, EventArgs e)
	{
		SaveRecord();
	}

	void EntryEditorForm_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// F5 saves at once, and suppressing the key stops the multiline text box from receiving it.
	/// </summary>
	void EntryEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if(e.KeyCode == Keys.F5)
		{
			SaveRecord();
			e.SuppressKeyPress=true;
		}	
	}

	/// <summary>
	/// Saves only if the text differs from the cached record, so tabbing through the box does not
	/// add an undo step.
	/// </summary>
	void EditText_Leave(object sender, EventArgs e)
	{
		if (EditText.Text != Core.CharsToString(lpLabel.szText))
			SaveRecord();
	}

	void NumLabelFontSize_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		lpLabel.nSize=(float)NumLabelFontSize.Value;
		SaveRecord();	
	}

	/// <summary>
	/// Each show checkbox owns one bit: 1, 2, 4 or 8. Clearing uses a mask with only that bit off.
	/// </summary>
	void ChkInWorld_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		if (ChkInWorld.Checked)
			lpLabel.dwShowFlags|=1;
		else
			lpLabel.dwShowFlags&=254;
		SaveRecord();	
	}

	void ChkOnFace_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		if (ChkOnFace.Checked)
			lpLabel.dwShowFlags|=2;
		else
			lpLabel.dwShowFlags&=253;
		SaveRecord();	
	}

	void ChkInMap_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		if (ChkInMap.Checked)
			lpLabel.dwShowFlags|=4;
		else
			lpLabel.dwShowFlags&=251;
		SaveRecord();	
	}

	void ChkOnMain_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		if (ChkOnMain.Checked)
			lpLabel.dwShowFlags|=8;
		else
			lpLabel.dwShowFlags&=247;
		SaveRecord();	
	}

	void ComboFontName_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;

		string strText=string.Empty;
		if (ComboFontName.SelectedItem != null)
			strText=ComboFontName.SelectedItem.ToString();
		Core.StringToChars(strText, ref lpLabel.szFontName);
		SaveRecord();		
	}

	/// <summary>
	/// Checking one radio button unchecks another, so each click raises two events. SaveRecord
	/// reads the final state from all three buttons.
	/// </summary>
	void RBAlignLeft_CheckedChanged(object sender, EventArgs e)
	{
		SaveRecord();
	}

	void RBAlignCenter_CheckedChanged(object sender, EventArgs e)
	{
		SaveRecord();	
	}

	void RBAlignRight_CheckedChanged(object sender, EventArgs e)
	{
		SaveRecord();	
	}

	/// <summary>
	/// Unchecking grows the device by 1.5 in width and 3.5 in height, clamped to 100. For example,
	/// left 80 with width 20 becomes width 21.5 and left 78.5. The device is written through
	/// SetEntry before SaveRecord, and both calls save an undo state.
	/// </summary>
	void ChkShowItemBackground_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		float grow=ChkShowItemBackground.Checked ? -1f : 1f;	// checking it again gives back what unchecking added
		IntPtr devicePtr=Core.BreakpointApi.GetDeviceInfo(currentEntry);
		if (devicePtr==IntPtr.Zero)
			return;
		Core.BreakpointApi.DeviceInfo device=(Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(devicePtr, typeof(Core.BreakpointApi.DeviceInfo));
		device.fWidth=device.fWidth+1.5f*grow;
		device.fHeight=device.fHeight+3.5f*grow;
		if (device.fLeft+device.fWidth>100f)
			device.fLeft=100f-device.fWidth;
		if (device.fTop+device.fHeight>100f)
			device.fTop=100f-device.fHeight;
		Core.BusyState.SaveUndoState();
		Core.BreakpointApi.SetEntry(currentEntry, ref device);
		SaveRecord();
	}

	/// <summary>
	/// Picking any of the three fixed first items stores an empty attach string. Any other choice
	/// stores the field name.
	/// </summary>
	void ComboAttachTo_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		string strText=string.Empty;
		if (ComboAttachTo.SelectedItem != null)
			strText=ComboAttachTo.SelectedItem.ToString();

		if (strText == ResourceStrings.LoadStringResource(1183627451) || strText == ResourceStrings.LoadStringResource(1183627446) || strText == ResourceStrings.LoadStringResource(1183632549))
			lpLabel.szAttachParamString[0]='\0';
		else
			Core.StringToChars(strText, ref lpLabel.szAttachParamString);
		SaveRecord();
	}

	/// <summary>
	/// Unchecking writes a value below the -999999999 threshold that LoadRecord tests, so a later
	/// load shows the range as off.
	/// </summary>
	void ChkMinHideRange_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		NumMinHideRange.Enabled=ChkMinHideRange.Checked;
		if (ChkMinHideRange.Checked)
			lpLabel.fMinHideRange=(double)NumMinHideRange.Value;
		else
			lpLabel.fMinHideRange=-999999999.9;
		SaveRecord();	
	}

	void NumMinHideRange_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		lpLabel.fMinHideRange=(double)NumMinHideRange.Value;
		SaveRecord();	
	}

	void ChkMaxHideRange_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		NumMaxHideRange.Enabled=ChkMaxHideRange.Checked;
		if (ChkMaxHideRange.Checked)
			lpLabel.fMaxHideRange=(double)NumMaxHideRange.Value;
		else
			lpLabel.fMaxHideRange=999999999.9;
		SaveRecord();	
	}

	void NumMaxHideRange_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		lpLabel.fMaxHideRange=(double)NumMaxHideRange.Value;
		SaveRecord();	
	}

	/// <summary>
	/// Items are matched by their resource text. Any choice other than the three listed stores type
	/// 1 and disables the text box.
	/// </summary>
	void ComboAttachType_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		string strText=string.Empty;
		if (ComboAttachType.SelectedItem != null)
			strText=ComboAttachType.SelectedItem.ToString();
		
		if (strText == ResourceStrings.LoadStringResource(1183632616))
			lpLabel.nAttachType=4;
		else if (strText == ResourceStrings.LoadStringResource(1183632604))
			lpLabel.nAttachType=3;
		else if (strText == ResourceStrings.LoadStringResource(1183632576))
			lpLabel.nAttachType=2;
		else
			lpLabel.nAttachType=1;

		if (lpLabel.nAttachType==1)
			EditText.Enabled=false;
		else
			EditText.Enabled=true;

		SaveRecord();
	}

	void NumRadialAngle_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		// The value is truncated to a byte. The spinner's designer limits are 0 to 8.
		lpLabel.nHighlight=(byte)NumRadialAngle.Value;
		SaveRecord();	
	}

	void NumPitch_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		lpLabel.nThickness=(byte)NumPitch.Value;
		SaveRecord();	
	}

	/// <summary>
	/// The spinner allows up to 25.5 with one decimal place, so ×10 gives at most 255 and fits a
	/// byte, e.g. 2.5 is stored as 25.
	/// </summary>
	void NumLabelHighlightAlpha_ValueChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		lpLabel.dwLabelHighlightAlpha=(byte)(NumLabelHighlightAlpha.Value*10);
		SaveRecord();
	}

	/// <summary>
	/// Only bit 0 of nFlags is toggled here. LoadRecord reads the same bit.
	/// </summary>
	void ChkShowOnTop_CheckedChanged(object sender, EventArgs e)
	{
		if (bInUpdateControls)
			return;
		if (ChkShowOnTop.Checked)
			lpLabel.nFlags|=1;
		else
			lpLabel.nFlags&=254;
		SaveRecord();	
	}

	private void PanRendering_Paint(object sender, PaintEventArgs e)
	{

	}

	private void PanPosition_Paint(object sender, PaintEventArgs e)
	{

	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// add the controls to the form.
	/// </summary>
	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.label1 = new System.Windows.Forms.Label();
		this.EditText = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.EditColor = new System.Windows.Forms.PictureBox();
		this.EditBut = new System.Windows.Forms.Button();
		this.ChkInWorld = new System.Windows.Forms.CheckBox();
		this.ChkOnFace = new System.Windows.Forms.CheckBox();
		this.ChkInMap = new System.Windows.Forms.CheckBox();
		this.ChkOnMain = new System.Windows.Forms.CheckBox();
		this.NumLabelFontSize = new System.Windows.Forms.NumericUpDown();
		this.label4 = new System.Windows.Forms.Label();
		this.ComboFontName = new System.Windows.Forms.ComboBox();
		this.label3 = new System.Windows.Forms.Label();
		this.RBAlignLeft = new System.Windows.Forms.RadioButton();
		this.RBAlignCenter = new System.Windows.Forms.RadioButton();
		this.RBAlignRight = new System.Windows.Forms.RadioButton();
		this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
		this.ChkMaxHideRange = new System.Windows.Forms.CheckBox();
		this.ChkMinHideRange = new System.Windows.Forms.CheckBox();
		this.NumMaxHideRange = new System.Windows.Forms.NumericUpDown();
		this.NumMinHideRange = new System.Windows.Forms.NumericUpDown();
		this.ComboAttachTo = new System.Windows.Forms.ComboBox();
		this.ChkShowItemBackground = new System.Windows.Forms.CheckBox();
		this.NumRadialAngle = new System.Windows.Forms.NumericUpDown();
		this.NumPitch = new System.Windows.Forms.NumericUpDown();
		this.NumLabelHighlightAlpha = new System.Windows.Forms.NumericUpDown();
		this.ComboAttachType = new System.Windows.Forms.ComboBox();
		this.label6 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.PanRendering = new System.Windows.Forms.Panel();
		this.PanPosition = new System.Windows.Forms.Panel();
		this.ChkShowOnTop = new System.Windows.Forms.CheckBox();
		this.label11 = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.label9 = new System.Windows.Forms.Label();
		this.label10 = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.EditColor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumLabelFontSize)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumMaxHideRange)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumMinHideRange)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumRadialAngle)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumPitch)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.NumLabelHighlightAlpha)).BeginInit();
		this.PanRendering.SuspendLayout();
		this.PanPosition.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(1, 8);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(36, 15);
		this.label1.TabIndex = 2;
		this.label1.Text = "Text:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// EditText
		// 
		this.EditText.Location = new System.Drawing.Point(4, 114);
		this.EditText.MaxLength = 256;
		this.EditText.Multiline = true;
		this.EditText.Name = "EditText";
		this.EditText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.EditText.Size = new System.Drawing.Size(242, 84);
		this.EditText.TabIndex = 3;
		this.EditText.Text = "\r\n";
		this.EditText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EntryEditorForm_KeyDown);
		this.EditText.Leave += new System.EventHandler(this.EditText_Leave);
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label2.Location = new System.Drawing.Point(81, 64);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(34, 13);
		this.label2.TabIndex = 52;
		this.label2.Text = "Color";
		this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// EditColor
		// 
		this.EditColor.BackColor = System.Drawing.Color.White;
		this.EditColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.EditColor.Cursor = System.Windows.Forms.Cursors.Hand;
		this.EditColor.Location = new System.Drawing.Point(118, 60);
		this.EditColor.Name = "EditColor";
		this.EditColor.Size = new System.Drawing.Size(32, 22);
		this.EditColor.TabIndex = 51;
		this.EditColor.TabStop = false;
		this.ToolTipMain.SetToolTip(this.EditColor, "Color of label text (click to change)");
		this.EditColor.Click += new System.EventHandler(this.EditColor_Click);
		// 
		// EditBut
		// 
		this.EditBut.Location = new System.Drawing.Point(89, 202);
		this.EditBut.Name = "EditBut";
		this.EditBut.Size = new System.Drawing.Size(75, 24);
		this.EditBut.TabIndex = 53;
		this.EditBut.Text = "&Change..";
		this.ToolTipMain.SetToolTip(this.EditBut, "display a standard color change dialog");
		this.EditBut.UseVisualStyleBackColor = true;
		this.EditBut.Click += new System.EventHandler(this.EditBut_Click);
		// 
		// ChkInWorld
		// 
		this.ChkInWorld.AutoSize = true;
		this.ChkInWorld.Location = new System.Drawing.Point(6, 37);
		this.ChkInWorld.Name = "ChkInWorld";
		this.ChkInWorld.Size = new System.Drawing.Size(47, 17);
		this.ChkInWorld.TabIndex = 54;
		this.ChkInWorld.Text = "3D*";
		this.ChkInWorld.UseVisualStyleBackColor = true;
		this.ChkInWorld.CheckedChanged += new System.EventHandler(this.ChkInWorld_CheckedChanged);
		// 
		// ChkOnFace
		// 
		this.ChkOnFace.AutoSize = true;
		this.ChkOnFace.Location = new System.Drawing.Point(133, 37);
		this.ChkOnFace.Name = "ChkOnFace";
		this.ChkOnFace.Size = new System.Drawing.Size(48, 17);
		this.ChkOnFace.TabIndex = 55;
		this.ChkOnFace.Text = "Glyph";
		this.ChkOnFace.UseVisualStyleBackColor = true;
		this.ChkOnFace.CheckedChanged += new System.EventHandler(this.ChkOnFace_CheckedChanged);
		// 
		// ChkInMap
		// 
		this.ChkInMap.AutoSize = true;
		this.ChkInMap.Location = new System.Drawing.Point(57, 37);
		this.ChkInMap.Name = "ChkInMap";
		this.ChkInMap.Size = new System.Drawing.Size(71, 17);
		this.ChkInMap.TabIndex = 56;
		this.ChkInMap.Text = "2D Map*";
		this.ChkInMap.UseVisualStyleBackColor = true;
		this.ChkInMap.CheckedChanged += new System.EventHandler(this.ChkInMap_CheckedChanged);
		// 
		// ChkOnMain
		// 
		this.ChkOnMain.AutoSize = true;
		this.ChkOnMain.Location = new System.Drawing.Point(185, 37);
		this.ChkOnMain.Name = "ChkOnMain";
		this.ChkOnMain.Size = new System.Drawing.Size(68, 17);
		this.ChkOnMain.TabIndex = 57;
		this.ChkOnMain.Text = "Main list";
		this.ChkOnMain.UseVisualStyleBackColor = true;
		this.ChkOnMain.CheckedChanged += new System.EventHandler(this.ChkOnMain_CheckedChanged);
		// 
		// NumLabelFontSize
		// 
		this.NumLabelFontSize.Location = new System.Drawing.Point(34, 62);
		this.NumLabelFontSize.Maximum = new decimal(new int[] {
		999,
		0,
		0,
		0});
		this.NumLabelFontSize.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.NumLabelFontSize.Name = "NumLabelFontSize";
		this.NumLabelFontSize.Size = new System.Drawing.Size(40, 20);
		this.NumLabelFontSize.TabIndex = 58;
		this.ToolTipMain.SetToolTip(this.NumLabelFontSize, "font size (pixels)");
		this.NumLabelFontSize.Value = new decimal(new int[] {
		32,
		0,
		0,
		0});
		this.NumLabelFontSize.ValueChanged += new System.EventHandler(this.NumLabelFontSize_ValueChanged);
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(1, 64);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(30, 13);
		this.label4.TabIndex = 59;
		this.label4.Text = "Size:";
		this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// ComboFontName
		// 
		this.ComboFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboFontName.FormattingEnabled = true;
		this.ComboFontName.Location = new System.Drawing.Point(43, 5);
		this.ComboFontName.Name = "ComboFontName";
		this.ComboFontName.Size = new System.Drawing.Size(200, 21);
		this.ComboFontName.Sorted = true;
		this.ComboFontName.TabIndex = 60;
		this.ComboFontName.SelectedIndexChanged += new System.EventHandler(this.ComboFontName_SelectedIndexChanged);
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(1, 93);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(56, 13);
		this.label3.TabIndex = 64;
		this.label3.Text = "Alignment:";
		// 
		// RBAlignLeft
		// 
		this.RBAlignLeft.AutoSize = true;
		this.RBAlignLeft.Checked = true;
		this.RBAlignLeft.Location = new System.Drawing.Point(63, 91);
		this.RBAlignLeft.Name = "RBAlignLeft";
		this.RBAlignLeft.Size = new System.Drawing.Size(43, 17);
		this.RBAlignLeft.TabIndex = 65;
		this.RBAlignLeft.TabStop = true;
		this.RBAlignLeft.Text = "Left";
		this.ToolTipMain.SetToolTip(this.RBAlignLeft, "The left side of the label is positioned to the point");
		this.RBAlignLeft.UseVisualStyleBackColor = true;
		this.RBAlignLeft.CheckedChanged += new System.EventHandler(this.RBAlignLeft_CheckedChanged);
		// 
		// RBAlignCenter
		// 
		this.RBAlignCenter.AutoSize = true;
		this.RBAlignCenter.Location = new System.Drawing.Point(112, 91);
		this.RBAlignCenter.Name = "RBAlignCenter";
		this.RBAlignCenter.Size = new System.Drawing.Size(56, 17);
		this.RBAlignCenter.TabIndex = 66;
		this.RBAlignCenter.Text = "Center";
		this.ToolTipMain.SetToolTip(this.RBAlignCenter, "The center of the label is positioned to the point");
		this.RBAlignCenter.UseVisualStyleBackColor = true;
		this.RBAlignCenter.CheckedChanged += new System.EventHandler(this.RBAlignCenter_CheckedChanged);
		// 
		// RBAlignRight
		// 
		this.RBAlignRight.AutoSize = true;
		this.RBAlignRight.Location = new System.Drawing.Point(174, 91);
		this.RBAlignRight.Name = "RBAlignRight";
		this.RBAlignRight.Size = new System.Drawing.Size(50, 17);
		this.RBAlignRight.TabIndex = 67;
		this.RBAlignRight.Text = "Right";
		this.ToolTipMain.SetToolTip(this.RBAlignRight, "The right side of the label is positioned to the point");
		this.RBAlignRight.UseVisualStyleBackColor = true;
		this.RBAlignRight.CheckedChanged += new System.EventHandler(this.RBAlignRight_CheckedChanged);
		// 
		// ChkMaxHideRange
		// 
		this.ChkMaxHideRange.AutoSize = true;
		this.ChkMaxHideRange.Location = new System.Drawing.Point(161, 34);
		this.ChkMaxHideRange.Name = "ChkMaxHideRange";
		this.ChkMaxHideRange.Size = new System.Drawing.Size(15, 14);
		this.ChkMaxHideRange.TabIndex = 137;
		this.ToolTipMain.SetToolTip(this.ChkMaxHideRange, "When the camera is farther away from the Poi than this value, the label will be h" +
	"idden.");
		this.ChkMaxHideRange.UseVisualStyleBackColor = true;
		this.ChkMaxHideRange.CheckedChanged += new System.EventHandler(this.ChkMaxHideRange_CheckedChanged);
		// 
		// ChkMinHideRange
		// 
		this.ChkMinHideRange.AutoSize = true;
		this.ChkMinHideRange.Location = new System.Drawing.Point(47, 34);
		this.ChkMinHideRange.Name = "ChkMinHideRange";
		this.ChkMinHideRange.Size = new System.Drawing.Size(15, 14);
		this.ChkMinHideRange.TabIndex = 136;
		this.ToolTipMain.SetToolTip(this.ChkMinHideRange, "When the angle between the camera and the label\'s plane is smaller than this angl" +
	"e, the label will be hidden");
		this.ChkMinHideRange.UseVisualStyleBackColor = true;
		this.ChkMinHideRange.CheckedChanged += new System.EventHandler(this.ChkMinHideRange_CheckedChanged);
		// 
		// NumMaxHideRange
		// 
		this.NumMaxHideRange.DecimalPlaces = 2;
		this.NumMaxHideRange.Location = new System.Drawing.Point(177, 32);
		this.NumMaxHideRange.Maximum = new decimal(new int[] {
		99999,
		0,
		0,
		0});
		this.NumMaxHideRange.Minimum = new decimal(new int[] {
		99999,
		0,
		0,
		-2147483648});
		this.NumMaxHideRange.Name = "NumMaxHideRange";
		this.NumMaxHideRange.Size = new System.Drawing.Size(64, 20);
		this.NumMaxHideRange.TabIndex = 134;
		this.ToolTipMain.SetToolTip(this.NumMaxHideRange, "When the camera is farther away from the Poi than this value, the label will be h" +
	"idden.");
		this.NumMaxHideRange.ValueChanged += new System.EventHandler(this.NumMaxHideRange_ValueChanged);
		// 
		// NumMinHideRange
		// 
		this.NumMinHideRange.DecimalPlaces = 2;
		this.NumMinHideRange.Location = new System.Drawing.Point(63, 32);
		this.NumMinHideRange.Maximum = new decimal(new int[] {
		999999999,
		0,
		0,
		0});
		this.NumMinHideRange.Minimum = new decimal(new int[] {
		999999999,
		0,
		0,
		-2147483648});
		this.NumMinHideRange.Name = "NumMinHideRange";
		this.NumMinHideRange.Size = new System.Drawing.Size(64, 20);
		this.NumMinHideRange.TabIndex = 133;
		this.ToolTipMain.SetToolTip(this.NumMinHideRange, "When the angle between the camera and the label\'s plane is smaller than this angl" +
	"e, the label will be hidden");
		this.NumMinHideRange.ValueChanged += new System.EventHandler(this.NumMinHideRange_ValueChanged);
		// 
		// ComboAttachTo
		// 
		this.ComboAttachTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboAttachTo.FormattingEnabled = true;
		this.ComboAttachTo.Location = new System.Drawing.Point(43, 3);
		this.ComboAttachTo.Name = "ComboAttachTo";
		this.ComboAttachTo.Size = new System.Drawing.Size(198, 21);
		this.ComboAttachTo.TabIndex = 131;
		this.ToolTipMain.SetToolTip(this.ComboAttachTo, "Label will be displayed at any of those points *");
		this.ComboAttachTo.SelectedIndexChanged += new System.EventHandler(this.ComboAttachTo_SelectedIndexChanged);
		// 
		// ChkShowItemBackground
		// 
		this.ChkShowItemBackground.AutoSize = true;
		this.ChkShowItemBackground.Checked = true;
		this.ChkShowItemBackground.CheckState = System.Windows.Forms.CheckState.Checked;
		this.ChkShowItemBackground.Location = new System.Drawing.Point(157, 63);
		this.ChkShowItemBackground.Name = "ChkShowItemBackground";
		this.ChkShowItemBackground.Size = new System.Drawing.Size(94, 17);
		this.ChkShowItemBackground.TabIndex = 69;
		this.ChkShowItemBackground.Text = "Has Parchment";
		this.ToolTipMain.SetToolTip(this.ChkShowItemBackground, "The label has a small shadow or border around the text for readability on busy ba" +
	"ckgrounds");
		this.ChkShowItemBackground.UseVisualStyleBackColor = true;
		this.ChkShowItemBackground.CheckedChanged += new System.EventHandler(this.ChkShowItemBackground_CheckedChanged);
		// 
		// NumRadialAngle
		// 
		this.NumRadialAngle.Location = new System.Drawing.Point(208, 57);
		this.NumRadialAngle.Maximum = new decimal(new int[] {
		8,
		0,
		0,
		0});
		this.NumRadialAngle.Name = "NumRadialAngle";
		this.NumRadialAngle.Size = new System.Drawing.Size(33, 20);
		this.NumRadialAngle.TabIndex = 140;
		this.ToolTipMain.SetToolTip(this.NumRadialAngle, "number of points");
		this.NumRadialAngle.Value = new decimal(new int[] {
		8,
		0,
		0,
		0});
		this.NumRadialAngle.ValueChanged += new System.EventHandler(this.NumRadialAngle_ValueChanged);
		// 
		// NumPitch
		// 
		this.NumPitch.Location = new System.Drawing.Point(95, 57);
		this.NumPitch.Maximum = new decimal(new int[] {
		8,
		0,
		0,
		0});
		this.NumPitch.Minimum = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.NumPitch.Name = "NumPitch";
		this.NumPitch.Size = new System.Drawing.Size(33, 20);
		this.NumPitch.TabIndex = 144;
		this.ToolTipMain.SetToolTip(this.NumPitch, "Space between points in a radial pattern. The number will be divided by 10, e.g." +
	" 2 means 0.2 meters");
		this.NumPitch.Value = new decimal(new int[] {
		1,
		0,
		0,
		0});
		this.NumPitch.ValueChanged += new System.EventHandler(this.NumPitch_ValueChanged);
		// 
		// NumLabelHighlightAlpha
		// 
		this.NumLabelHighlightAlpha.DecimalPlaces = 1;
		this.NumLabelHighlightAlpha.Location = new System.Drawing.Point(199, 83);
		this.NumLabelHighlightAlpha.Maximum = new decimal(new int[] {
		255,
		0,
		0,
		65536});
		this.NumLabelHighlightAlpha.Name = "NumLabelHighlightAlpha";
		this.NumLabelHighlightAlpha.Size = new System.Drawing.Size(42, 20);
		this.NumLabelHighlightAlpha.TabIndex = 147;
		this.ToolTipMain.SetToolTip(this.NumLabelHighlightAlpha, "The label will be highlighted if the camera is close by");
		this.NumLabelHighlightAlpha.Value = new decimal(new int[] {
		10,
		0,
		0,
		0});
		this.NumLabelHighlightAlpha.ValueChanged += new System.EventHandler(this.NumLabelHighlightAlpha_ValueChanged);
		// 
		// ComboAttachType
		// 
		this.ComboAttachType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboAttachType.FormattingEnabled = true;
		this.ComboAttachType.Location = new System.Drawing.Point(43, 82);
		this.ComboAttachType.Name = "ComboAttachType";
		this.ComboAttachType.Size = new System.Drawing.Size(106, 21);
		this.ComboAttachType.TabIndex = 138;
		this.ComboAttachType.SelectedIndexChanged += new System.EventHandler(this.ComboAttachType_SelectedIndexChanged);
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(1, 6);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(36, 15);
		this.label6.TabIndex = 130;
		this.label6.Text = "Attach:";
		this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// label7
		// 
		this.label7.Location = new System.Drawing.Point(152, 59);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(54, 15);
		this.label7.TabIndex = 141;
		this.label7.Text = "Highlight:";
		// 
		// PanRendering
		// 
		this.PanRendering.Controls.Add(this.ChkShowItemBackground);
		this.PanRendering.Controls.Add(this.RBAlignRight);
		this.PanRendering.Controls.Add(this.RBAlignCenter);
		this.PanRendering.Controls.Add(this.RBAlignLeft);
		this.PanRendering.Controls.Add(this.label3);
		this.PanRendering.Controls.Add(this.ComboFontName);
		this.PanRendering.Controls.Add(this.label4);
		this.PanRendering.Controls.Add(this.NumLabelFontSize);
		this.PanRendering.Controls.Add(this.ChkOnMain);
		this.PanRendering.Controls.Add(this.ChkInMap);
		this.PanRendering.Controls.Add(this.ChkOnFace);
		this.PanRendering.Controls.Add(this.ChkInWorld);
		this.PanRendering.Controls.Add(this.EditBut);
		this.PanRendering.Controls.Add(this.label2);
		this.PanRendering.Controls.Add(this.EditColor);
		this.PanRendering.Controls.Add(this.EditText);
		this.PanRendering.Controls.Add(this.label1);
		this.PanRendering.Location = new System.Drawing.Point(3, 116);
		this.PanRendering.Name = "PanRendering";
		this.PanRendering.Size = new System.Drawing.Size(254, 230);
		this.PanRendering.TabIndex = 142;
		this.PanRendering.Paint += new System.Windows.Forms.PaintEventHandler(this.PanRendering_Paint);
		// 
		// PanPosition
		// 
		this.PanPosition.Controls.Add(this.ChkShowOnTop);
		this.PanPosition.Controls.Add(this.label11);
		this.PanPosition.Controls.Add(this.NumLabelHighlightAlpha);
		this.PanPosition.Controls.Add(this.label5);
		this.PanPosition.Controls.Add(this.label9);
		this.PanPosition.Controls.Add(this.NumPitch);
		this.PanPosition.Controls.Add(this.label10);
		this.PanPosition.Controls.Add(this.label8);
		this.PanPosition.Controls.Add(this.label7);
		this.PanPosition.Controls.Add(this.NumRadialAngle);
		this.PanPosition.Controls.Add(this.ComboAttachType);
		this.PanPosition.Controls.Add(this.ChkMaxHideRange);
		this.PanPosition.Controls.Add(this.ChkMinHideRange);
		this.PanPosition.Controls.Add(this.NumMaxHideRange);
		this.PanPosition.Controls.Add(this.NumMinHideRange);
		this.PanPosition.Controls.Add(this.ComboAttachTo);
		this.PanPosition.Controls.Add(this.label6);
		this.PanPosition.Location = new System.Drawing.Point(3, 4);
		this.PanPosition.Name = "PanPosition";
		this.PanPosition.Size = new System.Drawing.Size(254, 108);
		this.PanPosition.TabIndex = 143;
		this.PanPosition.Paint += new System.Windows.Forms.PaintEventHandler(this.PanPosition_Paint);
		// 
		// ChkShowOnTop
		// 
		this.ChkShowOnTop.AutoSize = true;
		this.ChkShowOnTop.Location = new System.Drawing.Point(161, 84);
		this.ChkShowOnTop.Name = "ChkShowOnTop";
		this.ChkShowOnTop.Size = new System.Drawing.Size(80, 17);
		this.ChkShowOnTop.TabIndex = 149;
		this.ChkShowOnTop.Text = "Always Top";
		this.ChkShowOnTop.UseVisualStyleBackColor = true;
		this.ChkShowOnTop.CheckedChanged += new System.EventHandler(this.ChkShowOnTop_CheckedChanged);
		// 
		// label11
		// 
		this.label11.Location = new System.Drawing.Point(161, 85);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(32, 15);
		this.label11.TabIndex = 148;
		this.label11.Text = "xx m";
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(136, 34);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(16, 13);
		this.label5.TabIndex = 146;
		this.label5.Text = "xx ";
		// 
		// label9
		// 
		this.label9.Location = new System.Drawing.Point(9, 60);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(84, 15);
		this.label9.TabIndex = 145;
		this.label9.Text = "Thickness:";
		// 
		// label10
		// 
		this.label10.AutoSize = true;
		this.label10.Location = new System.Drawing.Point(3, 34);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(42, 13);
		this.label10.TabIndex = 143;
		this.label10.Text = ">";
		// 
		// label8
		// 
		this.label8.AutoSize = true;
		this.label8.Location = new System.Drawing.Point(0, 85);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(37, 13);
		this.label8.TabIndex = 142;
		this.label8.Text = "< Dist";
		// 
		// EntryEditorForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(258, 351);
		this.ControlBox = false;
		this.Controls.Add(this.PanPosition);
		this.Controls.Add(this.PanRendering);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "EntryEditorForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Label";
		this.Load += new System.EventHandler(this.EntryEditorForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.EditColor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumLabelFontSize)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumMaxHideRange)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumMinHideRange)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumRadialAngle)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumPitch)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.NumLabelHighlightAlpha)).EndInit();
		this.PanRendering.ResumeLayout(false);
		this.PanRendering.PerformLayout();
		this.PanPosition.ResumeLayout(false);
		this.PanPosition.PerformLayout();
		this.ResumeLayout(false);
	}
}
