// Stand-in for the TI Silverlink USB cable, which these machines lack. The cable is plugged in
// while the file "silverlink" exists in the folder that SALAMAX_DEVICES names; bytes written
// down the cable are appended to that file.
using System;
using System.IO;

namespace Salamax
{
	public class SilverlinkCable
	{
		public bool IsConnected
		{
			get { return File.Exists( _Path() ); }
		}

		public void Write( byte[] data )
		{
			if ( IsConnected == false )
				throw new IOException( "The Silverlink cable is not connected." );

			using ( FileStream stream = new FileStream( _Path(), FileMode.Append ) )
				stream.Write( data, 0, data.Length );
		}

		private static string _Path()
		{
			string folder = Environment.GetEnvironmentVariable( "SALAMAX_DEVICES" );
			return folder == null ? null : Path.Combine( folder, "silverlink" );
		}
	}
}
