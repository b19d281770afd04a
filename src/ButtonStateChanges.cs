using System;
using System.Collections.Generic;

namespace Salamax
{
	/// <summary>
	/// Hands each button change that a source (the keyboard) reports to every notifier kept.
	/// </summary>
	public static class ButtonStateChanges
	{
		private static List<CodeNotifier> _notifiers = new List<CodeNotifier>();

		public static void AddNotifier( CodeNotifier notifier )
		{
			_notifiers.Add( notifier );
		}

		public static void Change( Action<CodeNotifier> change )
		{
			foreach ( CodeNotifier notifier in _notifiers )
				change( notifier );
		}
	}
}
