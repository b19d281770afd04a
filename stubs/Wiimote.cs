// Stand-in for the Wii remote, which these machines lack. Connect() opens the file "wiimote" in
// the folder that SALAMAX_DEVICES names, and fails when it is not there; Disconnect() closes it,
// and fails when nothing is connected.
using System;
using System.IO;

namespace Salamax
{
	public class Wiimote
	{
		private FileStream _stream;

		public void Connect()
		{
			string folder = Environment.GetEnvironmentVariable( "SALAMAX_DEVICES" );
			if ( folder == null )
				throw new IOException( "No Wii remote is plugged in." );

			_stream = File.OpenRead( Path.Combine( folder, "wiimote" ) );
		}

		public void Disconnect()
		{
			if ( _stream == null )
				throw new InvalidOperationException( "No Wii remote is connected." );

			_stream.Close();
			_stream = null;
		}
	}
}
