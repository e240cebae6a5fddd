using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;
using F004 = NORVIDOR_4312SP_2.__Firmware_Flasher;
using F005 = OBBERA.__Firmware_Flasher;

/// <summary>
/// Both flashers' forms, clicked through as a user does, against the speaker stand-in (Speaker.exe)
/// listed in a device list of their own; the flash files are tests/data (NORVIDOR4300.ini naming
/// a.hex and b.hex, its first line ending in a space, image.txt the speaker's image of them).
/// </summary>
public class FlasherTests : IDisposable
{
	private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
	private static readonly string Data = Path.Combine(Path.GetDirectoryName(Source()), "data");
	private readonly string _List = Path.GetTempFileName(), _Cwd = Environment.CurrentDirectory;
	private readonly List<Process> _Speakers = new List<Process>();
	private readonly List<string> _Shown = new List<string>(), _Boxes = new List<string>();
	private readonly System.Windows.Forms.Timer _BoxCloser = new System.Windows.Forms.Timer();
	private Form _Form;

	public FlasherTests()
	{
		Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", _List);
		// a message box is modal: note its text and close it, as the user would
		_BoxCloser.Interval = 100;
		_BoxCloser.Tick += delegate
		{
			foreach (Form b in new System.Collections.ArrayList(Application.OpenForms))
				if (b.GetType().Name == "MessageBoxForm")
				{
					_Boxes.Add((string)b.GetType().GetField("msgbox_text", Private).GetValue(b));
					b.Close();
				}
		};
		_BoxCloser.Start();
	}

	public void Dispose()
	{
		_BoxCloser.Dispose();
		if (_Form != null)
		{
			_Form.GetType().GetMethod("Disconnect", Private).Invoke(_Form, null);
			_Form.Dispose();
		}
		foreach (Process p in _Speakers)
		{
			p.StandardInput.Close();
			if (!p.WaitForExit(5000))
				p.Kill();
		}
		Environment.CurrentDirectory = _Cwd;
		Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", null);
		File.Delete(_List);
	}

	private static string Source([CallerFilePath] string path = null)
	{
		return path;
	}

	private T Get<T>(string field)
	{
		return (T)_Form.GetType().GetField(field, Private).GetValue(_Form);
	}

	private Button Button { get { return Get<Button>("btnUpdate"); } }
	private string Status { get { return Get<Label>("Status").Text; } }

	/// <summary>Shows the flasher and notes every status text it shows.</summary>
	private void Open(Form f)
	{
		_Form = f;
		f.Show();
		Application.DoEvents();
		Get<Label>("Status").TextChanged += delegate { _Shown.Add(Status); };
	}

	/// <summary>Whether this process has the file open.</summary>
	private static bool Holds(string path)
	{
		foreach (string fd in Directory.GetFiles("/proc/self/fd"))
		{
			StringBuilder target = new StringBuilder(256);
			if (readlink(fd, target, (IntPtr)256).ToInt64() == path.Length && target.ToString(0, path.Length) == path)
				return true;
		}
		return false;
	}

	[DllImport("libc")] private static extern IntPtr readlink(string path, StringBuilder buf, IntPtr size);

