/*
 * Checks TabCtl on a 400 by 60 control in a shown form, built anew for each test and disposed
 * after it. Mouse calls the protected handlers by reflection with left-button arguments, and
 * Middle aims at a tab's centre. AssertStrip checks that the tabs sit in collection order, carry a
 * matching Index and lie edge to edge from X 0. The nested Designer stands in for the designer
 * host when the Tabs collection editor runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Galtaza.TabControl;
using Xunit;

namespace Galtaza.Tests
{
	public class TabCtlTests : IDisposable
	{
		private Form m_oForm = new Form();
		private TabCtl m_oCtl = new TabCtl();

		public TabCtlTests()
		{
			m_oCtl.Size = new Size(400, 60);
			m_oForm.Controls.Add(m_oCtl);
			m_oForm.Show();
		}

		public void Dispose()
		{
			m_oForm.Dispose();
		}

		/// <summary>
		/// Hands the control a mouse event, as the window system does.
		/// </summary>
		private void Mouse(string sHandler, Point pos)
		{
			// The overrides are declared on TabCtl, so NonPublic | Instance finds them by name.
			MethodInfo oHandler = typeof(TabCtl).GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance);
			oHandler.Invoke(m_oCtl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0) });
		}

		private static Point Middle(Tab oTab)
		{
			return new Point(oTab.X + oTab.RealWidth / 2, oTab.Y + oTab.Height / 2);
		}

		/// <summary>
		/// The tabs are the control's, in this order, side by side from the left edge.
		/// </summary>
		private void AssertStrip(params Tab[] aTabs)
		{
			Assert.Equal(aTabs, m_oCtl.Tabs.All);
			int nX = 0;
			for(int i = 0; i < aTabs.Length; i++)
			{
				Assert.Equal(i, aTabs[i].Index);
				Assert.False(aTabs[i].IsInvisible);
				// Each X is the sum of the widths before it: widths 50 and 40 would give X 0, 50
				// and 90.
				Assert.Equal(nX, aTabs[i].X);
				nX += aTabs[i].RealWidth;
			}
		}

		[Fact]
		public void AddAppendInsertAndAllFillTheStrip()
		{
			Tab oOne = new Tab("One");
			Assert.Equal(0, m_oCtl.Tabs.Add(oOne));
			Tab oTwo = m_oCtl.Tabs.Append();
			Tab oZero = new Tab("Zero and more");
			// Insert at 0 returns 0 and pushes the others one place right.
			Assert.Equal(0, m_oCtl.Tabs.Insert(0, oZero));
			AssertStrip(oZero, oOne, oTwo);
			Assert.True(oZero.RealWidth > oOne.RealWidth);

			m_oCtl.Tabs.All = new Tab[] { oTwo, oZero };
			AssertStrip(oTwo, oZero);
			// Assigning All replaces the contents, and the dropped tab loses its Parent.
			Assert.Null(oOne.Parent);
		}

		[Fact]
		public void StyleAndDirectionReachEveryTab()
		{
			Tab oFirst = m_oCtl.Tabs.Append();
			m_oCtl.TabStyle = TabStyle.Excel;
			Tab oLater = m_oCtl.Tabs.Append();
			Assert.Equal(TabStyle.Excel, oFirst.Style);
			Assert.Equal(7, oLater.Slope);

			m_oCtl.TabStyle = TabStyle.InterDev;
			Assert.Equal(Color.DarkGray, oFirst.BackColor);
			Assert.Equal(Color.DarkGray, oLater.BackColor);
			m_oCtl.TabStyle = TabStyle.VisualStudio;
			Assert.Equal(0, oLater.Slope);

			m_oCtl.TabStyle = TabStyle.Excel;
			m_oCtl.Direction = TabDirection.Bottom;
			Tab oBottom = m_oCtl.Tabs.Append();
			foreach(Tab oTab in new Tab[] { oFirst, oBottom })
			{
				// UpdateLayout puts bottom tabs at ClientSize.Height minus (Font.Height + 6); a
				// 13-pixel font would give 60 - 19 = 41.
				Assert.Equal(m_oCtl.ClientSize.Height - oTab.Height, oTab.Y);
				// The active border colours swap with the direction: a dark outer top and a white
				// outer bottom.
				Assert.Equal(Color.DarkGray, oTab.ActiveBorderColor(TabBorders.TopOuter));
				Assert.Equal(Color.White, oTab.ActiveBorderColor(TabBorders.BottomOuter));
			}
		}

		[Fact]
		public void ClickActivatesTheTabUnlessCancelled()
		{
			Tab oOne = m_oCtl.Tabs.Append();
			Tab oTwo = m_oCtl.Tabs.Append();
			ArrayList aChanges = new ArrayList();
			bool bCancel = false;
			m_oCtl.TabChange += delegate(object sender, TabChangeEventArgs e)
			{
				aChanges.Add(e.PrevTab);
				aChanges.Add(e.Tab);
				e.Cancel = bCancel;
			};

			Mouse("OnMouseDown", Middle(oOne));
			Mouse("OnMouseDown", Middle(oTwo));
			// Each change records its previous and new tab: null to oOne, then oOne to oTwo.
			Assert.Equal(new object[] { null, oOne, oOne, oTwo }, aChanges.ToArray());
			Assert.Same(oTwo, m_oCtl.ActiveTab);
			Assert.True(oTwo.IsActive);
			Assert.False(oOne.IsActive);

			bCancel = true;
			Mouse("OnMouseDown", Middle(oOne));
			// The cancelled change leaves ActiveTab and both tabs' Active states as they were.
			Assert.Same(oTwo, m_oCtl.ActiveTab);
			Assert.False(oOne.IsActive);

			// Painted in its state's colours
			Bitmap oBmp = new Bitmap(m_oCtl.Width, m_oCtl.Height);
			m_oCtl.DrawToBitmap(oBmp, new Rectangle(0, 0, oBmp.Width, oBmp.Height));
			// Three pixels in from each tab's left edge and top: the active tab shows
			// ActiveBackColor and the other shows BackColor.
			Assert.Equal(oTwo.ActiveBackColor.ToArgb(), oBmp.GetPixel(oTwo.X + 3, 3).ToArgb());
			Assert.Equal(oOne.BackColor.ToArgb(), oBmp.GetPixel(oOne.X + 3, 3).ToArgb());
		}

		[Fact]
		public void HoverMakesTheTabHot()
		{
			Tab oOne = m_oCtl.Tabs.Append();
			Tab oTwo = m_oCtl.Tabs.Append();

			Mouse("OnMouseMove", Middle(oOne));
			Assert.True(oOne.IsHot);
			Mouse("OnMouseMove", Middle(oTwo));
			Assert.False(oOne.IsHot);
			Assert.True(oTwo.IsHot);

			typeof(TabCtl).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_oCtl, new object[] { EventArgs.Empty });
			Assert.False(oTwo.IsHot);
		}

		[Fact]
		public void ImagesWidenTheTab()
		{
			ImageList oImages = new ImageList();
			oImages.ImageSize = new Size(16, 16);
			Bitmap oRed = new Bitmap(16, 16);
			Graphics.FromImage(oRed).Clear(Color.Red);
			oImages.Images.Add(oRed);
			Tab oTab = m_oCtl.Tabs.Append();
			Tab oHot = m_oCtl.Tabs.Append();
			int nWidth = oTab.RealWidth;

			oTab.ImageIndex = 0;
			m_oCtl.ImageList = oImages;
			// The 16-pixel image widens the tab by exactly 16, and the next tab moves right to
			// follow.
			Assert.Equal(nWidth + 16, oTab.RealWidth);
			Assert.Equal(oTab.RealWidth, oHot.X);

			m_oCtl.ImageList = null;
			m_oCtl.HotImageList = oImages;
			oHot.HotImageIndex = 0;
			Assert.Equal(nWidth, oTab.RealWidth);
			// With only HotImageList set, ImageIndex no longer counts, while HotImageIndex widens
			// oHot by 16 even though the mouse never touched it.
			Assert.Equal(nWidth + 16, oHot.RealWidth);

			// a right image lies inside a tab held narrower than its least width
			m_oCtl.ImageList = oImages;
			oTab.AutoWidth = false;
			oTab.Width = 10;
			oTab.ImageAlign = ContentAlignment.MiddleRight;
			Bitmap oBmp = new Bitmap(m_oCtl.Width, m_oCtl.Height);
			m_oCtl.DrawToBitmap(oBmp, new Rectangle(0, 0, oBmp.Width, oBmp.Height));
			// Red 13 pixels left of the tab's right edge shows the right-aligned image drawn
			// inside RealWidth, although Width was set to 10.
			Assert.Equal(Color.Red.ToArgb(), oBmp.GetPixel(oTab.RealWidth - 13, oTab.Height / 2).ToArgb());
		}

		[Fact]
		public void NewFontResizesTheTabs()
		{
			Tab oMail = m_oCtl.Tabs.Append();
			oMail.Text = "Mail";
			Tab oCalendar = m_oCtl.Tabs.Append();
			oCalendar.Text = "Calendar";
			int nHeight = oMail.Height, nWidth = oMail.RealWidth;

			Font oFont = new Font(FontFamily.GenericSansSerif, 20f);
			// OnFontChanged marks every tab as resized and lays them out again, so both height and
			// width grow.
			m_oCtl.Font = oFont;
			Assert.True(oMail.Height > nHeight);
			Assert.True(oMail.RealWidth > nWidth);
			Assert.Equal(oMail.RealWidth, oCalendar.X);

			// the same as a control that had the font from the start
			TabCtl oOther = new TabCtl();
			oOther.Size = m_oCtl.Size;
			oOther.Font = oFont;
			m_oForm.Controls.Add(oOther);
			Tab oOtherMail = oOther.Tabs.Append();
			oOtherMail.Text = "Mail";
			Assert.Equal(oOtherMail.Height, oMail.Height);
			// A control given the font before its tab matches, so nothing from the old font
			// remains.
			Assert.Equal(oOtherMail.RealWidth, oMail.RealWidth);
		}

		[Fact]
		public void ScrollButtonsBringTheLaterTabsIn()
		{
			m_oCtl.Width = 150;
			Tab[] aTabs = new Tab[6];
			for(int i = 0; i < aTabs.Length; i++)
				aTabs[i] = m_oCtl.Tabs.Append();
			// Six tabs overflow 150 pixels, so the scroll buttons show and any tab starting at or
			// past 150 - 32 = 118 stays invisible.
			Assert.True(aTabs[5].IsInvisible);

			ArrayList aClicks = new ArrayList();
			bool bCancel = true;
			m_oCtl.SBClick += delegate(object sender, SBClickEventArgs e)
			{
				aClicks.Add(e.Button);
				e.Cancel = bCancel;
			};
			Point pRight = new Point(m_oCtl.ClientSize.Width - 8, 5);
			// The right button covers the last 16 pixels and the left button the 16 before them,
			// so Width - 8 and Width - 24 each hit one.
			Point pLeft = new Point(m_oCtl.ClientSize.Width - 24, 5);

			Mouse("OnMouseDown", pRight);
			// The cancelled click is still recorded but does not scroll.
			Assert.False(aTabs[0].IsInvisible);

			bCancel = false;
			for(int i = 0; i < 4; i++)
				Mouse("OnMouseDown", pRight);
			Mouse("OnMouseDown", pLeft);
			Assert.Equal(new object[] { SB.Right, SB.Right, SB.Right, SB.Right, SB.Right, SB.Left }, aClicks.ToArray());
			Assert.True(aTabs[0].IsInvisible);
			// Four rights take the scroll to 4 and the left takes it back to 3, so tabs 0 to 2 are
			// scrolled out and tab 3 starts at X 0.
			Assert.Equal(0, aTabs[3].X);
			Assert.False(aTabs[5].IsInvisible);
			// Scroll button clicks never reach TabAt, so no tab is activated.
			Assert.Null(m_oCtl.ActiveTab);
		}

		[Fact]
		public void IndexAndRemovalKeepTheStripRight()
		{
			Tab oA = m_oCtl.Tabs.Append(), oB = m_oCtl.Tabs.Append(), oC = m_oCtl.Tabs.Append(), oD = m_oCtl.Tabs.Append();
			oB.Text = "B is wider";

			oB.Index = 3;
			AssertStrip(oA, oC, oD, oB);
			m_oCtl.Tabs.Remove(oC);
			AssertStrip(oA, oD, oB);
			Assert.Equal(-1, oC.Index);
			m_oCtl.ActiveTab = oA;
			m_oCtl.Tabs.RemoveAt(0);
			AssertStrip(oD, oB);
			// Removing the active tab clears ActiveTab through TabsChanged.
			Assert.Null(m_oCtl.ActiveTab);

			TabCtl oOther = new TabCtl();
			// xUnit's Throws expects exactly Exception here, not a subtype, while the ActiveTab
			// setter throws ArgumentException.
			Assert.Throws<Exception>(() => oOther.Tabs.Add(oD));
			Assert.Throws<Exception>(() => oOther.Tabs.Remove(oB));
			Assert.Throws<ArgumentException>(() => oOther.ActiveTab = oB);

			m_oCtl.Tabs.Clear();
			Assert.Empty(m_oCtl.Tabs);
			Assert.Null(oD.Parent);
		}

		[Fact]
		public void HiddenTabLeavesNoGapAndGrownTextWidens()
		{
			Tab oA = m_oCtl.Tabs.Append(), oB = m_oCtl.Tabs.Append(), oC = m_oCtl.Tabs.Append();

			oB.Visible = false;
			Assert.True(oB.IsInvisible);
			Assert.Null(oB.Region);
			// UpdateLayout marks the hidden tab invisible without laying it out, so it is left
			// without a region and oC follows oA directly.
			Assert.Equal(oA.RealWidth, oC.X);

			int nWidth = oA.RealWidth;
			oA.Text = "A much longer caption";
			Assert.True(oA.RealWidth > nWidth + 20);
			Assert.Equal(oA.RealWidth, oC.X);
			// The wider tab now covers a point 10 pixels past its old width.
			Assert.True(oA.HitTest(nWidth + 10, oA.Height / 2));

			// laid out again in place, the tab takes the new state
			oA.Update(oA.X, oA.Y, oA.Height, -1, TabState.Hot);
			Assert.True(oA.IsHot);
		}

		/// <summary>
		/// The designer's part: the edited property and the dialog, in which it clicks Add.
		/// </summary>
		private class Designer : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private TabCtl m_oCtl;

			public Designer(TabCtl oCtl)
			{
				m_oCtl = oCtl;
			}

			public object Instance { get { return m_oCtl; } }
			/// <summary>
			/// Its Editor attribute lets GetEditor find the TabsCollectionEditor.
			/// </summary>
			public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(m_oCtl)["Tabs"]; } }
			public IContainer Container { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			/// <summary>
			/// The editor asks for IWindowsFormsEditorService to show its dialog; every other
			/// service is absent.
			/// </summary>
			public object GetService(Type type) { return type == typeof(IWindowsFormsEditorService) ? this : null; }
			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }

			public DialogResult ShowDialog(Form oDialog)
			{
				oDialog.Show();
				foreach(Control oControl in oDialog.Controls)
				{
					// Ampersands are stripped, so a caption with a mnemonic still matches Add.
					if(oControl is Button && oControl.Text.Replace("&", "") == "Add")
						((Button)oControl).PerformClick();
				}
				oDialog.Close();
				return DialogResult.OK;
			}
		}

		[Fact]
		public void CollectionEditorAddsTheNewTabToTheControl()
		{
			Designer oDesigner = new Designer(m_oCtl);
			UITypeEditor oEditor = (UITypeEditor)oDesigner.PropertyDescriptor.GetEditor(typeof(UITypeEditor));

			// The designer stands in as both the context and the service provider.
			oEditor.EditValue(oDesigner, oDesigner, m_oCtl.Tabs);

			Assert.IsType<TabsCollectionEditor>(oEditor);
			Assert.Single(m_oCtl.Tabs);
			Assert.Same(m_oCtl, m_oCtl.Tabs[0].Parent);
		}
	}
}
