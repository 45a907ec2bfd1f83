/*
 * Wraps a native report-style list view that is created as a child window in owner-data and
 * owner-draw mode. The control stores no rows, only a count, and paints each row by asking
 * GetItemText for its texts and image index. Properties keep their values in fields and also send
 * the matching list-view message, so OnCreateControl can replay them once the native window
 * exists. WndProc takes the draw and notify messages the list sends to this parent and turns them
 * into painting and into the ColumnClick, SelectedIndexChanged and double-click events. Subclasses
 * override GetItemText to supply data and set ItemCount when the data changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using Galtaza.OwnerDataListView.Win32;
using ListViewItemStates = Galtaza.OwnerDataListView.Win32.ListViewItemStates;

namespace Galtaza.OwnerDataListView
{
	public class OwnerDataListViewEx : System.Windows.Forms.Control
	{
		/// <summary>
		/// Native column formats, chosen in AddColumn to match the HorizontalAlignment given.
		/// </summary>
		private const int LVCFMT_LEFT = 0;
		private const int LVCFMT_RIGHT = 1;
		private const int LVCFMT_CENTER = 2;

		private NativeWindow NativeListView = new NativeListViewWnd();
		private int _ItemCount = 0;
		private Color _BkColor = SystemColors.Info;
		/// <summary>
		/// -1 means no row is selected.
		/// </summary>
		private int _SelectedItem = -1;
		/// <summary>
		/// Index at which AddColumn inserts the next column. It is also the number of columns
		/// OnDrawItem paints.
		/// </summary>
		private int _ColumnCount = 0;
		private int _CurrentColumn = 0;
		/// <summary>
		/// Used by OnChar to decide whether a key continues the type-ahead text or starts new text.
		/// </summary>
		private DateTime _LastKeyPressedTime = DateTime.Now;
		private ImageList _ImageList = null;
		/// <summary>
		/// One StringFormat per column, kept in insertion order and looked up by column index when
		/// drawing.
		/// </summary>
		private ArrayList _StringFormats = new ArrayList();

		protected override void OnCreateControl()
		{
			CreateParams cp = new CreateParams();
			cp.ClassName = "SysListView32";
			cp.Style = unchecked(
				unchecked((int)0x10000000) | //WS_VISIBLE			0x10000000
				unchecked((int)0x40000000) | //WS_CHILD			0x40000000
				unchecked((int)0x00001000) | //LVS_OWNERDATA		0x00001000
				unchecked((int)0x00000400) | //LVS_OWNERDRAWFIXED	0x00000400
				unchecked((int)0x00000001) | //LVS_REPORT			0x00000001
				unchecked((int)0x00000004) | //LVS_SINGLESEL		0x00000004
				unchecked((int)0x00000008)   //LVS_SHOWSELALWAYS	0x00000008
				);

			// Setup parent & size info
			cp.Parent = this.Handle;
			cp.Width = this.Width;
			cp.Height = this.Height;

			// The native list becomes a child of this control's window and takes its current size.
			this.NativeListView.CreateHandle(cp);

			// Re-assigning each property sends its stored value to the newly created list, so
			// settings made before creation take effect.
			this.ImageList = _ImageList;
			this.ItemCount = _ItemCount;
			this.BkColor = _BkColor;
			this.SelectedItem = _SelectedItem;
		}

		protected override void OnResize(EventArgs e)
		{
			// Keeps the native list filling this control's whole client area.
			NativeMethods.MoveWindow(this.NativeListView.Handle, 0, 0, this.Width, this.Height, true);
			base.OnResize(e);
		}

		public ImageList ImageList
		{
			get { return _ImageList; }
			set
			{
				_ImageList = value;
				// A wParam of 1 sets the small image list used in report view. Passing a null list
				// sends a zero handle.
				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.SETIMAGELIST, new IntPtr(1), _ImageList == null ? new IntPtr(0) : _ImageList.Handle);
			}
		}

		public void AddColumn(string ColumnHeader, int Width)
		{
			this.AddColumn(ColumnHeader, Width, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Inserts the column at index _ColumnCount and then increments it. The header text is
		/// copied to unmanaged ANSI memory for the message and freed right after.
		/// </summary>
		public void AddColumn(string ColumnHeader, int Width, HorizontalAlignment Aligment)
		{
			LVCOLUMN lvc;
			lvc = new LVCOLUMN();
			lvc.mask = (uint)(LVCF.FMT | LVCF.WIDTH | LVCF.TEXT);

			lvc.pszText = Marshal.StringToHGlobalAnsi(ColumnHeader);
			lvc.cx = Width;

			StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);

			switch (Aligment)
			{
				case HorizontalAlignment.Left:
					lvc.fmt = LVCFMT_LEFT;
					sf.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					lvc.fmt = LVCFMT_RIGHT;
					sf.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					lvc.fmt = LVCFMT_CENTER;
					sf.Alignment = StringAlignment.Center;
					break;
			}
			NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.INSERTCOLUMN, new IntPtr(_ColumnCount++), ref lvc);
			Marshal.FreeHGlobal(lvc.pszText);
			sf.Trimming = StringTrimming.EllipsisCharacter;
			this._StringFormats.Add(sf);
		}

		public Color BkColor
		{
			get
			{
				return this._BkColor;
			}
			set
			{
				// The colour is kept as given, so OnCreateControl can apply it again. The list takes
				// it in COLORREF layout 0x00BBGGRR: for example, R=255, G=0, B=0 gives 0x000000FF.
				_BkColor = value;
				IntPtr nColorRef = new IntPtr(Color.FromArgb(0, value.B, value.G, value.R).ToArgb());
				// The area behind each row's text gets the same colour as the empty list area.
				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.SETBKCOLOR, new IntPtr(0), nColorRef);
				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.SETTEXTBKCOLOR, new IntPtr(0), nColorRef);
			}
		}

		public int ItemCount
		{
			get
			{
				return _ItemCount;
			}
			set
			{
				_ItemCount = value;
				//Make sure the selected item is in range
				if (_SelectedItem >= _ItemCount) _SelectedItem = _ItemCount - 1;
				// Before the window exists the count is only stored, and OnCreateControl sends it
				// later.
				if (!Created) return;

				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.SETITEMCOUNT, new IntPtr(value), new IntPtr(2));

				// Causes an owner-drawn by client refresh !!!
				this.Invalidate();
			}
		}

		protected override void WndProc(ref Message message)
		{
			switch (message.Msg)
			{
				// The list sends DRAWITEM to this parent for every visible row because of its
				// owner-draw style.
				case (int)WindowsMessages.DRAWITEM:
					DRAWITEMSTRUCT dis = (DRAWITEMSTRUCT)message.GetLParam(typeof(DRAWITEMSTRUCT));

					this.OnDrawItem(dis);

					//this tells system DrawItem have been handled!
					message.Result = new IntPtr(1);

					return;

				case (int)WindowsMessages.NOTIFY:
					// The header is read first to learn the notification code, and then lParam is
					// read again as the structure that code uses.
					NMHDR nmHdr = (NMHDR)message.GetLParam(typeof(NMHDR));

					switch ((LVN)nmHdr.code)
					{
						case LVN.KEYDOWN:
							this.OnKeyDown((LVKEYDOWN)message.GetLParam(typeof(LVKEYDOWN)));
							break;
						case LVN.COLUMNCLICK:
							this.OnColumnClick((NMLISTVIEW)message.GetLParam(typeof(NMLISTVIEW)));
							break;
						case LVN.ITEMCHANGED:
							// ITEMCHANGED arrives for any state change, and OnItemClick keeps only
							// changes that select a row.
							this.OnItemClick((NMLISTVIEW)message.GetLParam(typeof(NMLISTVIEW)));
							break;
					}
					break;

				case (int)WindowsMessages.CHAR:
					this.OnChar((char)(int)message.WParam);
					break;

				case (int)WindowsMessages.RBUTTONDBLCLK:
					this.OnRButtonDblClick();
					break;

				case (int)WindowsMessages.LBUTTONDBLCLK:
					this.OnLButtonDblClick();
					break;

				case (int)WindowsMessages.GETDLGCODE:
					//ask for the arrow keys
					message.Result = new IntPtr(1);
					return;

				// Focus messages raise the managed focus events directly and return without
				// calling the base handler.
				case (int)WindowsMessages.SETFOCUS:

					this.OnGotFocus(null);
					this.OnEnter(null);

					message.Result = new IntPtr(1);
					return;

				case (int)WindowsMessages.KILLFOCUS:
					this.OnLeave(null);
					this.OnLostFocus(null);
					return;

				// Ignored, so row height stays as the list chooses it.
				case (int)WindowsMessages.MEASUREITEM:
					return;
			}

			base.WndProc(ref message);
		}

		private void OnChar(char c)
		{
			// Keys less than 200 ms apart build up Text, and a longer pause starts it over. For
			// example, 'a' then 'b' 100 ms later gives "ab", and 'c' after a 300 ms pause gives
			// "c".
			Text = DateTime.Now - this._LastKeyPressedTime > TimeSpan.FromMilliseconds(200d) ? c.ToString() : Text + c.ToString();

			this._LastKeyPressedTime = DateTime.Now;
		}

		private void OnColumnClick(NMLISTVIEW nmlv)
		{
			// The column is recorded even when the list is empty, but ColumnClick is raised only
			// when there are rows.
			_CurrentColumn = nmlv.iSubItem;
			if (this.ItemCount == 0) return;
			this.OnColumnClick();
		}

		private void OnItemClick(NMLISTVIEW nmlv)
		{
			// If it was a selection that changed
			if ((nmlv.uNewState & (int)ListViewItemStates.SELECTED) != 0)
			{
				this._SelectedItem = nmlv.iItem;
				this.OnSelectedIndexChanged();
			}
		}

		private void OnDrawItem(DRAWITEMSTRUCT dis)
		{
			Graphics g = Graphics.FromHdc(dis.hDC);

			Rectangle rcMe = new Rectangle(dis.rcItem.left, dis.rcItem.top, dis.rcItem.right - dis.rcItem.left, (int)g.VisibleClipBounds.Width);

			// Get the height of the font for the text output, and set the height of rectangle for drawing
			using (Font oFont = Font.FromHdc(dis.hDC))
				rcMe.Height = (int)g.MeasureString("gG", oFont).Height;

			string[] Texts;
			Int32 iImg;

			// The texts are expected to hold one string per column, because each is indexed up to
			// _ColumnCount - 1.
			GetItemText(dis.itemID, out Texts, out iImg);

			// An image index of -1 means no image. Otherwise the image is drawn at the row's left,
			// and the text area starts at the image's width.
			if (_ImageList != null && iImg != -1)
			{
				g.DrawImage(_ImageList.Images[iImg], rcMe.Left, rcMe.Top);
				rcMe.X = _ImageList.ImageSize.Width;
				rcMe.Width = rcMe.Width - _ImageList.ImageSize.Width;
			}

			// Unselected rows use the Info brushes, and selected rows use the highlight brushes.
			Brush bkBrush = SystemBrushes.Info, fgBrush = SystemBrushes.ControlText;

			if ((dis.itemState & (int)ODS.SELECTED) != 0)
			{
				fgBrush = SystemBrushes.HighlightText;
				bkBrush = SystemBrushes.Highlight;
			}
			g.FillRectangle(bkBrush, rcMe);

			IntPtr pWidth = NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.GETCOLUMNWIDTH, new IntPtr(0), new IntPtr(0));
			int Width = pWidth.ToInt32();

			// The first column's text fits inside that column with a 2-pixel margin. For example,
			// a 100-pixel column with a 16-pixel image leaves 82 pixels.
			rcMe.Width = Width - rcMe.X - 2;

			g.DrawString(Texts[0], this.Font, fgBrush, rcMe, (StringFormat)_StringFormats[0]);

			// Column i starts 2 pixels past the sum of the widths of columns 0 to i-1 and loses 4
			// pixels of margin. For example, with widths 100 and 80, column 1 starts at x = 102
			// and is 76 pixels wide.
			RectangleF subc = new RectangleF(2, rcMe.Top, 0, rcMe.Height);
			for (Int32 i = 1; i < _ColumnCount; i++)
			{
				pWidth = NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.GETCOLUMNWIDTH, new IntPtr(i - 1), new IntPtr(0));
				subc.X += pWidth.ToInt32();

				pWidth = NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.GETCOLUMNWIDTH, new IntPtr(i), new IntPtr(0));
				subc.Width = pWidth.ToInt32() - 4;

				g.DrawString(Texts[i], this.Font, fgBrush, subc, (StringFormat)_StringFormats[i]);
			}
			// Only the Graphics wrapper is disposed. The device context comes from the list's draw
			// message.
			g.Dispose();
		}

		/// <summary>
		/// Occurs when a column header is clicked
		/// </summary>
		public event EventHandler ColumnClick;

		/// <summary>
		/// Occurs when the selected item in the list view is changed.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Occurs when the left mouse button is double-clicked.
		/// </summary>
		public event EventHandler LButtonDblClick;

		/// <summary>
		/// Occurs when the right mouse button is double-clicked.
		/// </summary>
		public event EventHandler RButtonDblClick;

		/// <summary>
		/// The item being painted.
		/// </summary>
		/// <param name="iItem">Item being painted. The remaining arguments returned in Texts and IconIndex</param>
		public virtual void GetItemText(uint iItem, out string[] Texts, out int Image)
		{
			// The base version supplies no texts. Subclasses override it to fill one string per
			// column and an image index.
			Texts = null;
			Image = 0;
		}

		private void OnKeyDown(LVKEYDOWN lvkd)
		{
			this.OnKeyDown(new KeyEventArgs((Keys)lvkd.wVKey));
		}

		protected virtual void OnColumnClick()
		{
			if (ColumnClick != null) ColumnClick(this, null);
		}

		protected virtual void OnSelectedIndexChanged()
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, null);
		}

		protected virtual void OnLButtonDblClick()
		{
			if (LButtonDblClick != null) LButtonDblClick(this, null);
		}

		protected virtual void OnRButtonDblClick()
		{
			if (RButtonDblClick != null) RButtonDblClick(this, null);
		}

		/// <summary>
		/// Clears the selection.
		/// </summary>
		public void ClearSelection()
		{
			this.SelectedItem = -1;
		}

		/// <summary>
		/// Gets or sets the index of the selected item.
		/// </summary>
		public int SelectedItem
		{
			get
			{
				return this._SelectedItem;
			}
			set
			{
				LVITEM lvi;
				lvi = new LVITEM();

				// Clamps the index the same way ItemCount does. For example, 7 with 5 rows becomes
				// 4, and any negative value becomes -1.
				if (value >= _ItemCount) value = _ItemCount - 1;
				if (value < 0) value = -1;

				lvi.stateMask = (uint)(ListViewItemStates.SELECTED | ListViewItemStates.FOCUSED);
				// Sets both the selected and focused states on the row, or clears them when the
				// value is -1, which the list applies to every row.
				lvi.state = value != -1 ? lvi.stateMask : 0;
				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.SETITEMSTATE, new IntPtr(value), ref lvi);
				// Scrolls the chosen row into view, or row 0 when nothing is selected.
				NativeMethods.SendMessage(this.NativeListView.Handle, (uint)LVM.ENSUREVISIBLE, new IntPtr(Math.Max(value, 0)), new IntPtr(0));
				_SelectedItem = value;
				// Raised here on every set, in addition to any notification the list sends for the
				// same change.
				this.OnSelectedIndexChanged();
			}
		}

		/// <summary>
		/// Index of the column header clicked last, for use by subclasses.
		/// </summary>
		protected int CurrentColumn
		{
			get { return this._CurrentColumn; }
			set { this._CurrentColumn = value; }
		}

		/// <summary>
		/// Sets input focus to the control.
		/// </summary>
		public new bool Focus()
		{
			// Focus goes to the native list window, and the method reports success without
			// checking the result.
			NativeMethods.SetFocus(this.NativeListView.Handle);
			return true;
		}
	}
}
