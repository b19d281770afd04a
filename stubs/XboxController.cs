// Stand-in for the wired Xbox 360 controller, which these machines lack. The controller is
// plugged in while the file "controller" exists in the folder that SALAMAX_DEVICES names.
using System;
using System.IO;

namespace Salamax
{
	public class XboxController
	{
		public bool IsConnected
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable( "SALAMAX_DEVICES" );
				return folder != null && File.Exists( Path.Combine( folder, "controller" ) );
			}
		}
	}
}
