/*
 * Drives a real Main window through its private fields, which are read by reflection. The tests
 * check what a user or device would see: the window title, log lines, label texts and colours, and
 * the bytes appended to the silverlink file. Each test gets its own temporary devices folder, a
 * cleared notifier list, keys disabled and a new Service, so state from one test does not carry
 * into the next. Dispose force-closes the log window, disposes Main and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share static state (Startup.Service, ButtonStateChanges, KeyboardInfo.KeysEnabled,
// SALAMAX_DEVICES), so they run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Salamax.Tests
{
	/// <summary>
	/// Each test shows a new Main window, as Startup does, with its own folder of plugged-in devices.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		private string _devices;
		private Main _main;

		public MainWindowTests()
		{
			_devices = Path.Combine( Path.GetTempPath(), "salamax-" + Guid.NewGuid() );
			Directory.CreateDirectory( _devices );
			// Set before Service and Main are created. The device classes read this variable on
			// every call, so all device files are looked up in this test's folder.
			Environment.SetEnvironmentVariable( "SALAMAX_DEVICES", _devices );
			// Only this test's window may hear the keyboard.
			((List<CodeNotifier>)typeof( ButtonStateChanges ).GetField( "_notifiers", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null )).Clear();
			KeyboardInfo.KeysEnabled = false;
			// Replaces any Service left by an earlier test, since CodeNotifier sends through this
			// static field.
			Startup.Service = new Service();
			_main = new Main();
			_main.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The log window is already disposed after the Exit test. Otherwise ForceClose is
			// needed, because a plain Close would only hide it.
			if ( _LogWindow().IsDisposed == false )
				_LogWindow().ForceClose();
			_main.Dispose();
			// The recursive delete also removes any device files the test plugged in.
			Directory.Delete( _devices, true );
		}

		// Main's own fields: its controls, menu items and log window.
		private T _Field<T>( string name )
		{
			// If no field has this name, GetField returns null and GetValue throws
			// NullReferenceException.
			return (T)typeof( Main ).GetField( name, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( _main );
		}

		private LogViewer _LogWindow()
		{
			return _Field<LogViewer>( "_logWindow" );
		}

		private string[] _LogLines()
		{
			return ((ListBox)_LogWindow().Controls.Find( "lstLog", true )[0]).Items.Cast<string>().ToArray();
		}

		private void _ClickMenu( string name )
		{
			_Field<ToolStripMenuItem>( name ).PerformClick();
			Application.DoEvents();
		}

		private void _Plug( string device )
		{
			// An empty file is enough, because the cable and controller checks only test that the
			// file exists.
			File.WriteAllBytes( Path.Combine( _devices, device ), new byte[0] );
		}

		private byte[] _Sent()
		{
			// Throws if the cable file was never created, so tests that read it must plug the
			// cable first.
			return File.ReadAllBytes( Path.Combine( _devices, "silverlink" ) );
		}

		[Fact]
		public void StartOpensTitledWindowWithHiddenLogThatShowHideToggles()
		{
			Assert.Equal( "Salamax v1.0.0", _main.Text );
			Assert.EndsWith( "[Information] Main window opened.", _LogLines().Single() );
			Assert.False( _LogWindow().Visible );

			_ClickMenu( "mniShowHideLog" );
			Assert.True( _LogWindow().Visible );
			_ClickMenu( "mniShowHideLog" );
			Assert.False( _LogWindow().Visible );
		}

		[Fact]
		public void LogWindowXOnlyHidesItAndExitClosesBoth()
		{
			_ClickMenu( "mniShowHideLog" );
			// Close runs OnFormClosing, which cancels the close and hides the window because
			// ForceClose was not used.
			_LogWindow().Close();
			Assert.False( _LogWindow().Visible );
			Assert.False( _LogWindow().IsDisposed );
			_ClickMenu( "mniShowHideLog" );
			Assert.True( _LogWindow().Visible );

			_ClickMenu( "mniExit" );
			Assert.True( _LogWindow().IsDisposed );
			Assert.True( _main.IsDisposed );
		}

		[Fact]
		public void DeviceStatusesFollowWhatIsPluggedIn()
		{
			Label silverlink = _Field<Label>( "lblSilverlinkStatus" );
			Label controller = _Field<Label>( "lblControllerStatus" );
			_Plug( "silverlink" );
			_PumpUntil( () => silverlink.Text == "Silverlink Cable: Connected" );
			Assert.Equal( Color.Green, silverlink.ForeColor );
			Assert.Equal( "Wired Xbox 360 Controller: Not Connected", controller.Text );
			Assert.Equal( Color.Red, controller.ForeColor );

			// Deleting the file unplugs the cable, since IsConnected only checks that the file
			// exists.
			File.Delete( Path.Combine( _devices, "silverlink" ) );
			_Plug( "controller" );
			_PumpUntil( () => controller.Text == "Wired Xbox 360 Controller: Connected" );
			Assert.Equal( Color.Green, controller.ForeColor );
			Assert.Equal( "Silverlink Cable: Not Connected", silverlink.Text );
			Assert.Equal( Color.Red, silverlink.ForeColor );
		}

		[Fact]
		public void WiiRemoteConnectAndDisconnectLogWhatHappened()
		{
			// The first pair runs before the wiimote file exists. Connect throws when it opens the
			// missing file, and Disconnect throws because no stream is open.
			_ClickMenu( "mniConnectWiiRemote" );
			_ClickMenu( "mniDisconnectWiiRemote" );
			_Plug( "wiimote" );
			_ClickMenu( "mniConnectWiiRemote" );
			_ClickMenu( "mniDisconnectWiiRemote" );

			string[] lines = _LogLines();
			// lines[0] is the window-opened line, so the four Wii results start at index 1.
			Assert.EndsWith( "[Error] Wii remote did not connect successfully.", lines[1] );
			Assert.EndsWith( "[Error] Wii remote did not disconnect successfully.", lines[2] );
			Assert.EndsWith( "[Information] Wii remote connected successfully.", lines[3] );
			Assert.EndsWith( "[Information] Wii remote disconnected successfully.", lines[4] );
		}

		[Fact]
		public void ButtonTogglesSendTheCodeOfAllButtonStates()
		{
			_Plug( "silverlink" );
			string[] toggles = { "chkUp", "chkA", "chkStart", "chkLT" };
			foreach ( string name in toggles )
				_Field<CheckBox>( name ).Checked = true;
			foreach ( string name in toggles.Reverse() )
				_Field<CheckBox>( name ).Checked = false;

			// Each row is the code sent by one toggle. Up sets 0x0001, A adds 0x1000 (high byte
			// 0x10), Start adds 0x0010 (low byte 0x11), and LT sets the third byte to 0xff.
			// Clearing the toggles in reverse retraces the rows back to all zeros.
			Assert.Equal( new byte[] {
				0x01, 0x00, 0x00, 0x00,
				0x01, 0x10, 0x00, 0x00,
				0x11, 0x10, 0x00, 0x00,
				0x11, 0x10, 0xff, 0x00,
				0x11, 0x10, 0x00, 0x00,
				0x01, 0x10, 0x00, 0x00,
				0x01, 0x00, 0x00, 0x00,
				0x00, 0x00, 0x00, 0x00 }, _Sent() );
		}

		[Fact]
		public void CodeSentWithCableUnpluggedIsNotWrittenAndLoggedAsError()
		{
			// With no cable file, Write throws IOException. SendCode catches it and logs the code
			// in BitConverter's hyphenated form, where the right trigger alone gives 00-00-00-FF.
			_Field<CheckBox>( "chkRT" ).Checked = true;

			// Write checks IsConnected before opening with FileMode.Append, so a failed send
			// creates no file.
			Assert.False( File.Exists( Path.Combine( _devices, "silverlink" ) ) );
			Assert.Contains( "[Error] Code 00-00-00-FF was not sent", _LogLines().Last() );
		}

		[Fact]
		public void KeyboardControlPressesMappedKeysOnlyWhileEnabled()
		{
			_Plug( "silverlink" );
			// A separate filter instance is enough, because KeysEnabled and the key map are both
			// static.
			KeyboardInfo filter = new KeyboardInfo();
			_ClickMenu( "mniEnableKeyboardControl" );
			Assert.True( _Key( filter, 0x100, Keys.Down ) );
			Assert.True( _Key( filter, 0x100, Keys.Z ) );
			Assert.True( _Key( filter, 0x101, Keys.Down ) );
			Assert.True( _Key( filter, 0x101, Keys.Z ) );
			// F1 has no mapping, so the filter passes it on and sends nothing.
			Assert.False( _Key( filter, 0x100, Keys.F1 ) );

			_ClickMenu( "mniDisableKeyboardControl" );
			// With keys disabled, even a mapped key is passed on and adds no code.
			Assert.False( _Key( filter, 0x100, Keys.Down ) );

			// Down sets 0x0002, Z sets the left trigger to 0xff, and each release clears its part,
			// which gives four codes.
			Assert.Equal( new byte[] {
				0x02, 0x00, 0x00, 0x00,
				0x02, 0x00, 0xff, 0x00,
				0x00, 0x00, 0xff, 0x00,
				0x00, 0x00, 0x00, 0x00 }, _Sent() );
		}

		// Hands the filter a key down (0x100) or key up (0x101) message; true when it is swallowed.
		private static bool _Key( KeyboardInfo filter, int msg, Keys key )
		{
			// The key goes in WParam, which the filter casts back to a Keys value.
			Message m = Message.Create( IntPtr.Zero, msg, (IntPtr)key, IntPtr.Zero );
			return filter.PreFilterMessage( ref m );
		}

		// The labels are polled once a second; this pumps the window's messages until the
		// condition holds or five seconds have passed.
		private static void _PumpUntil( Func<bool> condition )
		{
			DateTime end = DateTime.Now.AddSeconds( 5 );
			while ( condition() == false && DateTime.Now < end )
			{
				Application.DoEvents();
				Thread.Sleep( 20 );
			}

			// The condition is checked once more after the loop, so a five-second timeout fails
			// the test.
			Assert.True( condition() );
		}
	}
}
