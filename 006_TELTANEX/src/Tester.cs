/*
 * Test entry point that lists each adapter's description, hardware address, IP address, subnet
 * mask and default gateway, one labelled line each with a blank line between adapters. TestConsole
 * writes to the console and TestListbox adds the same lines to a Windows Forms list box. Both read
 * the static Adapters list, so GetAdapters must run first; otherwise the list is null and the
 * foreach throws NullReferenceException.
 */
using System;
using System.Windows.Forms;

public class Tester
{
	static public void TestConsole()
	{
		Console.WriteLine( "------- Adapters -------" );
		Console.WriteLine( "" );

		foreach ( IP_ADAPTER_INFO info in AdapterInfo.Adapters )
		{
			Console.WriteLine( "Description  . . . : " + info.Description );
			Console.WriteLine( "Physical Address . : " + MacAddress.FormatMacAddress( info.Address, '-' ) );
			Console.WriteLine( "IP Address . . . . : " + info.IpAddressList.IpAddress.String );
			Console.WriteLine( "SubnetMask . . . . : " + info.IpAddressList.IpMask.String );
			Console.WriteLine( "Default Gateway  . : " + info.GatewayList.IpAddress.String );
			Console.WriteLine( "" );
		}
	}

	static public void TestListbox( ListBox listBox )
	{
		listBox.Items.Add( "------- Adapters -------" );
		listBox.Items.Add( "" );

		foreach ( IP_ADAPTER_INFO info in AdapterInfo.Adapters )
		{
			listBox.Items.Add( ( "Description  . . . : " + info.Description ) );
			// FormatMacAddress throws ArgumentException unless Address holds exactly six bytes.
			listBox.Items.Add( ( "Physical Address . : " + MacAddress.FormatMacAddress( info.Address, '-' ) ) );
			listBox.Items.Add( ( "IP Address . . . . : " + info.IpAddressList.IpAddress.String ) );
			listBox.Items.Add( ( "SubnetMask . . . . : " + info.IpAddressList.IpMask.String ) );
			listBox.Items.Add( ( "Default Gateway  . : " + info.GatewayList.IpAddress.String ) );
			listBox.Items.Add( "" );
		}
	}

	public static void Main()
	{
		// Must come before printing, because it creates the list TestConsole reads.
		AdapterInfo.GetAdapters();
		TestConsole();
	}

}