	/// <summary>Starts the speaker stand-in and returns its device path.</summary>
	private string Speaker(string args)
	{
		Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Speaker.exe") + "\" -i " + args)
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
		_Speakers.Add(p);
		string ready = p.StandardOutput.ReadLine();
		Assert.StartsWith("speaker ready", ready);
		return ready.Substring(ready.LastIndexOf(' ') + 1);
	}

	private void Click(string text)
	{
		Assert.Equal(text, Button.Text);
		Assert.True(Button.Enabled);
		Button.PerformClick();
		Application.DoEvents();
	}

	[Theory]
	[InlineData(typeof(F004.Flasher), "NORVIDOR4300 Flash Updater Version 2.2.1.0: Step 1", "NORVIDOR4312SP (12\") subwoofer")]
	[InlineData(typeof(F005.Flasher), "NORVIDOR4300 Flash Updater Version 2.5.0.0: Step 1", "NORVIDOR4328P (8\") loudspeaker")]
	public void FlasherStartsAtStep1(Type flasher, string status, string model)
	{
		Open((Form)Activator.CreateInstance(flasher));
		Assert.Equal(status, Status);
		Assert.Contains(model, Get<Label>("Flasher_Label").Text);
		Assert.EndsWith("5. Click OK to continue.", Get<Label>("Flasher_Label").Text);
		Assert.Equal("OK", Button.Text);
		Assert.True(Button.Enabled && Button.Visible);
		Assert.False(Get<ProgressBar>("Progress").Visible);
	}

	/// <summary>
	/// 004's OK: no device gives Device not found and Retry; a speaker that never identifies gives
	/// not responding and OK again; the speaker in flash mode enables Update. Update without an ini
	/// file says Flash file not found and leaves only Close, which lets the device go.
	/// </summary>
	[Fact]
	public void Ok004FindsTheSpeaker()
	{
		Open(new F004.Flasher());
		Click("OK");
		Assert.Contains("NORVIDOR4300 Device not found.  Check your USB connections.", _Shown);
		Speaker("-n");
		Click("Retry");
		Assert.Contains("The Device is not responding.  Check connections.", _Shown);
		Assert.EndsWith("Step 1", Status);
		_Speakers[0].StandardInput.Close();
		Assert.True(_Speakers[0].WaitForExit(5000));

		string device = Speaker("");
		Click("OK");
		Assert.Equal("NORVIDOR 4300 Device found 'Update' to start flash.", Status);
		Environment.CurrentDirectory = Path.GetTempPath();
		Click("Update");
		Assert.Equal(new[] { "Flash file not found.  Please consult users manual." }, _Boxes);
		Assert.False(Button.Enabled);
		Assert.True(Holds(device));
		Get<Button>("btnClose").PerformClick();
		Assert.False(Holds(device));
		Assert.True(_Form.IsDisposed);
		_Form = null;
	}

	/// <summary>
	/// 004's Update flashes the ini file's hex files (a.hex at 0, b.hex at 0x10000) with progress, the
	/// block count agreeing, and shows Completed; the speaker holds their bytes.
	/// </summary>
	[Fact]
	public void Update004FlashesTheHexFiles()
	{
		string image = Path.GetTempFileName();
		Speaker("-o " + image);
		Open(new F004.Flasher());
		Environment.CurrentDirectory = Data;
		Click("OK");
		Click("Update");
		Assert.Equal(new[] { "Erasing Digital Board Memory.", "Updating Firmware.", "NORVIDOR4300 Flash Updater: Completed" }, _Shown.GetRange(_Shown.Count - 3, 3));
		Assert.Equal(File.ReadAllText(Path.Combine(Data, "image.txt")), File.ReadAllText(image));
		Assert.False(Button.Visible);
		Assert.Equal(79, Get<ProgressBar>("Progress").Value);
		Assert.Empty(_Boxes);
		File.Delete(image);
	}

	/// <summary>
	/// 005 over USB CDC 1210/0400: Device not found and Retry without the speaker; with it, OK and
	/// Update flash the hex files and lead to Step 2 (its OK: TSeriesAppTests).
	/// </summary>
	[Fact]
	public void Flash005EndsInStep2()
	{
		string image = Path.GetTempFileName();
		Open(new F005.Flasher());
		Environment.CurrentDirectory = Data;
		Click("OK");
		Assert.Contains("NORVIDOR4300 Device not found.  Check your USB connections.", _Shown);
		Speaker("-k cdc -v 1210 -p 0400 -o " + image);
		Click("Retry");
		Click("Update");
		Assert.Equal("NORVIDOR4300 Flash Updater: Step 2", Status);
		Assert.Contains("Updating Firmware.", _Shown);
		Assert.Equal(File.ReadAllText(Path.Combine(Data, "image.txt")), File.ReadAllText(image));
		Assert.Equal("OK", Button.Text);
		Assert.Empty(_Boxes);
		File.Delete(image);
	}

	/// <summary>
	/// Both copies of Programmer load Intel-hex and S-record files and refuse a bad checksum; an
	/// extended linear address record moves the data after it (d.hex: 0x1FFF8), an S8 record ends
	/// an S2 file (e.s28), and the search for the next defined address wraps round from a block's last page.
	/// </summary>
	[Theory]
	[InlineData(typeof(F004.Programmer))]
	[InlineData(typeof(F005.Programmer))]
	public void ProgrammerLoadsHexAndSRecords(Type programmer)
	{
		object p = Activator.CreateInstance(programmer);
		Func<string, object[], object> call = (name, args) => programmer.GetMethod(name, Array.ConvertAll(args, a => a.GetType())).Invoke(p, args);
		Assert.True((bool)call("Load_Hex_Record", new object[] { Path.Combine(Data, "b.hex"), 0x10000 }));
		Assert.True((bool)call("Load_S_Record", new object[] { Path.Combine(Data, "c.s19") }));
		Assert.Equal(26, call("NumberDefined", new object[0]));
		Assert.Equal((byte)0xC0, call("Value", new object[] { 0x10010 }));
		Assert.Equal((byte)0xD3, call("Value", new object[] { 0x10023 }));
		Assert.Equal((byte)6, call("Value", new object[] { 0x1005 }));
		Assert.False((bool)call("IsDefined", new object[] { 0x1006 }));
		Assert.False((bool)call("Load_Hex_Record", new object[] { Path.Combine(Data, "bad.hex"), 0 }));
		Assert.False((bool)call("Load_S_Record", new object[] { Path.Combine(Data, "bad.s19") }));
		Assert.True((bool)call("Load_Hex_Record", new object[] { Path.Combine(Data, "d.hex"), 0 }));
		Assert.Equal((byte)0x18, call("Value", new object[] { 0x1FFFF }));
		Assert.True((bool)call("Load_S_Record", new object[] { Path.Combine(Data, "e.s28") }));
		Assert.True((int)call("NextDefined", new object[] { 0x1FFFF }) < 0x1FFFF);
	}
}
