using System;
using System.Windows.Forms;

namespace Galtaza.OwnerDataListView.Win32
{
	/// <summary>
	/// The native list view's window. The list has the focus and covers the control, so the
	/// keyboard, double-click and focus messages reach it and not the control: they are handed on
	/// to the parent window (the control), and the list still gets them.
	/// </summary>
	internal class NativeListViewWnd : NativeWindow
	{
		private IntPtr m_hParent = IntPtr.Zero;

		public override void CreateHandle(CreateParams cp)
		{
			m_hParent = cp.Parent;
			base.CreateHandle(cp);
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case (int)WindowsMessages.CHAR:
				case (int)WindowsMessages.LBUTTONDBLCLK:
				case (int)WindowsMessages.RBUTTONDBLCLK:
				case (int)WindowsMessages.SETFOCUS:
				case (int)WindowsMessages.KILLFOCUS:
				case (int)WindowsMessages.GETDLGCODE:
					NativeMethods.SendMessage(m_hParent, (uint)m.Msg, m.WParam, m.LParam);
					break;
			}
			base.WndProc(ref m);
		}
	}
}
