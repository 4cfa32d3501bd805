/*
 * Exposes two fixed strings as static read-only properties; InfoBonus passes GoodCode when
 * constructing Security.
 */
namespace BridaRex
{
	internal class Globals
	{
		public static string CodeName
		{
			get
			{
				return "<CODE_NAME>";
			}
		}

		/// <summary>
		/// Good Code
		/// </summary>
		public static string GoodCode
		{
			get
			{
				return "<GOOD_CODE>";
			}
		}
	}
}
