// Small replacement for the outside SysBasic library: reads this computer's network adapter
// address through System.Net.NetworkInformation, with only the members BridaRex calls.
using System.Linq;
using System.Net.NetworkInformation;

namespace SysBasic
{
	public class NetworkAdapterDetail
	{
		public string MACAddress;
	}

	public static class SysBasic
	{
		/// <summary>
		/// The first adapter that is up, is not the loopback and has a hardware address.
		/// </summary>
		public static NetworkAdapterDetail GetNetworkAdapterDetail()
		{
			byte[] bytes = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				.Select(n => n.GetPhysicalAddress().GetAddressBytes())
				.FirstOrDefault(address => address.Length > 0) ?? new byte[0];
			return new NetworkAdapterDetail { MACAddress = string.Join(":", bytes.Select(b => b.ToString("X2"))) };
		}
	}
}
