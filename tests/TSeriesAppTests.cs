/*
 * Drives the flasher form through its second step after a flash, using reflection. First, an empty
 * device list in a temporary file makes the speaker check fail and offer Retry. Then a speaker
 * process started under mono lets the retry finish with Completed. The environment variable, the
 * form and the child process are all undone in the finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OBBERA.__Firmware_Flasher;
using Xunit;

public class TSeriesAppTests
{
	private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Polls done every 10 ms while running the WinForms message loop, so work posted to the form
	/// can finish. Returns false once ms milliseconds pass without done turning true.
	/// </summary>
	private static bool Pump(Func<bool> done, int ms)
	{
		for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(10))
		{
			if (DateTime.Now > end)
				return false;
			Application.DoEvents();
		}
		return true;
	}

	/// <summary>
	/// 005's Step 2 OK after a flash: with no speaker on USB the error text and Retry; Retry with the
	/// speaker stand-in in IQ network mode finds it through TSeriesApp and shows Completed.
	/// </summary>
	[Fact]
	public void Step2OkChecksTheSpeaker()
	{
		// GetTempFileName creates an empty file, so the device list names no USB device and the
		// first click cannot reach a speaker.
		string list = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", list);
		Flasher f = new Flasher();
		Process speaker = null;
		try
		{
			f.Show();
			// as WriteData ends a completed flash
			typeof(Flasher).GetField("flash_completed", Private).SetValue(f, true);
			typeof(Flasher).GetMethod("UpdateSpeakerType", Private).Invoke(f, null);
			Button ok = (Button)typeof(Flasher).GetField("btnUpdate", Private).GetValue(f);
			Label status = (Label)typeof(Flasher).GetField("Status", Private).GetValue(f);
			Assert.EndsWith("Step 2", status.Text);

			ok.PerformClick();
			Assert.True(Pump(() => ok.Text == "Retry", 5000), ok.Text);
			Assert.Equal("There Was An Error - Please Review Steps", status.Text);

			speaker = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Speaker.exe") + "\" -m iq -i")
				{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
			// Waiting for the ready line keeps the second click from racing the speaker's
			// start-up.
			Assert.StartsWith("speaker ready", speaker.StandardOutput.ReadLine());
			ok.PerformClick();
			Assert.True(Pump(() => status.Text.EndsWith("Completed"), 20000), status.Text);
			Assert.False(ok.Visible);
		}
		finally
		{
			if (speaker != null)
			{
				speaker.StandardInput.Close();
				speaker.WaitForExit(5000);
			}
			f.Dispose();
			Environment.SetEnvironmentVariable("TELTANEX_USB_DEVICES", null);
			File.Delete(list);
		}
	}
}
