namespace Galtaza.TabControl {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;

	public delegate void TabChangeEventHandler(object sender, TabChangeEventArgs e);
	public delegate void SBClickEventHandler(object sender, SBClickEventArgs e);

	/// <summary>
	/// A strip of tabs along the top or the bottom edge of the control
	/// </summary>
	public class TabCtl : System.Windows.Forms.Control
	{
		// Attributes
		internal TabStyle m_nTabStyle = TabStyle.VisualStudio; // Style given to the tabs
		internal TabDirection m_nDirection = TabDirection.Top; // Edge the tabs are shown along
		internal ImageList m_ImageList = null; // Images of the tabs
		internal ImageList m_HotImageList = null; // Images of the tabs when they are hot
		private Tabs m_oTabs = null; // The tab collection
		private Tab m_oActiveTab = null; // The active tab
		private Tab m_oHotTab = null; // The tab under the mouse pointer
		private int m_nScroll = 0; // Visible tabs scrolled out of the strip on the left
		private bool m_bScrollButtons = false; // Are the scroll buttons shown
		private int m_nTabY = 0; // Y position of the tabs
		private int m_nTabHeight = 0; // Height of the tabs
		private const int m_nSBWidth = 16; // Width of a scroll button

		// Events
		public event TabChangeEventHandler TabChange;
		public event SBClickEventHandler SBClick;

