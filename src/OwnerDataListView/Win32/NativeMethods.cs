/*
 * Declares the user32 calls, message codes and struct layouts that the owner-data list view uses
 * to drive a native list view. The SendMessage overloads differ only in how lParam is marshalled:
 * as a raw pointer, or as the address of an LVCOLUMN or LVITEM filled in by the caller. The
 * structs are laid out sequentially, so their field order and sizes must match the native headers.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Galtaza.OwnerDataListView.Win32
{
	/// <summary>
	/// user32.dll imports used by OwnerDataListViewEx.
	/// </summary>
	internal class NativeMethods
	{
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Pairs with LVM.INSERTCOLUMN, the ANSI variant, so the column's pszText must point to an
		/// ANSI buffer.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, ref LVCOLUMN lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, ref LVITEM lParam);

		[DllImport("user32.dll")]
		public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// LVCOLUMNA: pszText is an ANSI string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct LVCOLUMN
	{
		public uint mask;
		public int fmt;
		public int cx;
		public IntPtr pszText;
		public int cchTextMax;
		public int iSubItem;
		public int iImage;
		public int iOrder;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct LVITEM
	{
		public uint mask;
		public int iItem;
		public int iSubItem;
		public uint state;
		public uint stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public IntPtr lParam;
		public int iIndent;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct DRAWITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint itemAction;
		public uint itemState;
		public IntPtr hwndItem;
		public IntPtr hDC;
		public RECT rcItem;
		public IntPtr itemData;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		/// <summary>
		/// An int, so it compares directly with the negative LVN codes.
		/// </summary>
		public int code;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NMLISTVIEW
	{
		public NMHDR hdr;
		public int iItem;
		public int iSubItem;
		public uint uNewState;
		public uint uOldState;
		public uint uChanged;
		/// <summary>
		/// Two ints, the same layout as a native POINT.
		/// </summary>
		public Point ptAction;
		public IntPtr lParam;
	}

	/// <summary>
	/// Byte-packed, as commctrl.h declares it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct LVKEYDOWN
	{
		public NMHDR hdr;
		public ushort wVKey;
		/// <summary>
		/// With one-byte packing, flags begins right after the two-byte wVKey, with no padding
		/// between them.
		/// </summary>
		public uint flags;
	}

	internal enum LVM : uint
	{
		SETBKCOLOR = 0x1001,
		SETIMAGELIST = 0x1003,
		ENSUREVISIBLE = 0x1013,
		INSERTCOLUMN = 0x101B, // LVM_INSERTCOLUMNA
		GETCOLUMNWIDTH = 0x101D,
		SETTEXTBKCOLOR = 0x1026,
		SETITEMSTATE = 0x102B,
		SETITEMCOUNT = 0x102F
	}

	[Flags]
	internal enum LVCF : uint
	{
		FMT = 0x0001,
		WIDTH = 0x0002,
		TEXT = 0x0004
	}

	internal enum LVN : int
	{
		/// <summary>
		/// Notification codes count down from LVN_FIRST, which is -100: ITEMCHANGED is -100 - 1.
		/// </summary>
		ITEMCHANGED = -101,
		COLUMNCLICK = -108,
		KEYDOWN = -155
	}

	internal enum WindowsMessages : int
	{
		SETFOCUS = 0x0007,
		KILLFOCUS = 0x0008,
		DRAWITEM = 0x002B,
		MEASUREITEM = 0x002C,
		NOTIFY = 0x004E,
		GETDLGCODE = 0x0087,
		CHAR = 0x0102,
		LBUTTONDBLCLK = 0x0203,
		RBUTTONDBLCLK = 0x0206
	}

	internal enum ODS : uint
	{
		/// <summary>
		/// Tested against DRAWITEMSTRUCT.itemState.
		/// </summary>
		SELECTED = 0x0001
	}

	[Flags]
	internal enum ListViewItemStates : uint
	{
		/// <summary>
		/// Bits of LVITEM.state and stateMask and of NMLISTVIEW.uNewState.
		/// </summary>
		FOCUSED = 0x0001,
		SELECTED = 0x0002
	}
}
