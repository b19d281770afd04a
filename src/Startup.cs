/*
 * Builds the Service that codes go through first, then adds the key filter, then runs Main.
 */
using System;
using System.Windows.Forms;

namespace Salamax
{
	public static class Startup
	{
		public static Service Service;

		[STAThread]
		static void Main()
		{
			Service = new Service();
			Application.AddMessageFilter( new KeyboardInfo() );
			Application.Run( new Main() );
		}
	}
}
