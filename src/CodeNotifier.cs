/*
 * Each setter compares the new value with the stored one, and only on a real change does it update
 * the field and call _SendCode. Setting a button to the state it already has therefore sends
 * nothing. _SendCode reads all three fields at the moment it runs, so every code carries the
 * current state of every button and both triggers. Each change yields one four-byte code through
 * Startup.Service, which must already be set when the first change happens.
 */
using System;

namespace Salamax
{
	/// <summary>
	/// Keeps the button states and, whenever one changes, sends the code of all of them down the
	/// Silverlink cable: the button bits (XInput's layout) low byte first, then the left trigger,
	/// then the right trigger.
	/// </summary>
	public class CodeNotifier
	{
		/// <summary>
		/// One bit per button, using the masks in the properties above; its low byte is sent first.
		/// </summary>
		private ushort _buttons;
		private byte _leftTrigger;
		private byte _rightTrigger;

		public bool Up
		{
			get { return _GetButton( 0x0001 ); }
			set { _SetButton( 0x0001, value ); }
		}

		public bool Down
		{
			get { return _GetButton( 0x0002 ); }
			set { _SetButton( 0x0002, value ); }
		}

		public bool Left
		{
			get { return _GetButton( 0x0004 ); }
			set { _SetButton( 0x0004, value ); }
		}

		public bool Right
		{
			get { return _GetButton( 0x0008 ); }
			set { _SetButton( 0x0008, value ); }
		}

		public bool Start
		{
			get { return _GetButton( 0x0010 ); }
			set { _SetButton( 0x0010, value ); }
		}

		public bool Back
		{
			get { return _GetButton( 0x0020 ); }
			set { _SetButton( 0x0020, value ); }
		}

		public bool LeftButton
		{
			get { return _GetButton( 0x0100 ); }
			set { _SetButton( 0x0100, value ); }
		}

		public bool RightButton
		{
			get { return _GetButton( 0x0200 ); }
			set { _SetButton( 0x0200, value ); }
		}

		public bool Guide
		{
			get { return _GetButton( 0x0400 ); }
			set { _SetButton( 0x0400, value ); }
		}

		public bool A
		{
			get { return _GetButton( 0x1000 ); }
			set { _SetButton( 0x1000, value ); }
		}

		public bool B
		{
			get { return _GetButton( 0x2000 ); }
			set { _SetButton( 0x2000, value ); }
		}

		public bool X
		{
			get { return _GetButton( 0x4000 ); }
			set { _SetButton( 0x4000, value ); }
		}

		public bool Y
		{
			get { return _GetButton( 0x8000 ); }
			set { _SetButton( 0x8000, value ); }
		}

		public byte LeftTrigger
		{
			get { return _leftTrigger; }
			set { _SetTrigger( ref _leftTrigger, value ); }
		}

		public byte RightTrigger
		{
			get { return _rightTrigger; }
			set { _SetTrigger( ref _rightTrigger, value ); }
		}

		private bool _GetButton( int bit )
		{
			return (_buttons & bit) != 0;
		}

		private void _SetButton( int bit, bool pressed )
		{
			if ( _GetButton( bit ) != pressed )
			{
				// XOR flips only this bit, and that is correct because the check above has just
				// shown the bit differs from pressed. Example: with _buttons at 0x0011, clearing
				// Start (0x0010) leaves 0x0001.
				_buttons ^= (ushort)bit;
				_SendCode();
			}
		}

		/// <summary>
		/// The trigger field is passed by ref so both triggers share one compare, store and send
		/// path.
		/// </summary>
		private void _SetTrigger( ref byte trigger, byte value )
		{
			if ( trigger != value )
			{
				trigger = value;
				_SendCode();
			}
		}

		private void _SendCode()
		{
			// Example: Up and A pressed (0x1001), left trigger 0xff and right trigger 0 give the
			// bytes 01 10 FF 00.
			Startup.Service.SendCode( new byte[] { (byte)_buttons, (byte)(_buttons >> 8), _leftTrigger, _rightTrigger } );
		}
	}
}
