/*
 * Stand-in for ADOX.CatalogClass (COM "Microsoft ADO Ext. for DDL"), which TeltaNexLog.SetupDB uses
 * to create its Access event-log database. Creating a catalog needs the OLE DB provider named in
 * the connection string; no OLE DB provider exists under Mono, so Create fails the way ADOX fails
 * on a machine where the provider is not registered, and creates nothing.
 */
using System.Runtime.InteropServices;

namespace ADOX
{
	public class CatalogClass
	{
		private const int adErrProviderNotFound = unchecked((int)0x800A0E7A);

		public object Create(string ConnectString)
		{
			string provider = "";
			foreach (string part in ConnectString.Split(';'))
			{
				string[] kv = part.Split(new char[] { '=' }, 2);
				if (kv.Length == 2 && kv[0].Trim().ToLowerInvariant() == "provider")
					provider = kv[1].Trim().Trim('\'');
			}
			throw new COMException("Provider cannot be found. It may not be properly installed. (" + provider + ")", adErrProviderNotFound);
		}
	}
}
