// Stand-in for Rewired's ControlMapper, the screen where players remap their controls. It keeps
// whether it is open and raises onScreenOpened / onScreenClosed; it shows nothing.
using System;
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		bool open;

		public event Action onScreenOpened;
		public event Action onScreenClosed;
		public bool isOpen { get { return open; } }

		public void Open()
		{
			if (open) return;
			open = true;
			if (onScreenOpened != null) onScreenOpened();
		}

		public void Close(bool save)
		{
			if (!open) return;
			open = false;
			if (onScreenClosed != null) onScreenClosed();
		}
	}
}
