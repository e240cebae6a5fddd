/*
 * Stand-in for the operating system's list of attached USB devices (Windows SetupAPI), which this
 * machine does not have. The list is a text file named by the environment variable
 * TELTANEX_USB_DEVICES, one device a line: "<vid> <pid> <hid|cdc> <path>", vid and pid as four hex
 * digits, e.g. "12f0 0400 hid /dev/pts/7". Blank lines and lines starting with '#' are skipped.
 * No variable or no file means no devices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class UsbDeviceList
{
	public class Device
	{
		public uint VendorId;
		public uint ProductId;
		public string Kind;
		public string Path;
	}

	public static List<Device> Devices(string kind)
	{
		List<Device> list = new List<Device>();
		string file = Environment.GetEnvironmentVariable("TELTANEX_USB_DEVICES");
		if (string.IsNullOrEmpty(file) || !File.Exists(file))
			return list;
		foreach (string line in File.ReadAllLines(file))
		{
			string l = line.Trim();
			if (l.Length == 0 || l.StartsWith("#"))
				continue;
			string[] f = l.Split(new char[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (f.Length < 4 || f[2] != kind)
				continue;
			Device d = new Device();
			d.VendorId = uint.Parse(f[0], NumberStyles.HexNumber);
			d.ProductId = uint.Parse(f[1], NumberStyles.HexNumber);
			d.Kind = f[2];
			d.Path = f[3].Trim();
			list.Add(d);
		}
		return list;
	}

	public static string Find(string kind, uint vendorId, uint productId)
	{
		foreach (Device d in Devices(kind))
			if (d.VendorId == vendorId && d.ProductId == productId)
				return d.Path;
		return null;
	}
}
