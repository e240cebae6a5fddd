using System;
using System.Windows.Forms;

namespace VALVAVEL.telvero.Networking
{
	/// <summary>
	/// The network trace window: one line for each message sent or received while
	/// telveroMessaging.NetworkTrace is on. Items may be added from any thread.
	/// </summary>
	internal class Trace : Form
	{
		public enum Direction { SEND, RECEIVE }

		public class TraceMessageItem
		{
			public string _sMessageName;
			public string _sMessageData;
			public Direction _Dir;
			public byte _nTo;
			public byte _nFrom;
			public int _nLength;
			public bool _bGuaranteed;
			public bool _bDispatched;
		}

		private ListView _List = new ListView();

		public Trace()
		{
			Text = "telvero Network Trace";
			Width = 900;
			Height = 400;
			_List.Dock = DockStyle.Fill;
			_List.View = View.Details;
			_List.FullRowSelect = true;
			foreach (string s in new string[] { "Time", "Direction", "Message", "From", "To", "Length", "Guaranteed", "Dispatched", "Data" })
			{
				_List.Columns.Add(s, s == "Data" || s == "Message" ? 300 : 80);
			}
			Controls.Add(_List);
		}

		public void AddMessageItem(TraceMessageItem ti)
		{
			// the user may have closed the window while tracing is still on
			if (IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new Action<TraceMessageItem>(AddMessageItem), ti);
				return;
			}
			_List.Items.Add(new ListViewItem(new string[] { DateTime.Now.ToString("HH:mm:ss.fff"), ti._Dir.ToString(), ti._sMessageName,
				ti._nFrom.ToString(), ti._nTo.ToString(), ti._nLength.ToString(), ti._bGuaranteed.ToString(), ti._bDispatched.ToString(),
				ti._sMessageData.Replace("\r\n", "  ") }));
		}
	}
}
