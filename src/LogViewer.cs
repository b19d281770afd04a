using System.Drawing;
using System.Windows.Forms;

namespace Salamax
{
	public class LogViewer : Form
	{
		private ListBox lstLog;
		private bool _forceClose;

		public LogViewer()
		{
			lstLog = new ListBox();
			lstLog.Name = "lstLog";
			lstLog.Dock = DockStyle.Fill;
			lstLog.IntegralHeight = false;
			this.Controls.Add( lstLog );
			this.ClientSize = new Size( 600, 200 );
			this.Text = "Log";
			Logger.Viewer = this;
		}

		internal void AddLine( string line )
		{
			lstLog.Items.Add( line );
			lstLog.TopIndex = lstLog.Items.Count - 1;
		}

		/// <summary>
		/// Closes the log window for good.
		/// </summary>
		public void ForceClose()
		{
			_forceClose = true;
			this.Close();
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			// The title bar's X only hides the window, so that Log > Show/Hide can show it again.
			if ( _forceClose == false )
			{
				e.Cancel = true;
				this.Hide();
			}

			base.OnFormClosing( e );
		}
	}
}
