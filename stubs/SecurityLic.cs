// Stand-in for the maker's SecurityLic licence library, which talks to its online licence
// service; that service can't be had here. Like any licence server stand-in it always refuses:
// each call answers false, and nothing makes it answer otherwise.
namespace SecurityLic
{
	public class Security
	{
		public Security(string goodCode)
		{
		}
	}

	public static class PublicSys
	{
		public static bool IsSaleOpen(string regCode)
		{
			return false;
		}

		public static bool RegisterSoftware(string macAddress, string regCode, string prodCode, string name, string email)
		{
			return false;
		}

		public static bool CreateBonusCode(string name, string email, string prodCode)
		{
			return false;
		}
	}
}
