/*
 * Shows four Excel-style tabs over a label and reopens on the tab chosen last. The static
 * ConfigurationSettings are pointed at an encrypted TabDemo.config in the program folder, and the
 * saved index is read from UserAppSettings. Every TabChange both labels the page and writes the
 * new index back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galtaza.Configuration;
using Galtaza.TabControl;

namespace Galtaza.Examples
{
	/// <summary>
	/// A window with a tab strip that opens on the tab that was active last time, kept in an
	/// encrypted settings file beside the program.
	/// </summary>
	public class TabDemo : Form
	{
		private TabCtl m_oTabs = new TabCtl();
		private Label m_oPage = new Label();

		public TabDemo()
		{
			Text = "Galtaza tabs";
			ClientSize = new Size(420, 200);
			m_oTabs.Dock = DockStyle.Top;
			m_oTabs.Height = 24;
			m_oTabs.TabStyle = TabStyle.Excel;
			foreach(string sText in new string[] { "General", "Files", "Network", "About" })
				m_oTabs.Tabs.Add(new Tab(sText));
			m_oPage.Dock = DockStyle.Fill;
			m_oPage.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(m_oPage);
			Controls.Add(m_oTabs);

			ConfigurationSettings.ConfigFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TabDemo.config");
			ConfigurationSettings.CryptoKey = "TabDemo";
			// Hooked before ActiveTab is set, so the first activation, from no tab to the restored
			// one, also fills the label.
			m_oTabs.TabChange += new TabChangeEventHandler(OnTabChange);
			string sLast = ConfigurationSettings.UserAppSettings["LastTab"];
			m_oTabs.ActiveTab = m_oTabs.Tabs[sLast == null ? 0 : int.Parse(sLast)];
		}

		private void OnTabChange(object sender, TabChangeEventArgs e)
		{
			m_oPage.Text = e.Tab.Text + " page";
			ConfigurationSettings.UserAppSettings["LastTab"] = e.Tab.Index.ToString();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new TabDemo());
		}
	}
}
