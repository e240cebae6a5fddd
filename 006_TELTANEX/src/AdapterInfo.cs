/*
 * Parses and formats six-byte hardware addresses and fills a static list of the machine's network
 * adapters from the Windows IP helper library. GetAdapters calls GetAdaptersInfo twice, first with
 * no buffer to learn the size it needs, then with a buffer of that size, and walks the linked
 * records into Adapters.
 */
using System;
using System.Runtime.InteropServices;
 
public class MacAddress
{
	public static byte[] ParseMacAddress( string mac, char separator )
    {
		string[] m = mac.Split( separator );
 
		if ( m.Length != 6 )
			throw new ArgumentException( "..." );
 
		byte[] macB = new byte[m.Length];
		for ( int i = 0; i < m.Length; i++ )
			macB[i] = Convert.ToByte( m[i], 16 );
 
		return macB;
    }
 
 
	public static string FormatMacAddress( byte[] mac, char separator )
    {
		if ( mac.Length != 6 )
			throw new ArgumentException( "..." );
 
		// Capacity 3 * 6 - 1 = 17: two hex digits per byte plus five separators.
		System.Text.StringBuilder sb = new System.Text.StringBuilder( ( 3 * mac.Length ) - 1 );
		for ( int i = 0; i < mac.Length; i++ )
		{
			sb.Append( mac[i].ToString( "X2" ) );
			if ( i != mac.Length-1 )
				sb.Append( separator );
		}
		return sb.ToString();
    }

	public static string ToString( byte[] mac )
	{
		return FormatMacAddress( mac, '-' );
	}

	/// <summary>
	/// Compares only the first six bytes; a shorter array throws IndexOutOfRangeException.
	/// </summary>
	public static bool Equals( byte[] mac1, byte[] mac2 )
	{
		for ( int i = 0; i < 6; ++i )
		{
			if ( mac1[i] != mac2[i] )
			return false;
		}
		return true;
	}
}

public class AdapterInfo
{
	[DllImport( "iphlpapi" )]
	public static extern int GetAdaptersInfo( IntPtr p, ref Int32 cb );

	[DllImport( "kernel32" )]
	public static extern IntPtr LocalAlloc( int flags, int cb );

	[DllImport( "kernel32" )]
	public static extern IntPtr LocalFree( IntPtr p );

	public static System.Collections.ArrayList Adapters;

	public static void GetAdapters()
	{
		Adapters = new System.Collections.ArrayList();

		int cb = 0;
		int rc = GetAdaptersInfo( IntPtr.Zero, ref cb );

		// 0x40 asks LocalAlloc for zero-filled memory.
		IntPtr p = LocalAlloc( 0x00000040, cb );
		rc = GetAdaptersInfo( p, ref cb );

		// Zero means success; on any other result Adapters stays empty.
		if ( rc == 0 )
		{
			IP_ADAPTER_INFO info = new IP_ADAPTER_INFO( p, 0 );
			while ( info != null )
			{
				Adapters.Add( info );
				info = info.Next;
			}
		}
		LocalFree( p );
	}
}
