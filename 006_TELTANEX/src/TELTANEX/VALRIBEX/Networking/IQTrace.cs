/*
 * Shows network traffic in a window. AddMessageItem and AddString may be called from any thread;
 * Add moves each line to the UI thread and stores it as a ListItem, which keeps the shown text
 * with its source item so that selecting a line can show that item's payload and frame text below.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// Network trace window: one line per frame sent or received (and per trace string); the selected
	/// line's header, payload and bytes show below. Items may be added from any thread.
	/// </summary>
	public class IQTrace : Form
	{
		public enum IQDirection { SEND, RECEIVE }

		public class IQTraceMessageItem
		{
			public IQDirection  _Dir;
			public string       _sMessageName;
			public uint         _nLength;
			public IQNetAddress _From;
			public IQNetAddress _To;
			public IQNetHeader  _frameHeader;
			public string       _sMessageData;
			public string       _sFrameData;

			public override string ToString()
			{
				// DateTime.Now is read when ToString runs, which AddMessageItem does at once on
				// the caller's thread; ListItem keeps the string, so redraws never change the
				// stamp.
				return String.Format("{0:HH:mm:ss.fff} {1,-7} {2,-32} {3} -> {4} ({5} bytes)",
					DateTime.Now, _Dir, _sMessageName, _From, _To, _nLength);
			}
		}

		private ListBox _List = new ListBox();
		private TextBox _Detail = new TextBox();

		public IQTrace()
		{
			Text = "Network Trace";
			Size = new Size(760, 520);
			_List.Dock = DockStyle.Fill;
			_List.IntegralHeight = false;
			_List.Font = new Font(FontFamily.GenericMonospace, 8.25f);
			_List.SelectedIndexChanged += new EventHandler(List_SelectedIndexChanged);
			_Detail.Dock = DockStyle.Bottom;
			_Detail.Height = 160;
			_Detail.Multiline = true;
			_Detail.ReadOnly = true;
			_Detail.ScrollBars = ScrollBars.Both;
			_Detail.Font = _List.Font;
			Controls.Add(_List);
			Controls.Add(_Detail);
		}

		public void AddMessageItem(IQTraceMessageItem item)
		{
			Add(item.ToString(), item);
		}

		public void AddString(string s)
		{
			Add(s, s);
		}

		private void Add(string line, object item)
		{
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				// BeginInvoke queues the call without blocking the caller; Add then runs again on
				// the UI thread and adds the line.
				BeginInvoke(new Action<string, object>(Add), line, item);
				return;
			}
			_List.Items.Add(new ListItem(line, item));
			_List.TopIndex = _List.Items.Count - 1;
		}

		private void List_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListItem li = _List.SelectedItem as ListItem;
			IQTraceMessageItem mi = li == null ? null : li.Item as IQTraceMessageItem;
			// A message item shows its payload and frame text, a trace string shows itself, and no
			// selection clears the box.
			_Detail.Text = mi == null ? (li == null ? "" : li.Line) : mi._sMessageData + "\r\n" + mi._sFrameData;
		}

		private class ListItem
		{
			public string Line;
			public object Item;

			public ListItem(string line, object item) { Line = line; Item = item; }

			public override string ToString() { return Line; }
		}
	}
}
