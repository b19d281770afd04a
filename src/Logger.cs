using System;

namespace Salamax
{
	public static class Logger
	{
		public enum Type
		{
			Information,
			Error
		}

		// The log window that shows the lines; each new LogViewer sets itself here.
		internal static LogViewer Viewer;

		public static void WriteLine( string message, Type type )
		{
			if ( Viewer != null )
				Viewer.AddLine( DateTime.Now.ToString( "HH:mm:ss" ) + " [" + type + "] " + message );
		}
	}
}
