/*
 * Drives OwnerDataListViewEx without a native window by subclassing it and calling WndProc
 * directly with hand-built messages. FileList records each event in Raised in the order it is
 * raised, so a test can compare exact sequences. Notify lays out an NMHDR-led block in unmanaged
 * memory for WM_NOTIFY.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Galtaza.OwnerDataListView;
using Xunit;

namespace Galtaza.Tests
{
	public class OwnerDataListViewTests
	{
		/// <summary>
		/// The library's WindowsMessages and LVN enums are internal, so their values are repeated
		/// here and must match them.
		/// </summary>
		private const int WM_SETFOCUS = 0x0007, WM_KILLFOCUS = 0x0008, WM_NOTIFY = 0x004E, WM_CHAR = 0x0102, WM_LBUTTONDBLCLK = 0x0203, WM_RBUTTONDBLCLK = 0x0206;
		private const int LVN_ITEMCHANGED = -101, LVN_COLUMNCLICK = -108, LVN_KEYDOWN = -155, LVIS_SELECTED = 2;

		/// <summary>
		/// Subclassed as a program does for GetItemText; it plays the native list's part.
		/// </summary>
		private class FileList : OwnerDataListViewEx
		{
			public ArrayList Raised = new ArrayList();

			public FileList()
			{
				SelectedIndexChanged += delegate { Raised.Add("SelectedIndexChanged"); };
				ColumnClick += delegate { Raised.Add("ColumnClick"); };
				LButtonDblClick += delegate { Raised.Add("LButtonDblClick"); };
				RButtonDblClick += delegate { Raised.Add("RButtonDblClick"); };
				GotFocus += delegate { Raised.Add("GotFocus"); };
				Enter += delegate { Raised.Add("Enter"); };
				Leave += delegate { Raised.Add("Leave"); };
				LostFocus += delegate { Raised.Add("LostFocus"); };
				// Adds the Keys value itself, so Raised holds both strings and Keys.
				KeyDown += delegate(object sender, KeyEventArgs e) { Raised.Add(e.KeyCode); };
			}

			public override void GetItemText(uint iItem, out string[] Texts, out int Image)
			{
				Texts = new string[] { "file" + iItem, "size" };
				Image = -1;
			}

			public int Column
			{
				get { return CurrentColumn; }
			}

			public void Send(int nMsg, int nWParam, IntPtr lParam)
			{
				// No window handle: the message goes straight to WndProc.
				Message m = Message.Create(IntPtr.Zero, nMsg, new IntPtr(nWParam), lParam);
				WndProc(ref m);
			}

			/// <summary>
			/// WM_NOTIFY with an NMHDR-led struct: the code, then the ints after the header.
			/// </summary>
			public void Notify(int nCode, params int[] aFields)
			{
				// hwndFrom, idFrom and code, padded to three pointer slots: 24 bytes on 64-bit (8
				// + 8 + 4 + 4 padding), 12 on 32-bit.
				int nHeader = IntPtr.Size * 3;
				IntPtr p = Marshal.AllocHGlobal(nHeader + 64);
				// AllocHGlobal does not zero its memory, so the block is cleared in 4-byte steps;
				// nHeader + 64 is a multiple of 4.
				for(int i = 0; i < nHeader + 64; i += 4)
					Marshal.WriteInt32(p, i, 0);
				Marshal.WriteInt32(p, IntPtr.Size * 2, nCode);
				for(int i = 0; i < aFields.Length; i++)
					Marshal.WriteInt32(p, nHeader + i * 4, aFields[i]);
				Send(WM_NOTIFY, 0, p);
				// Freed as soon as Send returns, so the control must read the block during the
				// call.
				Marshal.FreeHGlobal(p);
			}
		}

		[Fact]
		public void SettingsBeforeTheHandleAreKept()
		{
			FileList oList = new FileList();
			oList.AddColumn("Name", 120);
			oList.AddColumn("Size", 60, HorizontalAlignment.Right);
			oList.AddColumn("Kind", 60, HorizontalAlignment.Center);
			oList.ItemCount = 25;
			oList.BkColor = Color.Red;
			ImageList oImages = new ImageList();
			oList.ImageList = oImages;
			oList.Size = new Size(200, 100);

			Assert.Equal(25, oList.ItemCount);
			Assert.Equal(Color.Red.ToArgb(), oList.BkColor.ToArgb());
			Assert.Same(oImages, oList.ImageList);
		}

		[Fact]
		public void SelectedItemIsClampedAndAlwaysRaised()
		{
			FileList oList = new FileList();
			oList.ItemCount = 10;

			oList.SelectedItem = 15;
			// 15 is past the last index of 10 items and clamps to 9, and -5 clamps to -1. The
			// three sets raise three events, even though the second repeats 9.
			Assert.Equal(9, oList.SelectedItem);
			oList.SelectedItem = 9;
			oList.SelectedItem = -5;
			Assert.Equal(-1, oList.SelectedItem);
			Assert.Equal(3, oList.Raised.Count);

			oList.SelectedItem = 8;
			oList.ClearSelection();
			Assert.Equal(-1, oList.SelectedItem);

			oList.SelectedItem = 8;
			oList.ItemCount = 4;
			// Shrinking ItemCount to 4 pulls the selection 8 down to the new last index, 3.
			Assert.Equal(3, oList.SelectedItem);
		}

		[Fact]
		public void ItemChangedSelectsOnlyWithTheSelectedState()
		{
			FileList oList = new FileList();
			oList.ItemCount = 10;

			oList.Notify(LVN_ITEMCHANGED, 4, 0, LVIS_SELECTED);
			Assert.Equal(4, oList.SelectedItem);
			Assert.Equal(new object[] { "SelectedIndexChanged" }, oList.Raised.ToArray());

			oList.Notify(LVN_ITEMCHANGED, 6, 0, 0);
			Assert.Equal(4, oList.SelectedItem);
			Assert.Single(oList.Raised);
		}

		[Fact]
		public void ColumnClickRaisedOnlyWithItems()
		{
			FileList oList = new FileList();
			oList.Notify(LVN_COLUMNCLICK, -1, 2);
			// CurrentColumn follows the click even with no items; the event is raised only once
			// there are items.
			Assert.Equal(2, oList.Column);
			Assert.Empty(oList.Raised);

			oList.ItemCount = 3;
			oList.Notify(LVN_COLUMNCLICK, -1, 1);
			Assert.Equal(1, oList.Column);
			Assert.Equal(new object[] { "ColumnClick" }, oList.Raised.ToArray());
		}

		[Fact]
		public void KeysReachKeyDownAndTypeAhead()
		{
			FileList oList = new FileList();
			oList.Notify(LVN_KEYDOWN, (int)Keys.Down);
			Assert.Equal(new object[] { Keys.Down }, oList.Raised.ToArray());

			oList.Send(WM_CHAR, 'a', IntPtr.Zero);
			oList.Send(WM_CHAR, 'b', IntPtr.Zero);
			Assert.Equal("ab", oList.Text);
			// WM_CHAR characters build up Text, and after a 300 ms pause the text is expected to
			// start over.
			Thread.Sleep(300);
			oList.Send(WM_CHAR, 'c', IntPtr.Zero);
			Assert.Equal("c", oList.Text);
		}

		[Fact]
		public void DoubleClicksAndFocusRaiseTheirEvents()
		{
			FileList oList = new FileList();
			oList.Send(WM_LBUTTONDBLCLK, 0, IntPtr.Zero);
			oList.Send(WM_RBUTTONDBLCLK, 0, IntPtr.Zero);
			oList.Send(WM_SETFOCUS, 0, IntPtr.Zero);
			oList.Send(WM_KILLFOCUS, 0, IntPtr.Zero);

			// SETFOCUS yields GotFocus then Enter; KILLFOCUS yields Leave then LostFocus.
			Assert.Equal(new object[] { "LButtonDblClick", "RButtonDblClick", "GotFocus", "Enter", "Leave", "LostFocus" }, oList.Raised.ToArray());
		}

		[Fact]
		public void FocusGoesToTheNativeList()
		{
			Assert.True(new FileList().Focus());
		}
	}
}
