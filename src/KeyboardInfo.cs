using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Salamax
{
	/// <summary>
	/// The message filter that, while keys are enabled, presses and releases the buttons that the
	/// mapped keys stand for, and swallows those keys.
	/// </summary>
	public class KeyboardInfo : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;

		public static bool KeysEnabled;

		// Each key sets its button on a notifier as pressed (true) or released (false).
		private static Dictionary<Keys, Action<CodeNotifier, bool>> _keyMap = new Dictionary<Keys, Action<CodeNotifier, bool>>
		{
			{ Keys.Up, ( n, pressed ) => n.Up = pressed },
			{ Keys.Down, ( n, pressed ) => n.Down = pressed },
			{ Keys.Left, ( n, pressed ) => n.Left = pressed },
			{ Keys.Right, ( n, pressed ) => n.Right = pressed },
			{ Keys.A, ( n, pressed ) => n.A = pressed },
			{ Keys.B, ( n, pressed ) => n.B = pressed },
			{ Keys.X, ( n, pressed ) => n.X = pressed },
			{ Keys.Y, ( n, pressed ) => n.Y = pressed },
			{ Keys.Enter, ( n, pressed ) => n.Start = pressed },
			{ Keys.Back, ( n, pressed ) => n.Back = pressed },
			{ Keys.G, ( n, pressed ) => n.Guide = pressed },
			{ Keys.Q, ( n, pressed ) => n.LeftButton = pressed },
			{ Keys.E, ( n, pressed ) => n.RightButton = pressed },
			{ Keys.Z, ( n, pressed ) => n.LeftTrigger = pressed ? (byte)0xff : (byte)0x00 },
			{ Keys.C, ( n, pressed ) => n.RightTrigger = pressed ? (byte)0xff : (byte)0x00 }
		};

		public bool PreFilterMessage( ref Message m )
		{
			Action<CodeNotifier, bool> setButton;
			if ( KeysEnabled == false || (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP) || _keyMap.TryGetValue( (Keys)m.WParam.ToInt32(), out setButton ) == false )
				return false;

			bool pressed = m.Msg == WM_KEYDOWN;
			ButtonStateChanges.Change( n => setButton( n, pressed ) );
			return true;
		}
	}
}
