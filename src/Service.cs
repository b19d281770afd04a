using System;
using System.IO;

namespace Salamax
{
	/// <summary>
	/// Holds the devices: the Silverlink cable that codes go down, the wired Xbox 360 controller
	/// and the Wii remote.
	/// </summary>
	public class Service
	{
		private SilverlinkCable _silverlink = new SilverlinkCable();
		private XboxController _controller = new XboxController();
		public readonly Wiimote Wiimote = new Wiimote();

		public bool IsSilverlinkConnected
		{
			get { return _silverlink.IsConnected; }
		}

		public bool IsControllerConnected
		{
			get { return _controller.IsConnected; }
		}

		public void SendCode( byte[] code )
		{
			try
			{
				_silverlink.Write( code );
			}
			catch ( IOException ex )
			{
				Logger.WriteLine( "Code " + BitConverter.ToString( code ) + " was not sent: " + ex.Message, Logger.Type.Error );
			}
		}
	}
}
