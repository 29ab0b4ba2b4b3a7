using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
	private static bool IsShown(Form form)
	{
		return form != null && !form.IsDisposed && form.Visible;
	}

	internal static Core.BreakpointApi.DeviceInfo GetInfo(uint entry)
	{
		return (Core.BreakpointApi.DeviceInfo)Marshal.PtrToStructure(Core.BreakpointApi.GetDeviceInfo(entry), typeof(Core.BreakpointApi.DeviceInfo));
	}

	private uint SelectedEntry()
	{
		return itemsList.SelectedItems.Count > 0 ? Core.BreakpointApi.IndexOf(itemsList.SelectedItems[0].Text) : uint.MaxValue;
	}

	private uint SelectedSource()
	{
		return lanesList.SelectedItems.Count > 0 ? Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text) : 255U;
	}

	// Puts a tool window where Arrange Windows puts it.
	private void PlaceWindow(Form form)
	{
		form.StartPosition = FormStartPosition.Manual;
		if (form == ChildForms.toolForm)
			form.Location = new Point(Left, Bottom);
		else if (form == ChildForms.previewForm)
			form.Location = new Point(Right - form.Width, Bottom - form.Height);
		else if (form == ChildForms.nodeForm && IsShown(ChildForms.itemForm))
			form.Location = new Point(Right, ChildForms.itemForm.Bottom);
		else
			form.Location = new Point(Right, Top);
	}

	public void ShowDetails(object sender, EventArgs e)
	{
		if (ChildForms.itemForm == null || ChildForms.itemForm.IsDisposed)
		{
			ChildForms.itemForm = new DeviceHostForm(this);
			this.AddOwnedForm(ChildForms.itemForm);
			PlaceWindow(ChildForms.itemForm);
		}
		ChildForms.itemForm.Show();
		ChildForms.itemForm.SelectDevice(SelectedEntry());
	}

	public void SelectEntry(uint entry)
	{
		foreach (ListViewItem item in itemsList.Items)
		{
			item.Selected = Core.BreakpointApi.IndexOf(item.Text) == entry;
			if (item.Selected)
				item.EnsureVisible();
		}
	}

	public void SyncPlaybackTime()
	{
		CurrentTime = Math.Max(0f, Math.Min(Core.PlaybackEngine.GetPosition(), projectLength));
		positionLabel.Text = Core.ValueFormatter.FormatTime(CurrentTime);
		SyncPositionTrackBar();
	}

	// Adds the objects of a template file; those without a source show the given one.
	public int ImportTemplate(string path, uint source)
	{
		uint first = Core.BreakpointApi.Count();
		int result = Core.BreakpointApi.Import(uint.MaxValue, path, 1);
		if (result < 0)
		{
			Core.ErrorReporter.ReportLastError();
			return result;
		}
		for (uint entry = first; source != 255U && entry < Core.BreakpointApi.Count(); entry++)
		{
			Core.BreakpointApi.DeviceInfo info = GetInfo(entry);
			if (info.ChannelIndex == 255)
			{
				info.ChannelIndex = (byte)source;
				Core.BreakpointApi.SetEntry(entry, ref info);
			}
		}
		SetModified(true);
		ReloadEntryList(uint.MaxValue);
		RefreshView();
		return 0;
	}

	// Takes the focus from the properties panel, whose Leave handler stores the text being typed.
	private void CommitPendingEdits()
	{
		if (ChildForms.itemForm != null && !ChildForms.itemForm.IsDisposed && ChildForms.itemForm.ActiveMdiChild != null)
			ChildForms.itemForm.ActiveMdiChild.ActiveControl = null;
	}

	private void ShowTemplatePicker(uint mode, uint index)
	{
		ThumbnailPickerForm picker = new ThumbnailPickerForm(this);
		picker.ConfigureMode(mode, index);
		DialogResult result = picker.ShowDialog();
		picker.Dispose();
		if (result == DialogResult.OK)
		{
			ReloadNodes(255U);
			ReloadEntryList(uint.MaxValue);
			RefreshView();
		}
	}

	private void SetVolume(uint percent)
	{
		suppressEvents++;
		volumeUpDown.Value = Math.Min(percent, 100U);
		suppressEvents--;
		Core.PlaybackEngine.SetVolume(isMuted ? 0U : percent);
	}

	private void CheckDailyReminder()
	{
		int today = DateTime.Today.Year * 10000 + DateTime.Today.Month * 100 + DateTime.Today.Day;
		if (Core.AccessChecker.GetStatus() >= Core.AccessChecker.LicenseStatus.Registered || AppHelper.ReadRegistryInt("LastReminderDay", 0) == today)
			return;
		AppHelper.WriteRegistryInt("LastReminderDay", today);
		if (MessageBox.Show("This copy of " + Core.AccessChecker.ProductTitle() + " is not registered. Register it now?", AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			ShowRegisterDialog(null, null);
	}

	private void ApplyFormatPreset(string path)
	{
		if (itemsList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183598445), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		if (Core.BreakpointApi.ImportFormat(SelectedEntry(), path, 0U) != 0)
			Core.ErrorReporter.ReportLastError();
		if (IsShown(ChildForms.itemForm))
			ChildForms.itemForm.RefreshPanels();
		RefreshView();
	}

	private void UpdateControlStates()
	{
		bool entry = itemsList.SelectedItems.Count > 0;
		bool source = lanesList.SelectedItems.Count > 0;
		objectPropertiesButton.Enabled = resetObjectButton.Enabled = removeObjectButton.Enabled = refreshButton.Enabled = stopTestButton.Enabled = testButton.Enabled = entry;
		syncInputButton.Enabled = inputPropertiesButton.Enabled = removeInputButton.Enabled = soloButton.Enabled = muteButton.Enabled = source;
		renderVideoButton.Enabled = Core.BreakpointApi.Count() > 0U;
		playPauseButton.ImageKey = ResourceStrings.LoadStringResource(Core.PlaybackEngine.PlayingCount() > 0U ? 1183580372 : 1183580353);
		if (IsShown(ChildForms.toolForm))
			ChildForms.toolForm.RefreshLayout();
	}

	private int AddLapObjects(uint mode, uint source)
	{
		return mode == 1U ? Core.BreakpointApi.Post(12, (byte)source) : -1;
	}

	private void AddSplitTimer(uint source)
	{
		if (Core.BreakpointApi.Post(13, (byte)source) < 0)
			Core.ErrorReporter.ReportLastError();
	}

	private void DeleteSelected(object sender, EventArgs e)
	{
		if (itemsList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183598445), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string[] names = new string[itemsList.SelectedItems.Count];
		for (int index = 0; index < names.Length; ++index)
			names[index] = itemsList.SelectedItems[index].Text;
		if (MessageBox.Show(ResourceStrings.LoadStringResource(1183611187) + string.Join("\", \"", names) + ResourceStrings.LoadStringResource(1183611018), ResourceStrings.LoadStringResource(1183611050), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return;
		Core.PlaybackEngine.Stop();
		Core.BusyState.SaveUndoState();
		foreach (string name in names)
		{
			uint entry = Core.BreakpointApi.IndexOf(name);
			if (entry != uint.MaxValue && Core.BreakpointApi.Remove(entry, 1U) != 0)
			{
				Core.ErrorReporter.ReportLastError();
				break;
			}
		}
		SetModified(true);
		ReloadEntryList(uint.MaxValue);
		if (ChildForms.itemForm != null && !ChildForms.itemForm.IsDisposed)
			ChildForms.itemForm.SelectDevice(uint.MaxValue);
		RefreshView();
	}

	private void OnUndoClick(object sender, EventArgs e)
	{
		UndoLastChange(sender, e);
	}

	private void OnLoopButtonClick(object sender, EventArgs e)
	{
		loopMenuItem.Checked = !loopMenuItem.Checked;
		OnLoopPlaybackClick(sender, e);
	}

	private void BeginRename(object sender, EventArgs e)
	{
		if (itemsList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183598445), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		itemsList.SelectedItems[0].BeginEdit();
	}

	private void ResetSelectedEntries(object sender, EventArgs e)
	{
		Core.BusyState.SaveUndoState();
		foreach (ListViewItem item in itemsList.SelectedItems)
		{
			if (Core.BreakpointApi.Reset(Core.BreakpointApi.IndexOf(item.Text)) == uint.MaxValue)
			{
				Core.ErrorReporter.ReportLastError();
				break;
			}
		}
		SetModified(true);
		ReloadEntryList(uint.MaxValue);
		if (IsShown(ChildForms.itemForm))
			ChildForms.itemForm.RefreshPanels();
		RefreshView();
	}

	// Moves the first selected object in the layer order (+ = up).
	private void MoveSelectedEntry(int delta)
	{
		Core.BusyState.SaveUndoState();
		ReloadEntryList(Core.BreakpointApi.Move(SelectedEntry(), delta));
		SetModified(true);
		RefreshView();
		OnItemsSelectionChanged(null, null);
	}

	private void MoveEntryUp(object sender, EventArgs e)
	{
		MoveSelectedEntry(1);
	}

	private void MoveEntryDown(object sender, EventArgs e)
	{
		MoveSelectedEntry(-1);
	}

	private void MoveEntryToTop(object sender, EventArgs e)
	{
		MoveSelectedEntry(int.MaxValue);
	}

	private void MoveEntryToBottom(object sender, EventArgs e)
	{
		MoveSelectedEntry(-int.MaxValue);
	}

	private void ToggleSelectedState(object sender, EventArgs e)
	{
		Core.BusyState.SaveUndoState();
		foreach (ListViewItem item in itemsList.SelectedItems)
		{
			uint entry = Core.BreakpointApi.IndexOf(item.Text);
			Core.BreakpointApi.SetEnabled(entry, GetInfo(entry).Enabled > 0 ? 0 : 1);
		}
		ReloadEntryList(uint.MaxValue);
		if (IsShown(ChildForms.itemForm))
			ChildForms.itemForm.RefreshPanels();
		SetModified(true);
		RefreshView();
	}

	private void OnItemChecked(object sender, ItemCheckedEventArgs e)
	{
		if (suppressEvents > 0)
			return;
		Core.BreakpointApi.SetEnabled(Core.BreakpointApi.IndexOf(e.Item.Text), e.Item.Checked ? 1 : 0);
		SetModified(true);
		RefreshView();
	}

	private void OnItemsSelectionChanged(object sender, EventArgs e)
	{
		if (suppressEvents > 0)
			return;
		if (IsShown(ChildForms.itemForm))
			ChildForms.itemForm.SelectDevice(SelectedEntry());
		UpdateControlStates();
	}

	// Moves the first selected input among its siblings (- = up).
	private void MoveSelectedSource(int delta)
	{
		Core.BusyState.SaveUndoState();
		Core.DeviceTable.Move(SelectedSource(), delta);
		ReloadNodes(255U);
		ReloadEntryList(uint.MaxValue);
		SetModified(true);
		RefreshView();
	}

	private void MoveSourceUp(object sender, EventArgs e)
	{
		MoveSelectedSource(-1);
	}

	private void MoveSourceDown(object sender, EventArgs e)
	{
		MoveSelectedSource(1);
	}

	private void MoveSourceToTop(object sender, EventArgs e)
	{
		MoveSelectedSource(-255);
	}

	private void MoveSourceToBottom(object sender, EventArgs e)
	{
		MoveSelectedSource(255);
	}

	private void OnLanesSelectionChanged(object sender, EventArgs e)
	{
		uint index = SelectedSource();
		if (IsShown(ChildForms.nodeForm) && Core.DeviceTable.GetChannelKind(index) == 4U)
			ChildForms.nodeForm.SelectChannel(index);
		if (IsShown(ChildForms.previewForm) && index != 255U)
			ChildForms.previewForm.LoadChannel(index);
		UpdateControlStates();
	}

	// Lap list; SelectChannel picks the first lap timing input when the selected one is not.
	private void ShowLapList(object sender, EventArgs e)
	{
		if (ChildForms.nodeForm == null || ChildForms.nodeForm.IsDisposed)
		{
			ChildForms.nodeForm = new ValueTableForm(this);
			this.AddOwnedForm(ChildForms.nodeForm);
			PlaceWindow(ChildForms.nodeForm);
		}
		ChildForms.nodeForm.Show();
		ChildForms.nodeForm.SelectChannel(SelectedSource());
	}

	// Timeline
	private void ShowTimeline(object sender, EventArgs e)
	{
		if (ChildForms.toolForm == null || ChildForms.toolForm.IsDisposed)
		{
			ChildForms.toolForm = new MapEditForm(this);
			this.AddOwnedForm(ChildForms.toolForm);
			PlaceWindow(ChildForms.toolForm);
		}
		ChildForms.toolForm.Show();
		ChildForms.toolForm.ReloadPages();
	}

	private void SeekBackLarge(object sender, EventArgs e)
	{
		NudgePosition(-1f);
	}

	private void SeekBackSmall(object sender, EventArgs e)
	{
		NudgePosition(-1f / FrameRate);
	}

	private void SeekForwardSmall(object sender, EventArgs e)
	{
		NudgePosition(1f / FrameRate);
	}

	private void SeekForwardLarge(object sender, EventArgs e)
	{
		NudgePosition(1f);
	}

	// ApplyPlaybackState shows the pause image (key 1) while playing.
	private void TogglePlayback(object sender, EventArgs e)
	{
		if (Core.PlaybackEngine.PlayingCount() > 0U)
		{
			Core.PlaybackEngine.Stop();
			SyncPlaybackTime();
			playPauseButton.ImageKey = ResourceStrings.LoadStringResource(1183580353);
			return;
		}
		if (CurrentTime >= projectLength)
			CurrentTime = 0f;
		ApplyPlaybackState(false, true);
	}

	private void ResetPlayback(object sender, EventArgs e)
	{
		Core.PlaybackEngine.Stop();
		CurrentTime = 0f;
		RefreshView();
	}

	private void ToggleMute(object sender, EventArgs e)
	{
		isMuted = !isMuted;
		soundButton.ImageKey = ResourceStrings.LoadStringResource(isMuted ? 1183580399 : 1183580299);
		Core.PlaybackEngine.SetVolume(isMuted ? 0U : (uint)volumeUpDown.Value);
	}

	private void OnVolumeChanged(object sender, EventArgs e)
	{
		if (suppressEvents > 0)
			return;
		AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183593816), (int)volumeUpDown.Value);
		if (!isMuted)
			Core.PlaybackEngine.SetVolume((uint)volumeUpDown.Value);
	}

	// Follows playback while the play button shows it (key 1); the engine stops by itself at the end,
	// which then loops or stops here.
	private void OnPollTick(object sender, EventArgs e)
	{
		bool playing = Core.PlaybackEngine.PlayingCount() > 0U;
		if (!startupDone || isClosing || (!playing && playPauseButton.ImageKey != ResourceStrings.LoadStringResource(1183580372)))
			return;
		SyncPlaybackTime();
		bool capped = Core.Mode != Core.DefaultMode && CurrentTime >= 239.5f;
		if (loopPlayback && !capped && projectLength > 0f && CurrentTime >= projectLength)
		{
			CurrentTime = 0f;
			ApplyPlaybackState(false, true);
		}
		else if (!playing || capped || CurrentTime >= projectLength)
		{
			Core.PlaybackEngine.Stop();
			playPauseButton.ImageKey = ResourceStrings.LoadStringResource(1183580353);
		}
	}

	private void OnCanvasClick(object sender, EventArgs e)
	{
		Select();
	}

	private void OnCanvasMouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button != MouseButtons.Left)
			return;
		uint hit = Core.PlaybackEngine.HitTest((uint)e.X, (uint)e.Y);
		SelectEntry(hit);
		if (hit == uint.MaxValue)
			return;
		Core.BreakpointApi.DeviceInfo info = GetInfo(hit);
		dragEntry = hit;
		dragStart = e.Location;
		dragLeft = info.fLeft;
		dragTop = info.fTop;
	}

	private void OnCanvasDrag(object sender, MouseEventArgs e)
	{
		if (dragEntry == uint.MaxValue || e.Location == dragStart)
			return;
		if (!dragUndoSaved)
		{
			Core.BusyState.SaveUndoState();
			dragUndoSaved = true;
		}
		Core.BreakpointApi.DeviceInfo info = GetInfo(dragEntry);
		info.fLeft = dragLeft + (e.X - dragStart.X) * 100f / VideoWidth;
		info.fTop = dragTop + (e.Y - dragStart.Y) * 100f / VideoHeight;
		Core.BreakpointApi.SetEntry(dragEntry, ref info);
		RefreshView();
	}

	private void OnCanvasMouseUp(object sender, MouseEventArgs e)
	{
		if (dragUndoSaved)
		{
			SetModified(true);
			if (IsShown(ChildForms.itemForm))
				ChildForms.itemForm.RefreshPanels();
		}
		dragEntry = uint.MaxValue;
		dragUndoSaved = false;
	}

	private void OnCanvasDoubleClick(object sender, MouseEventArgs e)
	{
		SelectEntry(Core.PlaybackEngine.HitTest((uint)e.X, (uint)e.Y));
		ShowDetails(sender, e);
	}

	private void UpdateCanvasMenuState(object sender, System.ComponentModel.CancelEventArgs e)
	{
		foreach (ToolStripItem item in playbackContextMenu.Items)
			item.Enabled = itemsList.SelectedItems.Count > 0;
		playbackStopItem.Enabled = playbackSeekItem.Enabled = true;
	}

	private void UpdateEntryMenuState(object sender, System.ComponentModel.CancelEventArgs e)
	{
		foreach (ToolStripItem item in trackContextMenu.Items)
			item.Enabled = itemsList.SelectedItems.Count > 0;
	}

	private void UpdateLaneMenuState(object sender, System.ComponentModel.CancelEventArgs e)
	{
		uint kind = Core.DeviceTable.GetChannelKind(SelectedSource());
		foreach (ToolStripItem item in listContextMenu.Items)
			item.Enabled = lanesList.SelectedItems.Count > 0;
		volumeResetItem.Enabled = colorBlueItem.Enabled = kind == 4U;
		listPropertiesItem.Enabled = kind == 1U || kind == 3U;
		listRefreshItem.Enabled = kind == 1U || kind == 2U;
	}

	// Preview mask: bit 1 << (k - 1) shows the objects of source kind k.
	private void SetPreviewMask(uint bit, bool shown)
	{
		if (shown)
			previewMask |= bit;
		else
			previewMask &= ~bit;
		Core.SetChannelMask(previewMask);
		AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183593708), (int)previewMask & int.MaxValue);
		RefreshView();
	}

	private void OnShowDataLogClick(object sender, EventArgs e)
	{
		SetPreviewMask(1U, fontSizeMenuItem.Checked);
	}

	private void OnShowVideoClick(object sender, EventArgs e)
	{
		SetPreviewMask(2U, fontBoldItem.Checked);
	}

	private void OnShowGpsLogClick(object sender, EventArgs e)
	{
		SetPreviewMask(4U, fontItalicItem.Checked);
	}

	private void OnShowLapTimingClick(object sender, EventArgs e)
	{
		SetPreviewMask(8U, fontUnderlineItem.Checked);
	}

	private void OnShowDataLogGroupClick(object sender, EventArgs e)
	{
		SetPreviewMask(16U, colorMenuItem.Checked);
	}

	private void OnShowVideoGroupClick(object sender, EventArgs e)
	{
		SetPreviewMask(32U, colorRedItem.Checked);
	}

	private void OnShowStillImageClick(object sender, EventArgs e)
	{
		SetPreviewMask(64U, colorGreenItem.Checked);
	}

	// Register
	private void ShowRegisterDialog(object sender, EventArgs e)
	{
		ActivationForm activation = new ActivationForm(this);
		this.AddOwnedForm(activation);
		activation.ShowDialog();
		RemoveOwnedForm(activation);
		activation.Dispose();
	}

	// Check for updates
	private void OnCheckForUpdatesClick(object sender, EventArgs e)
	{
		MessageBox.Show("This is " + Core.AccessChecker.ProductTitle() + " " + Core.AccessChecker.VersionText() + ".\nThe website shows the newest version.", AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		AppHelper.OpenPath(ResourceStrings.LoadStringResource(1183590460), AppTitle);
	}

	// Upload a file
	private void OnUploadFileClick(object sender, EventArgs e)
	{
		CredentialForm credentials = new CredentialForm(null, false);
		this.AddOwnedForm(credentials);
		credentials.ShowDialog();
		RemoveOwnedForm(credentials);
		credentials.Dispose();
	}

	// New from template
	private void OnNewFromTemplateClick(object sender, EventArgs e)
	{
		OnNewClick(sender, e);
		if (!IsProjectModified())
			ShowTemplatePicker(0U, 0xffU);
	}

	private void OnCloseAllWindowsClick(object sender, EventArgs e)
	{
		foreach (Form form in new Form[] { ChildForms.itemForm, ChildForms.toolForm, ChildForms.nodeForm, ChildForms.previewForm })
		{
			if (IsShown(form))
				form.Hide();
		}
	}

	private void OnArrangeWindowsClick(object sender, EventArgs e)
	{
		foreach (Form form in new Form[] { ChildForms.itemForm, ChildForms.nodeForm, ChildForms.toolForm, ChildForms.previewForm })
		{
			if (IsShown(form))
				PlaceWindow(form);
		}
	}

	// Loop playback
	private void OnLoopPlaybackClick(object sender, EventArgs e)
	{
		loopPlayback = loopMenuItem.Checked;
		AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183593512), loopPlayback ? 1 : 0);
	}
}