		public TabCtl()
		{
			m_oTabs = new Tabs(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		[Category("Behavior"), Editor(typeof(TabsCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Tabs Tabs
		{
			get
			{
				return m_oTabs;
			}
		}

		[Category("Appearance"), DefaultValue(TabStyle.VisualStudio)]
		public TabStyle TabStyle
		{
			// The style of every tab, also of those added later
			get
			{
				return m_nTabStyle;
			}
			set
			{
				m_nTabStyle = value;
				m_oTabs.UpdateStyle(value);
				UpdateLayout();
			}
		}

		[Category("Appearance"), DefaultValue(TabDirection.Top)]
		public TabDirection Direction
		{
			get
			{
				return m_nDirection;
			}
			set
			{
				m_nDirection = value;
				m_oTabs.UpdateDirection();
				UpdateLayout();
			}
		}

		[Category("Appearance"), DefaultValue(null)]
		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				m_ImageList = value;
				SizesChanged();
			}
		}

		[Category("Appearance"), DefaultValue(null)]
		public ImageList HotImageList
		{
			get
			{
				return m_HotImageList;
			}
			set
			{
				m_HotImageList = value;
				SizesChanged();
			}
		}

		[Browsable(false)]
		public Tab ActiveTab
		{
			get
			{
				return m_oActiveTab;
			}
			set
			{
				if(value == m_oActiveTab)
					return;

				if(value != null && value.m_oParent != this)
					throw new ArgumentException("Tab is not a member of this control.");

				TabChangeEventArgs e = new TabChangeEventArgs(m_oActiveTab, value);
				OnTabChange(e);
				if(e.Cancel)
					return;

				if(m_oActiveTab != null)
					m_oActiveTab.DisableState(TabState.Active);
				if(value != null)
					value.EnableState(TabState.Active);

				m_oActiveTab = value;
				Invalidate();
			}
		}
		#endregion

		#region Events
		protected virtual void OnTabChange(TabChangeEventArgs e)
		{
			if(TabChange != null)
				TabChange(this, e);
		}

		protected virtual void OnSBClick(SBClickEventArgs e)
		{
			if(SBClick != null)
				SBClick(this, e);
		}
		#endregion

		#region Notifications from the tabs
		internal void TabsChanged()
		{
			// A removed tab is neither active nor hot any more
			if(m_oActiveTab != null && m_oActiveTab.m_oParent != this)
			{
				m_oActiveTab.DisableState(TabState.Active);
				m_oActiveTab = null;
			}

			if(m_oHotTab != null && m_oHotTab.m_oParent != this)
				SetHotTab(null);

			UpdateLayout();
		}

		internal void TabChanged(Tab oTab, string sProperty, bool bSizeChanged)
		{
			if(bSizeChanged)
				UpdateLayout();
			else
				Invalidate();
		}

		private void SizesChanged()
		{
			// The images and the font change the size of every tab
			foreach(Tab oTab in m_oTabs)
				oTab.m_bSizeChanged = true;

			UpdateLayout();
		}
		#endregion

		#region Layout & Painting
		private void UpdateLayout()
		{
			m_nTabHeight = Font.Height + 6;
			m_nTabY = (m_nDirection == TabDirection.Top ? 0 : ClientSize.Height - m_nTabHeight);

			// Scroll buttons show when the visible tabs don't fit the width
			int nVisible = 0, nTotal = 0;
			foreach(Tab oTab in m_oTabs)
			{
				if(!oTab.Visible)
					continue;

				nVisible++;
				nTotal += oTab.RealWidth;
			}

			m_bScrollButtons = nTotal > ClientSize.Width;
			if(!m_bScrollButtons)
				m_nScroll = 0;

			m_nScroll = Math.Max(0, Math.Min(m_nScroll, nVisible - 1));
			int nRight = ClientSize.Width - (m_bScrollButtons ? m_nSBWidth * 2 : 0);

			// Visible tabs side by side; hidden and scrolled out tabs stay invisible
			int nX = 0, i = 0;
			foreach(Tab oTab in m_oTabs)
			{
				// Hiding clears the tab's position, so Update rebuilds its region at its new size
				oTab.UpdateState(oTab.State | TabState.Invisible);
				if(!oTab.Visible || i++ < m_nScroll || nX >= nRight)
					continue;

				oTab.Update(nX, m_nTabY, m_nTabHeight, -1, oTab.State & ~TabState.Invisible);
				nX += oTab.RealWidth;
			}

			Invalidate();
		}

		private Rectangle SBRect(SB nSB)
		{
			return new Rectangle(ClientSize.Width - m_nSBWidth * (nSB == SB.Left ? 2 : 1), m_nTabY, m_nSBWidth, m_nTabHeight);
		}

		protected override void OnResize(EventArgs e)
		{
			UpdateLayout();
			base.OnResize(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			SizesChanged();
			base.OnFontChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The active tab is painted last, so that its borders lie on top
			foreach(Tab oTab in m_oTabs)
			{
				if(oTab != m_oActiveTab)
					PaintTab(oTab, e.Graphics);
			}

			if(m_oActiveTab != null)
				PaintTab(m_oActiveTab, e.Graphics);

			if(m_bScrollButtons)
			{
				ControlPaint.DrawScrollButton(e.Graphics, SBRect(SB.Left), ScrollButton.Left, ButtonState.Normal);
				ControlPaint.DrawScrollButton(e.Graphics, SBRect(SB.Right), ScrollButton.Right, ButtonState.Normal);
			}

			base.OnPaint(e);
		}

		private void PaintTab(Tab oTab, Graphics g)
		{
			// Only laid out tabs have a region
			if(oTab.Region == null)
				return;

			oTab.DrawTab(g);
			oTab.OnDrawBorders(g);
		}
		#endregion

		#region Mouse
		private Tab TabAt(int X, int Y)
		{
			// The scroll buttons lie over the tabs
			if(m_bScrollButtons && X >= SBRect(SB.Left).X)
				return null;

			// The active tab lies on top
			if(m_oActiveTab != null && m_oActiveTab.HitTest(X, Y))
				return m_oActiveTab;

			foreach(Tab oTab in m_oTabs)
			{
				if(oTab.HitTest(X, Y))
					return oTab;
			}

			return null;
		}

		private void SetHotTab(Tab oTab)
		{
			if(oTab == m_oHotTab)
				return;

			if(m_oHotTab != null)
				m_oHotTab.DisableState(TabState.Hot);
			if(oTab != null)
				oTab.EnableState(TabState.Hot);

			m_oHotTab = oTab;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			SetHotTab(TabAt(e.X, e.Y));
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			SetHotTab(null);
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				if(m_bScrollButtons && SBRect(SB.Left).Contains(e.X, e.Y))
					ScrollClick(SB.Left);
				else if(m_bScrollButtons && SBRect(SB.Right).Contains(e.X, e.Y))
					ScrollClick(SB.Right);
				else
				{
					Tab oTab = TabAt(e.X, e.Y);
					if(oTab != null)
						ActiveTab = oTab;
				}
			}

			base.OnMouseDown(e);
		}

		private void ScrollClick(SB nSB)
		{
			SBClickEventArgs e = new SBClickEventArgs(nSB);
			OnSBClick(e);
			if(e.Cancel)
				return;

			m_nScroll += (nSB == SB.Left ? -1 : 1);
			UpdateLayout();
		}
		#endregion
	}
}
