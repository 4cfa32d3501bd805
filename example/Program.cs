using System;
using System.Windows.Forms;

namespace BridaRex.Example
{
	/// <summary>
	/// The host program's part: opens the activation dialog for the product and software name
	/// given on the command line, and prints the key it returns.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			string key = new InfoBonus(args[0], args[1]).GetLicKey();
			Console.WriteLine("Key: " + key);
		}
	}
}
