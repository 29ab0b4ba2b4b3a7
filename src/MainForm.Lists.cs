using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed partial class MainForm : System.Windows.Forms.Form
{
	private void DeleteSelectedNodes(object sender, EventArgs e)
	{
		DialogResult answer;
		uint removeFlag = 1U;
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183590488), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}

		if (lanesList.SelectedItems.Count > 1)
			answer = MessageBox.Show(ResourceStrings.LoadStringResource(1183591326) + lanesList.SelectedItems.Count + ResourceStrings.LoadStringResource(1183591365), AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		else
			answer = MessageBox.Show(ResourceStrings.LoadStringResource(1183591416) + lanesList.SelectedItems[0].Text + ResourceStrings.LoadStringResource(1183591200), AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		if (answer != DialogResult.Yes)
			return;
		if (MainForm.ChildForms.previewForm != null && !MainForm.ChildForms.previewForm.IsDisposed && MainForm.ChildForms.previewForm.Visible)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591252), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		bool wasPlaying = false;
		if (Core.PlaybackEngine.PlayingCount() > 0U)
			wasPlaying = true;
		Core.PlaybackEngine.Stop();
		Core.BusyState.SaveUndoState();
		uint index;
		foreach (ListViewItem item in lanesList.SelectedItems)
		{
			index = Core.DeviceTable.FindChannel(item.Text);
			if (index != 255U)
			{
				Core.DeviceTable.Remove(index, removeFlag);
				if (MainForm.ChildForms.nodeForm != null && !MainForm.ChildForms.nodeForm.IsDisposed && index == MainForm.ChildForms.nodeForm.selectedChannel)
					MainForm.ChildForms.nodeForm.SelectChannel(255U);
			}
			if (Core.ErrorReporter.GetLastErrorCode() != 0)
			{
				Core.ErrorReporter.ReportLastError();
				break;
			}
		}
		SetModified(true);
		ReloadNodes(255U);
		ReloadEntryList(uint.MaxValue);
		ApplyPlaybackState(false, wasPlaying);
	}
	public void ReloadNodes(uint selectIndex)
	{
		ListViewItem item;
		IntPtr pointer;
		Core.DeviceTable.ChannelInfo info;
		int index, childIndex, first, last;
		int selectedCount = lanesList.SelectedItems.Count;
		string[] selectedNames = new string[selectedCount];
		index = 0;
		foreach (ListViewItem selected in lanesList.SelectedItems)
		{
			selectedNames[index++] = selected.Text;
		}
		if (selectIndex != 255U)
			selectedCount = 0;
		if (selectIndex != 255U)
		{
			lanesList.SelectedItems.Clear();
			first = (int)selectIndex;
			last = first + 1;
		}
		else
		{
			lanesList.Items.Clear();
			first = 0;
			last = (int)Core.DeviceTable.GetChannelCount();
		}
		if (last <= 0)
			return;
		for (index = first; index < last; ++index)
		{
			pointer = Core.DeviceTable.GetChannelInfo((uint)index);
			if (pointer == IntPtr.Zero)
			{
				Core.ErrorReporter.ReportLastError();
				break;
			}
			info = (Core.DeviceTable.ChannelInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(pointer, typeof(Core.DeviceTable.ChannelInfo));
			if (info.Parent == 255)
			{
				item = new ListViewItem();
				item.Text = Core.CharsToString(info.Name);
				if (index == selectIndex)
				{
					item.Selected = true;
				}
				else
				{
					item.Selected = false;
				}
				item.IndentCount = 0;
				item.ImageKey = Core.DeviceTable.ImageKeys[info.Kind];
				lanesList.Items.Add(item);
				if (info.Kind == 5 || info.Kind == 6)
				{
					for (childIndex = first; childIndex < last; ++childIndex)
					{
						pointer = Core.DeviceTable.GetChannelInfo((uint)childIndex);
						if (pointer == IntPtr.Zero)
						{
							Core.ErrorReporter.ReportLastError();
							break;
						}
						info = (Core.DeviceTable.ChannelInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(pointer, typeof(Core.DeviceTable.ChannelInfo));
						if (info.Parent == index)
						{
							item = new ListViewItem();
							item.Text = Core.CharsToString(info.Name);
							if (childIndex == selectIndex)
							{
								item.Selected = true;
							}
							else
							{
								item.Selected = false;
							}
							item.IndentCount = 1;
							item.ImageKey = Core.DeviceTable.ImageKeys[info.Kind];
							lanesList.Items.Add(item);
						}
					}
				}
			}
		}
		for (index = 0; index < selectedCount; ++index)
		{
			for (childIndex = 0; childIndex < lanesList.Items.Count; ++childIndex)
			{
				if (lanesList.Items[childIndex].Text == selectedNames[index])
				{
					lanesList.Items[childIndex].Selected = true;
					lanesList.Items[childIndex].ListView.Select();
					break;
				}
			}
		}
		lanesList.Refresh();
		if (MainForm.ChildForms.nodeForm != null && !MainForm.ChildForms.nodeForm.IsDisposed)
		{
			MainForm.ChildForms.nodeForm.RefreshChannels();
		}
	}
	private void HandleNodeKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Delete)
		{
			DeleteSelectedNodes(sender, null);
		}
		else if (e.KeyCode == Keys.Return)
		{
			SyncSelectedNode(sender, null);
		}
		else if (e.KeyCode == Keys.F5)
		{
			ReloadNodes(255U);
		}
		else if (DeveloperMode && e.KeyCode == Keys.F9)
		{
			MessageBox.Show(lanesList.Items.Count.ToString());
		}
	}
	private void HandleNodeLabelEdit(object sender, LabelEditEventArgs e)
	{
		string oldName = lanesList.Items[e.Item].Text;
		if (e.Label == null || e.Label.Length == 0 || oldName.Length == 0 || e.Label == oldName)
		{
			e.CancelEdit = true;
			return;
		}
		Core.BusyState.SaveUndoState();
		int result = Core.DeviceTable.Rename(Core.DeviceTable.FindChannel(oldName), e.Label);
		if (result != 0)
		{
			Core.ErrorReporter.ReportLastError();
			e.CancelEdit = true;
		}
		SetModified(true);
		if (MainForm.ChildForms.itemForm != null && !MainForm.ChildForms.itemForm.IsDisposed && MainForm.ChildForms.itemForm.Visible)
		{
			if (itemsList.SelectedItems.Count > 0)
			{
				MainForm.ChildForms.itemForm.SelectDevice(Core.BreakpointApi.IndexOf(itemsList.SelectedItems[0].Text));
			}
			else
			{
				MainForm.ChildForms.itemForm.SelectDevice(uint.MaxValue);
			}
			this.Select();
		}
		if (MainForm.ChildForms.nodeForm != null && !MainForm.ChildForms.nodeForm.IsDisposed && MainForm.ChildForms.nodeForm.Visible)
		{
			MainForm.ChildForms.nodeForm.RefreshChannels();
		}
	}
	private void BeginRenameNode(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591070), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		lanesList.SelectedItems[0].BeginEdit();
	}
	private void SyncSelectedNodeClick(object sender, EventArgs e)
	{
		SyncSelectedNode(sender, null);
	}

	private void ShowNodePropertiesClick(object sender, System.EventArgs e)
	{
		ShowNodeProperties(sender, null);
	}

	private void ShowDetailsPanelClick(object sender, System.EventArgs e)
	{
		ShowDetailsPanel(sender, null);
	}

	private void ShowNodeProperties(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591113), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		uint index = Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text);
		if (index == 255U)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}
		if (Core.DeviceTable.GetChannelKind(index) == 3U)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183590914), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		if (Core.DeviceTable.GetChannelKind(index) == 5U || Core.DeviceTable.GetChannelKind(index) == 6U)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183590982), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		if (MainForm.ChildForms.Properties == null || MainForm.ChildForms.Properties.IsDisposed)
		{
			MainForm.ChildForms.Properties = new PropertiesForm();
			this.AddOwnedForm(MainForm.ChildForms.Properties);
		}
		MainForm.ChildForms.Properties.LoadChannel(index);
		DialogResult result = MainForm.ChildForms.Properties.ShowDialog();
		if (result == DialogResult.OK)
		{
			SetModified(true);
		}
		RefreshView();
	}

	private void ShowDetailsPanel(object sender, System.EventArgs e)
	{
		if (Core.DeviceTable.GetChannelCount() < 1U)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591851), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		uint index;
		if (lanesList.SelectedItems.Count > 0)
		{
			index = Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text);
		}
		else
		{
			index = 255U;
		}
		Core.BusyState.SaveUndoState();
		if (MainForm.ChildForms.previewForm == null || MainForm.ChildForms.previewForm.IsDisposed)
		{
			MainForm.ChildForms.previewForm = new DetailsPanel(this);
			this.AddOwnedForm(MainForm.ChildForms.previewForm);
		}
		MainForm.ChildForms.previewForm.LoadChannel(index);
		MainForm.ChildForms.previewForm.Select();
		MainForm.ChildForms.previewForm.Left = (this.Left + this.Width) - MainForm.ChildForms.previewForm.Width;
		MainForm.ChildForms.previewForm.Top = (this.Top + this.Height) - MainForm.ChildForms.previewForm.Height;
		MainForm.ChildForms.previewForm.Show();
	}

	private void ResetSelectedNodes(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591910), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		uint result;
		foreach (ListViewItem item in lanesList.SelectedItems)
		{
			result = Core.DeviceTable.Reset(Core.DeviceTable.FindChannel(item.Text));
			if (result == 255U)
			{
				Core.ErrorReporter.ReportLastError();
				break;
			}
		}
		ReloadNodes(255U);
		SetModified(true);
		RefreshView();
	}

	private void DeleteSelectedNodesClick(object sender, EventArgs e)
	{
		DeleteSelectedNodes(sender, null);
	}

	private void AddLapObjectsClick(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591706), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		uint index = Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text);
		if (index == 255U)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}
		if (Core.DeviceTable.GetChannelKind(index) != 4U)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591781), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		if (AddLapObjects(1U, index) < 0)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}
		SetModified(true);
		ReloadEntryList(uint.MaxValue);
		RefreshView();
	}

	private void AddSplitTimerClick(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591555), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		uint index = Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text);
		if (index == 255U)
		{
			Core.ErrorReporter.ReportLastError();
			return;
		}
		if (Core.DeviceTable.GetChannelKind(index) != 4U)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591781), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		AddSplitTimer(index);
		SetModified(true);
		ReloadEntryList(uint.MaxValue);
		RefreshView();
	}

	private void HandleEntryDoubleClick(object sender, MouseEventArgs e)
	{
		ShowDetails(sender, null);
	}

	private void HandleEntryKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Delete)
		{
			DeleteSelected(sender, null);
		}
		else if (e.KeyCode == Keys.Return)
		{
			ShowDetails(sender, null);
		}
		else if (e.KeyCode == Keys.F5)
		{
			ReloadEntryList(uint.MaxValue);
		}
		else if (DeveloperMode && e.KeyCode == Keys.F9)
		{
			MessageBox.Show(itemsList.Items.Count.ToString());
		}
	}

	private void HandleEntryLabelEdit(object sender, LabelEditEventArgs e)
	{
		string oldName = itemsList.Items[e.Item].Text;
		if (e.Label == null || e.Label.Length == 0 || oldName.Length == 0 || e.Label == oldName)
		{
			e.CancelEdit = true;
			return;
		}
		Core.BusyState.SaveUndoState();
		int result = Core.BreakpointApi.SetEntryName(Core.BreakpointApi.IndexOf(oldName), e.Label);
		if (result != 0)
		{
			Core.ErrorReporter.ReportLastError();
			e.CancelEdit = true;
		}
		SetModified(true);
		UpdateControlStates();
	}

	private void UndoLastChange(object sender, EventArgs e)
	{
		this.Cursor = Cursors.WaitCursor;
		bool wasPlaying = false;
		if (Core.PlaybackEngine.PlayingCount() > 0U)
			wasPlaying = true;
		Core.PlaybackEngine.Stop();
		Core.BusyState.Revert();
		ReloadNodes(255U);
		ReloadEntryList(uint.MaxValue);
		SetModified(true);
		ApplyPlaybackState(false, wasPlaying);
		if (MainForm.ChildForms.itemForm != null && !MainForm.ChildForms.itemForm.IsDisposed && MainForm.ChildForms.itemForm.Visible)
		{
			if (itemsList.SelectedItems.Count > 0)
			{
				MainForm.ChildForms.itemForm.SelectDevice(Core.BreakpointApi.IndexOf(itemsList.SelectedItems[0].Text));
			}
			else
			{
				MainForm.ChildForms.itemForm.SelectDevice(uint.MaxValue);
			}
			this.Select();
		}
		if (MainForm.ChildForms.nodeForm != null && !MainForm.ChildForms.nodeForm.IsDisposed && MainForm.ChildForms.nodeForm.Visible)
		{
			MainForm.ChildForms.nodeForm.RefreshChannels();
		}
		this.Cursor = Cursors.Default;
	}
	private void ExportNodeData(object sender, EventArgs e)
	{
		ListViewItem item;
		string name = string.Empty;
		uint index = 255U;
		uint kind;
		int position = 0;
		for (; position < lanesList.SelectedItems.Count; ++position)
		{
			item = lanesList.SelectedItems[position];
			name = item.Text;
			index = Core.DeviceTable.FindChannel(item.Text);
			kind = Core.DeviceTable.GetChannelKind(index);
			if (kind == 1U || kind == 3U)
			{
				break;
			}
		}
		if (position >= lanesList.SelectedItems.Count)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591638), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		exportDialog.Title = ResourceStrings.LoadStringResource(1183591454);
		exportDialog.Filter = ResourceStrings.LoadStringResource(1183590808);
		exportDialog.FilterIndex = 0;
		exportDialog.DefaultExt = ResourceStrings.LoadStringResource(1183627607);
		exportDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
		exportDialog.FileName = name + ResourceStrings.LoadStringResource(1183627607);
		if (exportDialog.ShowDialog() == DialogResult.Cancel || exportDialog.FileName.Length == 0)
		{
			return;
		}
		AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), System.IO.Path.GetDirectoryName(exportDialog.FileName));
		int result = Core.DeviceTable.Export(index, CurrentTime, exportDialog.FileName);
		if (result != 0)
		{
			Core.ErrorReporter.ReportLastError();
		}
	}
	private void ExportEntryData(object sender, EventArgs e)
	{
		ListViewItem item;
		string name = string.Empty;
		uint index = uint.MaxValue;
		uint kind;
		int position = 0;
		for (; position < itemsList.SelectedItems.Count; ++position)
		{
			item = itemsList.SelectedItems[position];
			name = item.Text;
			index = Core.BreakpointApi.IndexOf(item.Text);
			kind = Core.BreakpointApi.GetKind(index);
			if (kind != 0U && kind != 1U && kind != 2U)
			{
				break;
			}
		}
		if (position >= itemsList.SelectedItems.Count)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183591473), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		exportDialog.Title = ResourceStrings.LoadStringResource(1183591454);
		exportDialog.Filter = ResourceStrings.LoadStringResource(1183590808);
		exportDialog.FilterIndex = 0;
		exportDialog.DefaultExt = ResourceStrings.LoadStringResource(1183627607);
		exportDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
		exportDialog.FileName = name + ResourceStrings.LoadStringResource(1183627607);
		if (exportDialog.ShowDialog() == DialogResult.Cancel || exportDialog.FileName.Length == 0)
		{
			return;
		}
		AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), System.IO.Path.GetDirectoryName(exportDialog.FileName));
		int result = Core.BreakpointApi.Export(index, CurrentTime, exportDialog.FileName);
		if (result != 0)
		{
			Core.ErrorReporter.ReportLastError();
		}
	}
	private void ExportEntryClick(object sender, EventArgs e)
	{
		ExportEntryData(sender, e);
	}
	private void ExportNodeDataRange(object sender, EventArgs e)
	{
		ListViewItem item;
		string name = string.Empty;
		uint index = 255U;
		uint kind;
		int position = 0;
		for (; position < lanesList.SelectedItems.Count; ++position)
		{
			item = lanesList.SelectedItems[position];
			name = item.Text;
			index = Core.DeviceTable.FindChannel(item.Text);
			kind = Core.DeviceTable.GetChannelKind(index);
			if (kind == 1U || kind == 2U)
			{
				break;
			}
		}
		if (position >= lanesList.SelectedItems.Count)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183592327), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		float duration;
		string input;
		bool cancelled = false;
		input = PromptInput(ResourceStrings.LoadStringResource(1183592385), ResourceStrings.LoadStringResource(1183592309) + name, ResourceStrings.LoadStringResource(1183592075), string.Empty, Dialogs.InputMode.Time, ref cancelled);
		if (cancelled)
			return;
		if (input.Trim().Length == 0)
		{
			duration = 356400f;
		}
		else
		{
			duration = Core.ValueFormatter.ParseTime(input);
			if (duration <= 0.1f)
			{
				MessageBox.Show(ResourceStrings.LoadStringResource(1183592093), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}
		exportDialog.Title = ResourceStrings.LoadStringResource(1183592151);
		exportDialog.Filter = ResourceStrings.LoadStringResource(1183592170);
		exportDialog.FilterIndex = 0;
		exportDialog.DefaultExt = ResourceStrings.LoadStringResource(1183591953);
		exportDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
		exportDialog.FileName = name + ResourceStrings.LoadStringResource(1183591953);
		if (exportDialog.ShowDialog() == DialogResult.Cancel || exportDialog.FileName.Length == 0)
		{
			return;
		}
		AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), System.IO.Path.GetDirectoryName(exportDialog.FileName));
		Cursor.Current = Cursors.WaitCursor;
		int result = Core.DeviceTable.Export(index, CurrentTime, duration, exportDialog.FileName);
		Cursor.Current = Cursors.Default;
		if (result != 0)
		{
			Core.ErrorReporter.ReportLastError();
		}
	}
	private void OnPositionScroll(object sender, EventArgs e)
	{
		if (suppressEvents > 0)
			return;
		isDragging = true;
		CurrentTime = (float)positionTrack.Value / (float)positionTrack.Maximum * projectLength;
		if (CurrentTime < 0f)
		{
			CurrentTime = 0f;
		}
		else if (CurrentTime > projectLength)
		{
			CurrentTime = projectLength;
		}
		if (SaveXsfSeparately)
		{
			RefreshPlayback(true);
		}
		else
		{
			RefreshPlayback(false);
		}
		isDragging = false;
	}
	private void OnMouseRefresh(object sender, MouseEventArgs e)
	{
		RefreshView();
	}
	private void OnKeyRefresh(object sender, KeyEventArgs e)
	{
		RefreshView();
	}
	private void ApplyPositionInput(object sender, EventArgs e)
	{
		bool cancelled = false;
		string input = PromptInput(ResourceStrings.LoadStringResource(1183591972), ResourceStrings.LoadStringResource(1183592007), string.Empty, positionLabel.Text, Dialogs.InputMode.Time, ref cancelled);
		if (cancelled)
			return;
		playbackTimer.Enabled = false;
		CurrentTime = Core.ValueFormatter.ParseTime(input);
		if (CurrentTime < 0f)
		{
			CurrentTime = 0f;
		}
		else if (CurrentTime > projectLength)
		{
			CurrentTime = projectLength;
		}
		RefreshView();
		playbackTimer.Enabled = true;
	}
	public void ApplyLengthInput(object sender, EventArgs e)
	{
		bool cancelled = false;
		string input = PromptInput(ResourceStrings.LoadStringResource(1183592010), ResourceStrings.LoadStringResource(1183588768), string.Empty, infoLabel.Text, Dialogs.InputMode.Time, ref cancelled);
		if (cancelled)
			return;
		playbackTimer.Enabled = false;
		projectLength = Core.ValueFormatter.ParseTime(input);
		Core.BusyState.SetLength(projectLength);
		RefreshView();
		playbackTimer.Enabled = true;
	}
	public void NudgePosition(float delta)
	{
		playbackTimer.Enabled = false;
		CurrentTime += delta;
		if (CurrentTime < 0f)
		{
			CurrentTime = 0f;
		}
		else if (CurrentTime > projectLength)
		{
			CurrentTime = projectLength;
		}
		RefreshView();
		playbackTimer.Enabled = true;
	}
	public void RefreshView()
	{
		RefreshPlayback(false);
	}
	public void RefreshPlayback(bool fullQuality)
	{
		bool playing = false;
		if (Core.PlaybackEngine.PlayingCount() > 0U)
			playing = true;
		ApplyPlaybackState(fullQuality, playing);
	}
	public void ApplyPlaybackState(bool fullQuality, bool playing)
	{
		uint quality = PreviewQuality;
		if (fullQuality)
			quality = 5U;
		projectLength = Core.BusyState.GetTiming(0U);
		infoLabel.Text = Core.ValueFormatter.FormatTime(projectLength);
		if (Core.Mode != Core.DefaultMode && CurrentTime > 239.5f)
			CurrentTime = 239.5f;
		if (Core.BusyState.GetTiming(1U) > 0.01f)
		{
			infoLabel.ForeColor = System.Drawing.Color.Blue;
		}
		else
		{
			infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		}
		positionLabel.Text = Core.ValueFormatter.FormatTime(CurrentTime);
		SyncPositionTrackBar();
		Core.PlaybackEngine.Stop();
		if (playing)
			Core.PlaybackEngine.Render(CurrentTime, FrameRate, quality);
		else
			Core.PlaybackEngine.Render(CurrentTime, 0f, quality);
		UpdateControlStates();
	}
	private void RedrawFrame()
	{
		Core.PlaybackEngine.Render();
	}
	private void SyncPositionTrackBar()
	{
		if (!isDragging)
		{
			suppressEvents++;
			int value;
			if (projectLength > 0f)
			{
				value = (int)((CurrentTime / projectLength) * positionTrack.Maximum);
			}
			else
			{
				value = 0;
			}
			if (value < positionTrack.Minimum)
			{
				value = positionTrack.Minimum;
			}
			else if (value > positionTrack.Maximum)
			{
				value = positionTrack.Maximum;
			}
			positionTrack.Value = value;
			suppressEvents--;
		}
	}
	private void OnCanvasPaint(object sender, PaintEventArgs e)
	{
		RedrawFrame();
	}
	private void OnFormActivated(object sender, EventArgs e)
	{
		RedrawFrame();
	}
	public void ReloadEntryList(uint selectIndex)
	{
		suppressEvents++;
		IntPtr pointer;
		Core.BreakpointApi.DeviceInfo info;
		int index, childIndex, lowest, count, highest, added;
		bool selected;
		int selectedCount = itemsList.SelectedItems.Count;
		string[] selectedNames = new string[selectedCount];
		index = 0;
		foreach (ListViewItem item in itemsList.SelectedItems)
		{
			selectedNames[index++] = item.Text;
		}
		if (selectIndex != uint.MaxValue)
			selectedCount = 0;
		itemsList.Items.Clear();
		lowest = 0;
		count = (int)Core.BreakpointApi.Count();
		if (count <= 0)
		{
			suppressEvents--;
			return;
		}
		highest = count - 1;
		for (index = highest, added = 0; index >= lowest; --index)
		{
			pointer = Core.BreakpointApi.GetDeviceInfo((uint)index);
			if (pointer == IntPtr.Zero)
				continue;
			info = (Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(pointer, typeof(Core.BreakpointApi.DeviceInfo));
			if (info.Parent != uint.MaxValue)
			{
				if (info.Parent < Core.BreakpointApi.Count())
				{
					continue;
				}
				if ((DeveloperMode))
				{
					System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183588793) + (index) + ResourceStrings.LoadStringResource(1183636653) + info.Parent);
				}
			}
			if (index == selectIndex)
			{
				selected = true;
			}
			else
			{
				selected = false;
			}
			AddEntryItem(info, selected);
			++added;
			for (childIndex = highest; childIndex >= lowest; --childIndex)
			{
				pointer = Core.BreakpointApi.GetDeviceInfo((uint)childIndex);
				if (pointer == IntPtr.Zero)
					continue;
				info = (Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(pointer, typeof(Core.BreakpointApi.DeviceInfo));
				if (info.Parent == index)
				{
					if (childIndex == selectIndex)
					{
						selected = true;
					}
					else
					{
						selected = false;
					}
					AddEntryItem(info, selected);
					++added;
				}
			}
		}
		if ((DeveloperMode) && itemsList.Items.Count < added)
		{
			System.Windows.Forms.MessageBox.Show(ResourceStrings.LoadStringResource(1183588832) + (itemsList.Items.Count) + ResourceStrings.LoadStringResource(1183588621) + (added) + ResourceStrings.LoadStringResource(1183588646) + (Core.BreakpointApi.Count()) + ResourceStrings.LoadStringResource(1183614339));
		}
		for (index = 0; index < selectedCount; ++index)
		{
			for (childIndex = 0; childIndex < itemsList.Items.Count; ++childIndex)
			{
				if (itemsList.Items[childIndex].Text == selectedNames[index])
				{
					itemsList.Items[childIndex].Selected = true;
					itemsList.Items[childIndex].ListView.Select();
					break;
				}
			}
		}
		itemsList.Refresh();
		suppressEvents--;
	}
	private void AddEntryItem(Core.BreakpointApi.DeviceInfo info, bool selected)
	{
		ListViewItem item = new ListViewItem();
		item.Text = Core.CharsToString(info.Name);
		item.Selected = selected;
		switch (info.Kind)
		{
			case Core.BreakpointApi.EntryKind.Video:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619458);
				break;
			case Core.BreakpointApi.EntryKind.Image:
				item.ImageKey = ResourceStrings.LoadStringResource(1183629835);
				break;
			case Core.BreakpointApi.EntryKind.Text:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619248);
				break;
			case Core.BreakpointApi.EntryKind.Rectangle:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619533);
				break;
			case Core.BreakpointApi.EntryKind.Ellipse:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619537);
				break;
			case Core.BreakpointApi.EntryKind.Line:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619557);
				break;
			case Core.BreakpointApi.EntryKind.Picture:
				item.ImageKey = ResourceStrings.LoadStringResource(1183629835);
				break;
			case Core.BreakpointApi.EntryKind.Gauge:
				item.ImageKey = ResourceStrings.LoadStringResource(1183619560);
				break;
			case Core.BreakpointApi.EntryKind.Meter:
				item.ImageKey = ResourceStrings.LoadStringResource(1183630066);
				break;
			case Core.BreakpointApi.EntryKind.Graph:
				item.ImageKey = ResourceStrings.LoadStringResource(1183630072);
				break;
			case Core.BreakpointApi.EntryKind.Sound:
				item.ImageKey = ResourceStrings.LoadStringResource(1183629992);
				break;
			case Core.BreakpointApi.EntryKind.Counter:
				item.ImageKey = ResourceStrings.LoadStringResource(1183630011);
				break;
			case Core.BreakpointApi.EntryKind.Timer:
				item.ImageKey = ResourceStrings.LoadStringResource(1183630028);
				break;
			case Core.BreakpointApi.EntryKind.Lap:
				item.ImageKey = ResourceStrings.LoadStringResource(1183581354);
				break;
			case Core.BreakpointApi.EntryKind.Split:
				item.ImageKey = ResourceStrings.LoadStringResource(1183581354);
				break;
			case Core.BreakpointApi.EntryKind.TrackMap:
				item.ImageKey = ResourceStrings.LoadStringResource(1183581360);
				break;
			case Core.BreakpointApi.EntryKind.Indicator:
			case Core.BreakpointApi.EntryKind.Bar:
			case Core.BreakpointApi.EntryKind.Effect:
			case Core.BreakpointApi.EntryKind.Transition:
			case Core.BreakpointApi.EntryKind.Filter:
			default:
				item.ImageKey = string.Empty;
				break;
		}
		item.ForeColor = System.Drawing.SystemColors.ControlText;
		if (info.Parent != uint.MaxValue)
		{
			item.IndentCount = 1;
		}
		else
		{
			item.IndentCount = 0;
		}
		itemsList.Items.Add(item);
	}
	private void AddEntryClick(object sender, EventArgs e)
	{
		Core.BusyState.SaveUndoState();
		if (MainForm.ChildForms.Command == null || MainForm.ChildForms.Command.IsDisposed)
		{
			MainForm.ChildForms.Command = new CommandForm(this);
			this.AddOwnedForm(MainForm.ChildForms.Command);
		}
		MainForm.ChildForms.Command.PopulateEntries(255);
		MainForm.ChildForms.Command.ShowDialog();
		ReloadEntryList(MainForm.ChildForms.Command.ResultCode);
		SetModified(true);
		RefreshView();
		itemsList.SelectedItems.Clear();
		for (int index = 0; index < itemsList.Items.Count; ++index)
		{
			if (Core.BreakpointApi.IndexOf(itemsList.Items[index].Text) == MainForm.ChildForms.Command.ResultCode)
			{
				itemsList.Items[index].Selected = true;
				itemsList.Items[index].ListView.Select();
				break;
			}
		}
		if (itemsList.SelectedItems.Count > 0)
		{
			ShowDetails(null, null);
		}
	}
	private void AddNodeEntryClick(object sender, EventArgs e)
	{
		if (lanesList.SelectedItems.Count < 1)
		{
			MessageBox.Show(ResourceStrings.LoadStringResource(1183588655), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		Core.BusyState.SaveUndoState();
		if (MainForm.ChildForms.Command == null || MainForm.ChildForms.Command.IsDisposed)
		{
			MainForm.ChildForms.Command = new CommandForm(this);
			this.AddOwnedForm(MainForm.ChildForms.Command);
		}
		MainForm.ChildForms.Command.PopulateEntries((byte)Core.DeviceTable.FindChannel(lanesList.SelectedItems[0].Text));
		MainForm.ChildForms.Command.ShowDialog();
		ReloadEntryList(MainForm.ChildForms.Command.ResultCode);
		SetModified(true);
		RefreshView();
		itemsList.SelectedItems.Clear();
		for (int index = 0; index < itemsList.Items.Count; ++index)
		{
			if (Core.BreakpointApi.IndexOf(itemsList.Items[index].Text) == MainForm.ChildForms.Command.ResultCode)
			{
				itemsList.Items[index].Selected = true;
				itemsList.Items[index].ListView.Select();
				break;
			}
		}
		if (itemsList.SelectedItems.Count > 0)
		{
			ShowDetails(null, null);
		}
	}
}
