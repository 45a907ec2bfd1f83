/*
 * Holds the settings of one band: its name, security string, colours, image lists, icon view, and
 * either a hosted control or a collection of items, depending on which constructor built it.
 * Setting IconView raises IconViewChanged so a listener can react. The other setters only store
 * their values and notify no one.
 */
using System.Drawing;
using System.Windows.Forms;
using Galtaza.Outlookbar.Win32;

namespace Galtaza.Outlookbar
{
	public class OutlookBarBand
	{
		public event OutlookBarIconViewChangedHandler IconViewChanged;

		private string			name;
		private Control			childControl			= null;
		private ImageList		smallImageList			= null;
		private ImageList		largeImageList			= null;
		private OutlookBarItemCollection	items		= null;
		private Color			background				= ColorUtil.VSNetControlColor;
		private Color			textColor				= SystemColors.ControlText;
		private IconView		iconView				= IconView.Large;
		public readonly string	Security;
		public object			Tag						= null;

		/// <summary>
		/// Builds a band that hosts a control. Items stays null, so callers of Items must handle
		/// null for such bands.
		/// </summary>
		public OutlookBarBand(string Name, string Security, Control childControl)
		{
			this.name = Name;
			this.Security = Security;
			this.childControl = childControl;
		}

		/// <summary>
		/// Builds a band that holds items. ChildControl stays null, and the item collection starts
		/// empty.
		/// </summary>
		public OutlookBarBand(string Name, string Security)
		{
			this.name = Name;
			this.items = new OutlookBarItemCollection();
			this.Security = Security;
		}

		private void FireIconViewChanged()
		{
			// With no subscribers the event is skipped, so setting IconView before anyone listens
			// is harmless.
			if(IconViewChanged != null)
			{
				IconViewChanged(this);
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public Control ChildControl
		{
			get
			{
				return childControl;
			}
		}

		public ImageList SmallImageList
		{
			get
			{
				return smallImageList;
			}
			set
			{
				smallImageList = value;
			}
		}

		public ImageList LargeImageList
		{
			get
			{
				return largeImageList;
			}
			set
			{
				largeImageList = value;
			}
		}

		public Color Background
		{
			get
			{
				return background;
			}
			set
			{
				background = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
			}
		}

		public OutlookBarItemCollection Items
		{
			get
			{
				return items;
			}
		}

		public IconView IconView
		{
			get
			{
				return iconView;
			}
			set
			{
				iconView = value;
				// Fires on every set, even when the new value equals the old one.
				FireIconViewChanged();
			}
		}
	}
}
