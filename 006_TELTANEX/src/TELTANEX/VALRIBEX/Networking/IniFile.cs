using System.Collections;
using System.IO;

namespace TELTANEX.VALRIBEX.Networking
{
	/// <summary>
	/// A Windows-style ini file ([section] lines, key=value lines below them).
	/// </summary>
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			path = INIPath;
		}

		/// <summary>
		/// Sets key in section to Value, adding the key, the section or the file when missing.
		/// </summary>
		public void IniWriteValue(string Section, string Key, string Value)
		{
			ArrayList lines = new ArrayList();
			if (File.Exists(path))
				lines.AddRange(File.ReadAllLines(path));

			int insertAt = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string l = ((string)lines[i]).Trim();
				if (l.StartsWith("["))
				{
					if (insertAt != -1)
						break;
					if (string.Compare(l, "[" + Section + "]", true) == 0)
						insertAt = i + 1;
				}
				else if (insertAt != -1 && l.Length > 0)
				{
					int eq = l.IndexOf('=');
					if (eq > 0 && string.Compare(l.Substring(0, eq).Trim(), Key, true) == 0)
					{
						lines[i] = Key + "=" + Value;
						File.WriteAllLines(path, (string[])lines.ToArray(typeof(string)));
						return;
					}
					insertAt = i + 1;
				}
			}
			if (insertAt == -1)
			{
				lines.Add("[" + Section + "]");
				insertAt = lines.Count;
			}
			lines.Insert(insertAt, Key + "=" + Value);
			File.WriteAllLines(path, (string[])lines.ToArray(typeof(string)));
		}
	}
}
