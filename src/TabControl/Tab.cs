namespace Galtaza.TabControl {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	
	/// <summary>
	/// Tabs represent one of the tabs in a TabCtl control 
	/// </summary>
	public class Tab : System.ComponentModel.Component
	{
		// Attributes
		protected Rectangle m_ImgArea = new Rectangle(); // Image position and area in a control
		protected Rectangle m_TxArea = new Rectangle(); // Text position and area in a control
		protected string m_sText = "Tab"; // Text of the tab
		protected int m_nX = 0; // X position of the Tab
		protected int m_nY = 0; // Y position of the Tab	
		protected int m_nWidth = 40; // Width of the Tab
		protected int m_nHeight = 0; // Height of the Tab
		protected int m_nImage = -1; // Index of the image
		protected int m_nHotImage = -1; // Index of the image when the tab is hot
		protected short m_nSlope = 0; // Diagonal slope
		protected short m_nBorderSpace = 3; // Space between left and right border of tab and the text
		protected short m_nImgSpace = 0; // Space between text and image
		protected bool m_bAutoWidth = true; // Should the tab control decide the width of the Tab
		protected bool m_bOverlaySlope = false; // Should the text overlay the diagonal slopes 
		protected bool m_bVisible = true; // Tab is visible
		// Styles
		protected Color m_LOColor = Color.Transparent; // Color of the left tab outer border
		protected Color m_LIColor = Color.Transparent; // Color of the left tab inner border
		protected Color m_TOColor = Color.Transparent; // Color of the top tab outer border
		protected Color m_TIColor = Color.Transparent; // Color of the top tab inner border
		protected Color m_ROColor = Color.DarkGray; // Color of the right tab outer border
		protected Color m_RIColor = Color.Transparent; // Color of the right tab inner border
		protected Color m_BOColor = Color.Transparent; // Color of the bottom tab outer border
		protected Color m_BIColor = Color.Transparent; // Color of the bottom tab inner border
		protected Color m_ALOColor = Color.White; // Color of the left tab outer border when the tab is active
		protected Color m_ALIColor = Color.Transparent; // Color of the left tab inner border when the tab is active
		protected Color m_ATOColor = Color.Transparent; // Color of the top tab outer border when the tab is active
		protected Color m_ATIColor = Color.Transparent; // Color of the top tab inner border when the tab is active
		protected Color m_AROColor = Color.Black; // Color of the right tab outer border when the tab is active
		protected Color m_ARIColor = Color.Transparent; // Color of the right tab inner border when the tab is active
		protected Color m_ABOColor = Color.Black; // Color of the bottom tab outer border when the tab is active
		protected Color m_ABIColor = Color.FromArgb(247, 243, 233); // Color of the bottom tab inner border when the tab is active
		protected Color m_BackColor = Color.FromArgb(247, 243, 233); // BackColor of the tab
		protected Color m_HotBackColor = Color.FromArgb(247, 243, 233); // HotBackColor of the tab
		protected Color m_ActiveBackColor = SystemColors.Control; // ActiveBackColor of the tab
		protected Color m_ForeColor = Color.DarkGray; // ForeColor of the tab
		protected Color m_HotForeColor = Color.Blue; // HotForeColor of the tab
		protected Color m_ActiveForeColor = SystemColors.ControlText; // ActiveForeColor of the tab
		// Appearance
		protected Font m_Font = null; // Tab's font
		protected Font m_HotFont = null; // Tab's font when the tab is hot
		protected Font m_ActiveFont = null; // Tab's font when the tab is active
		protected StringFormat m_TextFormat = null; // Text's alignment in the control
		protected TabBorders m_nBorderSides = TabBorders.None; // Tab's border sides
		protected TabBorders m_nABorderSides = TabBorders.All;  // Tab's border sides when the tab is active
		protected TabStyle m_nStyle = TabStyle.None; // The tab's style
		protected ContentAlignment m_nImgAlign = ContentAlignment.MiddleLeft; // Alignment of the image (in the tab)
		
		// Behavior
		internal TabCtl m_oParent = null; // The owner control
		internal int m_nIndex = -1; // Where in the tab collection this tab is
		
		// Members that are only for internal usage and related to size & visibility
		protected int m_nRealWidth = -1; // Tab's real width	
		protected internal bool m_bSizeChanged = true; // Has size changed since last Update() call
		protected Region m_oRgn = null; // Tab's paintable region in the tab client (only set when the tab is visible in the control)
		protected Point[] m_aPoints = null; // Tab's outer corner coordinates
		protected TabState m_nState = TabState.Invisible; // State of the tab
		protected int m_nMinWidth = -1; // Minimum tab width
		protected int m_nMaxWidth = -1; // Maximum tab width
		protected TabDirection m_nDirection = TabDirection.Top;  // Tab display direction
		
		// Members that are suposed to be used in derived classes
		public object Tag = null; // Tag associated with the tab

		#region Constructors & Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public Tab()
		{
			// NoWrap with centring on both axes keeps the text to a single line in the middle of
			// the text area.
			m_TextFormat = new StringFormat(StringFormatFlags.NoWrap);
			m_TextFormat.Alignment = StringAlignment.Center;
			m_TextFormat.LineAlignment = StringAlignment.Center;	
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sText">The text</param>
		public Tab(string sText): this()
		{
			this.m_sText = sText;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sText">The text</param>
		/// <param name="oFont">The font</param>
		public Tab(string sText, Font oFont): this()
		{
			this.m_Font = oFont;
			this.m_sText = sText;
		}
		
		/// <summary>
		/// Destructor
		/// </summary>
		~Tab()
		{	
			// Dispose of fonts
			if(m_ActiveFont != null)
				m_ActiveFont.Dispose();

			if(m_HotFont != null)
				m_HotFont.Dispose();

			if(m_Font != null)		
				m_Font.Dispose();				

			if(m_oRgn != null)
				m_oRgn.Dispose();

			if(m_TextFormat != null)		
				m_TextFormat.Dispose();
			
			m_ActiveFont = null;
			m_HotFont = null;
			m_Font = null;
			m_oRgn = null;
			m_TextFormat = null;
			m_aPoints = null;			
		}
		#endregion

		#region Behavior
		[Category("Behavior"), Browsable(false)]
		public virtual int Index
		{
			// Where in the tab collection this tab is
			get 
			{
				return m_nIndex;
			}
			set
			{
				// Without an owning control, setting the index does nothing.
				if(m_oParent != null)
					m_oParent.Tabs.SetObjectIndex(this, value);
			}
		}
		#endregion

		#region Appearance
		[Category("Appearance"), Bindable(false), DefaultValue(TabStyle.None)]
		public virtual TabStyle Style
		{ 
			// The tab's style
			get
			{
				return m_nStyle;
			}
			set
			{
				if(m_nStyle == value)
					return;
					
				m_nStyle = value;
				UpdateStyle();
				PropertyChange("TabStyle", true);
			}
		}
		
		[Category("Behavior"), Bindable(false), DefaultValue(true)]
		public virtual bool Visible
		{
			get 
			{
				return m_bVisible;
			}
			set
			{
				// This flag is separate from State. The owning control is told through
				// PropertyChange to re-evaluate visibility.
				m_bVisible = value;
				PropertyChange("Visible", true);
			}
		}
		
		[Category("Appearance"), Bindable(false), DefaultValue("Tab")]
		public virtual string Text
		{
			// Text of the tab
			get 
			{
				return m_sText;
			}
			set
			{
				m_sText = value;
				PropertyChange("Text", true);
			}
		}
		
		[Category("Appearance"), Bindable(false), DefaultValue(-1)]
		public virtual int ImageIndex
		{
			// Index of the image
			get 
			{
				return m_nImage;
			}
			set
			{
				m_nImage = value;
				PropertyChange("ImageIndex", true);
			}
		}	
		
		[Category("Appearance"), Bindable(false), DefaultValue(-1)]
		public virtual int HotImageIndex
		{
			// Index of the image when the tab is hot
			get 
			{
				return m_nHotImage;
			}
			set
			{
				m_nHotImage = value;
				PropertyChange("HotImageIndex", true);
			}
		}	
		
		[Category("Appearance"), Bindable(false), DefaultValue(0)]
		public virtual int ImageSpace
		{
			// Space between text and image
			get 
			{
				return m_nImgSpace;
			}
			set
			{
				m_nImgSpace = (short)value;
				PropertyChange("ImageSpace", true);
			}
		}	
		
		[Category("Appearance"), Bindable(false), DefaultValue(ContentAlignment.MiddleLeft)]
		public virtual ContentAlignment ImageAlign
		{
			// Alignment of the image in the tab
			get 
			{
				return m_nImgAlign;
			}
			set
			{
				m_nImgAlign = value;
				PropertyChange("ImageAlign", true);
			}
		}	

		[Category("Appearance"), Bindable(false)]
		public virtual int Width
		{
			// The width of the tab (if AutoWidth is true, then when this get called
			// the tab control will call the Update() function with -1 as maximum width 
			// so it is reccomended to leave it as default
			get 
			{
				// The layout is worked out again on demand when a size-affecting property has
				// changed. A value of -1 keeps the last maximum the control gave.
				if(m_bSizeChanged)
					UpdateAreas(-1);
				
				return m_nWidth;
			}
			set
			{
				// With AutoWidth on, writes are ignored, because the width comes from the layout.
				if(m_bAutoWidth)
					return;
				
				if(value <= 0)
					throw(new ArgumentException("Width must be greater then 0")); 
						
				m_nWidth = (short)value;
				PropertyChange("Width", true);
			}
		}
		
		public bool ShouldPersistWidth()
		{
			// Should the persistence system save the 
			// value of this property
			return ( (!m_bAutoWidth) && (m_nWidth != 40) );
		}
		
		/// <summary>
		/// This only resets the stored width and marks the size as changed. The owning control is
		/// not notified.
		/// </summary>
		public void ResetWidth()
		{
			// Restore default value
			m_nWidth = 40;
			m_bSizeChanged = true;
		}
		
		[Browsable(false)]
		public virtual int RealWidth
		{
			// The width of the tab as laid out, recalculated if the size has changed
			get 
			{
				if(m_bSizeChanged)
					UpdateAreas(-1);
				
				return m_nRealWidth;
			}
		}
		
		[Browsable(false)]
		public virtual int MinWidth
		{
			// Minimum width of the tab
			get 
			{
				return m_nMinWidth;
			}
		}
		
		[Browsable(false)]
		public virtual int MaxWidth
		{
			// Maximum width of the tab
			get 
			{
				return m_nMaxWidth;
			}
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual int Slope
		{
			// The slope of the tab's diagonal sides 
			// negative value means left side will be higher
			// else the right side will be higher
			get 
			{
				return m_nSlope;
			}
			set
			{
				m_nSlope = (short)value;
				PropertyChange("Slope", true);
			}
		}
		
		public bool ShouldPersistSlope()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
				return (m_nSlope != 7);

			return (m_nSlope != 0);
		}
		
		public void ResetSlope()
		{
			// Restore default value
			if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
				this.Slope = 7;
			else
				this.Slope = 0;
		}

		[Category("Appearance"), Bindable(false), DefaultValue(true)]
		public virtual bool AutoWidth
		{
			// Should the tab control decide the width of the Tab
			get 
			{
				return m_bAutoWidth;
			}
			set
			{
				m_bAutoWidth = value;
				// Turning AutoWidth off after an automatic layout keeps the measured width. If the
				// width is still 0, it becomes 25.
				if(m_bAutoWidth)
					m_nWidth = 0;
				else if(m_nWidth == 0)
					m_nWidth = 25;

				PropertyChange("AutoWidth", true);					
			}
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color BackColor
		{
			get 
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
				PropertyChange("BackColor", false);				
			}
		}
		
		public bool ShouldPersistBackColor()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.Excel)
				return (m_BackColor != SystemColors.Control);
			
			if(m_nStyle == TabStyle.InterDev)
				return (m_BackColor != Color.DarkGray);
			
			return (m_BackColor != Color.FromArgb(247, 243, 233));
		}

		public void ResetBackColor()
		{
			// Restore default value
			if(m_nStyle == TabStyle.Excel)
				this.BackColor = SystemColors.Control;
			else if(m_nStyle == TabStyle.InterDev)
				this.BackColor = Color.DarkGray;
			else
				this.BackColor = Color.FromArgb(247, 243, 233);
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color HotBackColor
		{
			get 
			{
				return m_HotBackColor;
			}
			set
			{
				m_HotBackColor = value;	
				PropertyChange("HotBackColor", false);
			}
		}
		
		public bool ShouldPersistHotBackColor()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.Excel)
				return (m_HotBackColor != SystemColors.Control);
			
			if(m_nStyle == TabStyle.InterDev)
				return (m_HotBackColor != Color.DarkGray);
			
			return (m_HotBackColor != Color.FromArgb(247, 243, 233));
		}

		public void ResetHotBackColor()
		{
			// Restore default value
			if(m_nStyle == TabStyle.Excel)
				this.HotBackColor = SystemColors.Control;
			else if(m_nStyle == TabStyle.InterDev)
				this.HotBackColor = Color.DarkGray;
			else
				this.HotBackColor = Color.FromArgb(247, 243, 233);
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color ActiveBackColor
		{
			get 
			{
				return m_ActiveBackColor;
			}
			set
			{
				m_ActiveBackColor = value;	
				PropertyChange("ActiveBackColor", false);							
			}
		}
		
		public bool ShouldPersistActiveBackColor()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
				return (m_ActiveBackColor != Color.White);
			
			return (m_ActiveBackColor != SystemColors.Control);
		}

		public void ResetActiveBackColor()
		{
			// Restore default value
			if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
				this.ActiveBackColor = Color.White;
			else
				this.ActiveBackColor = SystemColors.Control;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color ForeColor
		{
			get 
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;	
				PropertyChange("ForeColor", false);							
			}
		}
		
		public bool ShouldPersistForeColor()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.InterDev)
				return (m_ForeColor != Color.White);
			
			if(m_nStyle == TabStyle.Excel)
				return (m_ForeColor != SystemColors.ControlText);
			
			return (m_ForeColor != Color.DarkGray);
		}

		public void ResetForeColor()
		{
			// Restore default value
			if(m_nStyle == TabStyle.InterDev)
				this.ForeColor = Color.White;
			else if(m_nStyle == TabStyle.Excel)
				this.ForeColor = SystemColors.ControlText;
			else
				this.ForeColor = Color.DarkGray;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color HotForeColor
		{
			get 
			{
				return m_HotForeColor;
			}
			set
			{
				m_HotForeColor = value;	
				PropertyChange("HotForeColor", false);							
			}
		}
		
		public bool ShouldPersistHotForeColor()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.InterDev)
				return (m_HotForeColor != Color.Black);
			
			return (m_HotForeColor != Color.Blue);
		}

		public void ResetHotForeColor()
		{
			// Restore default value
			if(m_nStyle == TabStyle.InterDev)
				this.HotForeColor = Color.Black;
			else
				this.HotForeColor = Color.Blue;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Color ActiveForeColor
		{
			get 
			{
				return m_ActiveForeColor;
			}
			set
			{
				m_ActiveForeColor = value;	
				PropertyChange("ActiveForeColor", false);							
			}
		}
		
		public bool ShouldPersistActiveForeColor()
		{
			// Should the persistence system save the 
			// value of this property
			return (m_ActiveForeColor != SystemColors.ControlText);
		}

		public void ResetActiveForeColor()
		{
			// Restore default value
			this.ActiveForeColor = SystemColors.ControlText;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Font Font
		{
			get 
			{
				return m_Font;
			}
			set
			{
				// The previous font is disposed before it is replaced, because the tab owns the
				// font it holds.
				if(m_Font != null)
					m_Font.Dispose();

				m_Font = value;	
				PropertyChange("Font", true);
			}
		}

		public bool ShouldPersistFont()
		{
			// Should the persistence system save the 
			// value of this property
			return (m_Font != null);
		}
		
		public void ResetFont()
		{
			// Restore default value
			this.Font = null;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Font HotFont
		{
			get 
			{
				return m_HotFont;
			}
			set
			{
				if(m_HotFont != null)
					m_HotFont.Dispose();

				m_HotFont = value;	
				PropertyChange("HotFont", false);			
			}
		}
		
		public bool ShouldPersistHotFont()
		{
			return (m_HotFont != null);
		}
		
		public void ResetHotFont()
		{
			// Restore default value
			this.HotFont = null;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual Font ActiveFont
		{
			get 
			{
				return m_ActiveFont;
			}
			set
			{
				if(m_ActiveFont != null)
					m_ActiveFont.Dispose();
				
				m_ActiveFont = value;	
				PropertyChange("ActiveFont", false);		
			}
		}
		
		public bool ShouldPersistActiveFont()
		{
			// Should the persistence system save the 
			// value of this property
			return (m_ActiveFont != null);
		}

		public void ResetActiveFont()
		{
			// Restore default value
			this.ActiveFont = null;
		}
		
		[Category("Appearance"), Bindable(false)]
		public virtual TabBorders BorderSides
		{
			// Which sides of the tab should be drawn
			get 
			{
				return m_nBorderSides;
			}
			set
			{
				m_nBorderSides = value;
				PropertyChange("BorderSides", false);				
			}
		}
		
		public bool ShouldPersistBorderSides()
		{
			// Should the persistence system save the 
			// value of this property
			if(m_nStyle == TabStyle.InterDev || m_nStyle == TabStyle.Excel)
				return (m_nBorderSides != TabBorders.All);

			return (m_nBorderSides != TabBorders.None);
		}
		
		public void ResetBorderSides()
		{
			// Restore default value
			if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
				this.BorderSides = TabBorders.All;
			else
				this.BorderSides = TabBorders.None;
		}
		
		[Category("Appearance"), Bindable(false), DefaultValue(TabBorders.All)]
		public virtual TabBorders ActiveBorderSides
		{
			// Which sides of the tab should be drawn when the tab is active,
			// sat default to All
			get 
			{
				return m_nABorderSides;
			}
			set
			{
				m_nABorderSides = value;
				PropertyChange("ActiveBorderSides", false);				
			}
		}

		[Category("Appearance"), Bindable(false), DefaultValue(false)]
		public virtual bool OverlaySlope
		{
			// Should the text should overlay the diagonal sides
			get 
			{
				return m_bOverlaySlope;
			}
			set
			{
				m_bOverlaySlope = value;
				PropertyChange("OverlaySlope", true);				
			}
		}

		[Category("Appearance"), Bindable(false), DefaultValue(3)]
		public virtual int BorderSpace
		{
			// Horizontal space between the tab's outer border and the text 
			get 
			{
				return m_nBorderSpace;
			}
			set
			{
				m_nBorderSpace = (short)value;
				PropertyChange("BorderSpace", true);				
			}
		}
		
		[Category("Appearance"), Bindable(false), DefaultValue(null)]
		public virtual StringFormat TextFormat
		{
			get 
			{
				return m_TextFormat;
			}
			set
			{
				// The old format is disposed, so TextFormat must not be shared between tabs.
				if(m_TextFormat != null)
					m_TextFormat.Dispose();

				m_TextFormat = value;	
				PropertyChange("TextFormat", false);								
			}
		}
		
		public virtual void BorderColor(TabBorders nBorder, Color nColor)
		{
			// Set the color of a single border side.
			// For example to set the inner left border: 
			// tab.BorderColor(TabBorders.LeftInner, Color.Black);
			switch ( nBorder ) 
			{
				case TabBorders.LeftOuter:
					this.m_LOColor = nColor;
					break;
				case TabBorders.LeftInner:
					this.m_LIColor = nColor;
					break;
				case TabBorders.TopOuter:
					this.m_TOColor = nColor;
					break;
				case TabBorders.TopInner:
					this.m_TIColor = nColor;
					break;
				case TabBorders.RightOuter:
					this.m_ROColor = nColor;
					break;
				case TabBorders.RightInner:
					this.m_RIColor = nColor;
					break;
				case TabBorders.BottomOuter:
					this.m_BOColor = nColor;
					break;
				case TabBorders.BottomInner:
					this.m_BIColor = nColor;
					break;
				default:
					throw new ArgumentException("Invalid tab border");
			}
			PropertyChange("BorderColor", false);
		}

		public virtual Color BorderColor(TabBorders nBorder)
		{
			// Return the color of a border side
			Color nColor;
			switch ( nBorder ) 
			{
				case TabBorders.LeftOuter:
					nColor = this.m_LOColor;
					break;
				case TabBorders.LeftInner:
					nColor = this.m_LIColor;
					break;
				case TabBorders.TopOuter:
					nColor = this.m_TOColor;
					break;
				case TabBorders.TopInner:
					nColor = this.m_TIColor;
					break;
				case TabBorders.RightOuter:
					nColor = this.m_ROColor;
					break;
				case TabBorders.RightInner:
					nColor = this.m_RIColor;
					break;
				case TabBorders.BottomOuter:
					nColor = this.m_BOColor;
					break;
				case TabBorders.BottomInner:
					nColor = this.m_BIColor;
					break;
				default:								
					throw new ArgumentException("Invalid tab border");
			}
			return nColor;
		}
		
		public virtual void ActiveBorderColor(TabBorders nBorder, Color nColor)
		{
			// Set the color of a single border side when the tab is active,
			// for example to set the inner left border: 
			// tab.ActiveBorderColor(TabBorders.LeftInner, Color.Black);
			switch ( nBorder ) 
			{
				case TabBorders.LeftOuter:
					this.m_ALOColor = nColor;
					break;
				case TabBorders.LeftInner:
					this.m_ALIColor = nColor;
					break;
				case TabBorders.TopOuter:
					this.m_ATOColor = nColor;
					break;
				case TabBorders.TopInner:
					this.m_ATIColor = nColor;
					break;
				case TabBorders.RightOuter:
					this.m_AROColor = nColor;
					break;
				case TabBorders.RightInner:
					this.m_ARIColor = nColor;
					break;
				case TabBorders.BottomOuter:
					this.m_ABOColor = nColor;
					break;
				case TabBorders.BottomInner:
					this.m_ABIColor = nColor;
					break;
				default:
					throw new ArgumentException("Invalid tab border");
			}
			PropertyChange("ActiveBorderColor", false);
		}

		public virtual Color ActiveBorderColor(TabBorders nBorder)
		{
			// Return the color of an active border side (when the tab is active)
			Color nColor;
			switch ( nBorder ) 
			{
				case TabBorders.LeftOuter:
					nColor = this.m_ALOColor;
					break;
				case TabBorders.LeftInner:
					nColor = this.m_ALIColor;
					break;
				case TabBorders.TopOuter:
					nColor = this.m_ATOColor;
					break;
				case TabBorders.TopInner:
					nColor = this.m_ATIColor;
					break;
				case TabBorders.RightOuter:
					nColor = this.m_AROColor;
					break;
				case TabBorders.RightInner:
					nColor = this.m_ARIColor;
					break;
				case TabBorders.BottomOuter:
					nColor = this.m_ABOColor;
					break;
				case TabBorders.BottomInner:
					nColor = this.m_ABIColor;
					break;
				default:								
					throw new ArgumentException("Invalid tab border");
			}
			return nColor;
		}
		#endregion

		#region Predefined Appearance
		[Browsable(false)]
		public virtual TabState State
		{
			// State of the tab
			get 
			{
				return m_nState;
			}
		}
		
		[Browsable(false)]
		public bool IsActive
		{
			// Is the tab active
			get 
			{
				return (m_nState & TabState.Active) == TabState.Active;
			}
		}
		
		[Browsable(false)]
		public bool IsInvisible
		{
			// Is the tab invisible
			get 
			{
				return (m_nState & TabState.Invisible) == TabState.Invisible;
			}
		}
		
		[Browsable(false)]
		public bool IsHot
		{
			// Is the tab hot
			get 
			{
				return (m_nState & TabState.Hot) == TabState.Hot;
			}
		}
		
		[Browsable(false)]
		public bool IsNormal
		{
			// Is the tab in Normal state
			get 
			{
				return m_nState == TabState.Normal;
			}
		}
		
		[Browsable(false)]
		public TabCtl Parent
		{
			// The owner control
			get 
			{
				return m_oParent;
			}
		}
		#endregion

		#region Geometry
		[Browsable(false)]
		public Region Region
		{
			// The tab's paintable region relative to the parent control
			get 
			{
				return m_oRgn;
			}
		}
		
		[Browsable(false)]
		public virtual Point[] Coordinates
		{
			// Outer corner coordinates
			// it can be used along with the Region property
			// or just by itself to do a custom HitTest
			get 
			{
				return m_aPoints;
			}
		}
		
		[Browsable(false)]
		public virtual int X
		{
			get 
			{
				return m_nX;
			}
		}
		
		[Browsable(false)]
		public virtual int Y
		{
			get 
			{
				return m_nY;
			}
		}
		
		[Browsable(false)]
		public virtual int Height
		{
			get 
			{
				return m_nHeight;
			}
		}
		
		[Browsable(false)]
		public virtual Point Location
		{
			// Location of the tab relative to the parent control
			get 
			{
				return new Point(m_nX, m_nY);
			}
		}
		
		[Browsable(false)]
		public virtual Size Size
		{
			// Dimensions of the tab
			get 
			{
				return new Size(m_nWidth, m_nHeight);
			}
		}
		#endregion

		#region Updating & Visibility
		public virtual bool HitTest(int X, int Y)
		{
			// If m_oRgn is null the tab is invisible
			if(m_oRgn == null)
				return false;
			
			return m_oRgn.IsVisible(X, Y);
		}
		
		public virtual bool HitTest(Point pos)
		{
			// If m_oRgn is null the tab is invisible
			if(m_oRgn == null)
				return false;
			
			return m_oRgn.IsVisible(pos);
		}
		
		protected virtual void PropertyChange(string sProperty, bool bSizeChanged)
		{
			// This function is used to notify the tab collection
			// that a property of the tab has changed however it doesn't 
			// Redraws the tab -this is decided by the caller
			// If a property that can affect the visibility of
			// a tab or (to be exact) a property that affects the size of 
			// the tab is changed the sizeChanged parameter should be set to true
			// this will notify the tab control to re-evaluate the sizes and visibility 
			// of the tabs
			
			if(bSizeChanged)
				this.m_bSizeChanged = true;
			
			if(m_oParent != null)
				m_oParent.TabChanged(this, sProperty, bSizeChanged);
		}
		
		protected virtual void UpdateAreas(int nMaxWidth)
		{
			// This function calcualtes the area of the image (if any) and the text 
			// this function can be overridden in order to customize the layout
			// based on a new property, however if overridden care should be taken
			// to do the following (if used):
			//	* set the size of the tab for auto width to true
			//	* set the minimum width based on all elements related to tab size
			//	* set the real width
			//	* set the image area
			//	* set the text area
			//	* call the base objects function

			if(nMaxWidth != -1)
				m_nMaxWidth = nMaxWidth;
			
			// Text and image Alignment accomplished by calcualting the size
			// of the text area and _aligning_ the image and text

			// Create a temporary device dependant bitmap
			Bitmap oBmp = new Bitmap(1, 1);
			
			// Create a graphics from it
			Graphics g = Graphics.FromImage(oBmp);
			
			// Automatic size change
			int nInnerBorder = (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2 + m_nBorderSpace * 2;
			// This needs m_oParent when the tab has no font of its own, and the image checks below
			// always read m_oParent. So UpdateAreas, and through it Width and RealWidth, may only
			// run once the tab belongs to a control.
			int nTextW = Convert.ToInt32(Math.Ceiling(g.MeasureString(m_sText, m_Font == null ? m_oParent.Font : m_Font).Width)); // width of the text -if there is a text-
			bool bWithImage = (( m_nImage >= 0 && m_oParent.m_ImageList != null) || (m_nHotImage >= 0 && (m_oParent.m_ImageList != null || m_oParent.m_HotImageList != null)) ); // does the tab have an image -if there is an image-
			int nImageH = 0; // height of the image (in the event that an image exists)
			int nImageW = 0; // width of the image (in the event that an image exists)
			if(bWithImage)
			{
				// The image size comes from the normal list when there is one, and from the hot
				// list otherwise. Both lists are assumed to use the same image size.
				ImageList oImgList = m_oParent.m_ImageList == null ? m_oParent.m_HotImageList : m_oParent.m_ImageList;
				nImageH = oImgList.ImageSize.Height;
				nImageW = oImgList.ImageSize.Width;
			}
			bool bCenter = (m_nImgAlign == ContentAlignment.TopCenter || m_nImgAlign == ContentAlignment.MiddleCenter || m_nImgAlign == ContentAlignment.BottomCenter);
			// For a centred image, the image and the text share one column, so the column is as
			// wide as the wider of the two.
			if(bWithImage && bCenter)
				nTextW = Math.Max(nImageW, nTextW);

			// calculate the minimum size for the tab
			this.m_nMinWidth = nInnerBorder + (bWithImage ? nImageW : 5);

			// calculate the real size (RealWidth) based on the given parameters
			if(m_nMaxWidth == -1 && m_bAutoWidth)
			{
				// This is the natural width. Padding 24, text 50 and a left image of 16 with
				// ImageSpace 4 give 24 + 50 + 16 + 4 = 94. For a centred image, ImageSpace is not
				// added, because the text sits above or below the image.
				this.m_nRealWidth = nInnerBorder + nTextW + (bWithImage ? nImageW + (bCenter ? 0 : m_nImgSpace) : 0);
				if(m_bAutoWidth)
					m_nWidth = m_nRealWidth;			
			}
			else
			 m_nRealWidth = Math.Max(m_nMinWidth, m_nMaxWidth == -1 ? m_nWidth : m_nMaxWidth);
				
			// Initialze the Image area
			if(bWithImage)
			{
				switch(m_nImgAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopCenter:
					case ContentAlignment.TopRight:
						m_ImgArea.Y = 0; 
						break;
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						// Image height 16 in a tab of height 20 gives 10 - 8 = 2. Integer division
						// rounds each half down.
						m_ImgArea.Y = m_nHeight / 2 - nImageH / 2; 
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						m_ImgArea.Y = m_nHeight - nImageH; 
						break;
				}

				switch(m_nImgAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						m_ImgArea.X = m_nBorderSpace + (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2); 
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						// This centres the image on the laid-out width. An image 16 wide in a tab
						// 94 wide starts at 47 - 8 = 39.
						m_ImgArea.X = m_nRealWidth / 2 - nImageW / 2; 
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						m_ImgArea.X = m_nRealWidth - m_nBorderSpace - nImageW - (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2); 
						break;
				}
				m_ImgArea.Width = nImageW; 
				m_ImgArea.Height = nImageH; 
			}
			else // Clear the image area
			{
				m_ImgArea.X = 0;
				m_ImgArea.Y = 0;
				m_ImgArea.Width = 0;
				m_ImgArea.Height = 0;
			}

			// Initialze the Text area
			if( !(bWithImage && m_nImgAlign != ContentAlignment.MiddleCenter) || m_nImgAlign == ContentAlignment.MiddleCenter)
			{
				m_TxArea.X = (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) + m_nBorderSpace;
				m_TxArea.Width = m_nRealWidth - (m_bOverlaySlope ? 0 : ((m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2) - m_nBorderSpace * 2;
				m_TxArea.Y = 0;
				m_TxArea.Height = m_nHeight;
			}
			else
			{
				switch(m_nImgAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						m_TxArea.X = m_ImgArea.Right + m_nImgSpace; 
						m_TxArea.Width = m_nRealWidth - (m_bOverlaySlope ? 0 : ((m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2) - m_nBorderSpace * 2 - nImageW - m_nImgSpace;
						m_TxArea.Y = 0; 
						m_TxArea.Height = m_nHeight; 
						break;
					case ContentAlignment.TopCenter:
						m_TxArea.X = (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) + m_nBorderSpace; 
						m_TxArea.Width = m_nRealWidth - (m_bOverlaySlope ? 0 : ((m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2) - m_nBorderSpace * 2;
						// For TopCenter the text starts below the image plus ImageSpace and fills
						// the rest of the height.
						m_TxArea.Y = m_ImgArea.Bottom + m_nImgSpace; 
						m_TxArea.Height = m_nHeight - m_ImgArea.Height - m_nImgSpace; 
						break;
					case ContentAlignment.BottomCenter:
						m_TxArea.X = (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) + m_nBorderSpace; 
						m_TxArea.Width = m_nRealWidth - (m_bOverlaySlope ? 0 : ((m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2) - m_nBorderSpace * 2;
						m_TxArea.Y = 0; 
						// For BottomCenter the text keeps the top part, and the image and
						// ImageSpace take the bottom.
						m_TxArea.Height = m_nHeight - m_ImgArea.Height - m_nImgSpace; 
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						m_TxArea.X = (m_bOverlaySlope ? 0 : (m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) + m_nBorderSpace; 
						m_TxArea.Width = m_nRealWidth - (m_bOverlaySlope ? 0 : ((m_nSlope < 0 ? m_nSlope * -1 : m_nSlope) + 2) * 2) - m_nBorderSpace * 2 - nImageW - m_nImgSpace;
						m_TxArea.Y = 0; 
						m_TxArea.Height = m_nHeight; 
						break;
				}
				
				// Clear the text area if in case it has become invalid
				if(m_TxArea.Width < 0 || m_TxArea.Height < 0)
				{
					m_TxArea.X = 0;
					m_TxArea.Y = 0;
					m_TxArea.Width = 0;
					m_TxArea.Height = 0;
				}		 		
			}

			// Free resources
			g.Dispose();
			oBmp.Dispose();

			// All doen!!
			m_bSizeChanged = false;
		}
		
		public virtual void Update(int X, int Y, int nHeight, int nMaxWidth, TabState nState)
		{
			// Nothing has changed, and the tab is still laid out
			if(m_oRgn != null && !m_bSizeChanged && m_nState == nState && m_nMaxWidth == nMaxWidth && m_nX == X && m_nY == Y && m_nHeight == nHeight)
			  return;
			
			// Update location
			m_nX = X;
			m_nY = Y;
			
			// If size changed then update areas
			if( m_bSizeChanged || nMaxWidth != m_nMaxWidth || m_nHeight != nHeight)
			{
				m_nHeight = nHeight;
				// A value of -1 here keeps the maximum width stored earlier. The value is stored
				// again afterwards, so the next call can tell whether it changed.
				UpdateAreas(nMaxWidth);	// does it anyhow if auto-width is on
				m_nMaxWidth = nMaxWidth;
			}
			
			// Update coordinates
			UpdateCoordinates();
			
			// Recreate Region
			if(m_oRgn != null)
				m_oRgn.Dispose();

			// Path point types: a start point followed by lines
			byte[] nStrokes = {0x00, 0x01, 0x01, 0x01};
			// The region's right edge is pulled in by one pixel at the top right and two at the
			// bottom right. The border code draws the right-hand outer and inner lines one and two
			// pixels in from these corners, so the shrunk region lines up with them. The points
			// are restored straight after, because m_aPoints is shared with Coordinates and
			// OnDrawBorders.
			m_aPoints[1].Offset(-1, 0);
			m_aPoints[2].Offset(-2, 0);
			// The stroke types are one start point followed by three line points, so the four
			// corners make one closed polygon. The order is TopLeft, TopRight, BottomRight,
			// BottomLeft, as built in UpdateCoordinates.
			using(GraphicsPath oPath = new GraphicsPath(m_aPoints, nStrokes))
				m_oRgn = new Region(oPath);
			m_aPoints[1].Offset(1, 0);
			m_aPoints[2].Offset(2, 0);
			
			m_nState = nState;
		}
		
		public virtual void UpdateState(TabState nState)
		{
			// Update state
			// has anything changed
			if(m_nState == nState)
				return;
			
			// Hide
			if((nState & TabState.Invisible) == TabState.Invisible && !IsInvisible)
				DisposeVisible();
			
			// Update
			m_nState = nState;
		}
		internal void EnableState(TabState nState)
		{
			// Turn on some state
			UpdateState(m_nState | nState);
		}
		
		internal void DisableState(TabState nState)
		{
			// Turn off some state
			UpdateState(m_nState & ~nState);
		}
		
		public virtual void DrawTab(Graphics g)
		{
			// Nothing to draw
			if(m_oRgn == null)
				return;
			
			// Draw background
			OnDrawBackground(g);
			
			// Set clipping region to our region
			g.Clip = m_oRgn;
			
			// Draw text
			if(!m_TxArea.IsEmpty)
				OnDrawText(g);
			
			// Draw image 
			OnDrawImage(g);

			// Reset clip
			g.ResetClip();

			// Borders are drawm in the system so please be carefull when you do
			// so your self or you will get two borders..
		}

		protected virtual void DisposeVisible()
		{
			// Free resources and release visibility
			if(m_oRgn != null)
				m_oRgn.Dispose();
			
			m_oRgn = null;
			m_aPoints = null;
			m_nX = 0;
			m_nY = 0;
		}
		
		protected virtual void UpdateCoordinates()
		{
			// Calculate location of points based on slope and direction
			Point TopLeft, TopRight, BottomLeft, BottomRight;
			
			// The slope is mirrored for tabs shown at the bottom, so the narrow edge always faces
			// away from the page.
			int nSlopeSpace = m_nSlope * (m_nDirection == TabDirection.Top ? 1 : -1);
			bool bPostive = (nSlopeSpace >= 0);
			if(bPostive)
			{
				// Take X 10, Y 0, width 94, height 20 and slope 7 on a top tab. The corners are
				// (10,0), (104,0), (97,20) and (17,20): the bottom edge is 7 in from each side.
				TopLeft = new Point(m_nX, m_nY);
				TopRight = new Point(m_nX + m_nRealWidth, m_nY);
				BottomRight = new Point(m_nX + m_nRealWidth - nSlopeSpace, m_nY + m_nHeight);
				BottomLeft = new Point(m_nX + nSlopeSpace, m_nY + m_nHeight);
			}
			else
			{
				// With the slope space at -7 the top edge is the narrow one: (17,0), (97,0),
				// (104,20) and (10,20).
				TopLeft = new Point(m_nX - nSlopeSpace, m_nY);
				TopRight = new Point(m_nX + m_nRealWidth + nSlopeSpace, m_nY);
				BottomRight = new Point(m_nX + m_nRealWidth, m_nY + m_nHeight);
				BottomLeft = new Point(m_nX, m_nY + m_nHeight);
			}
			
			m_aPoints = new Point[4]{TopLeft, TopRight, BottomRight, BottomLeft};
		}
		
		protected virtual void OnDrawImage(Graphics g)
		{
			if(m_oParent == null)
				return; // No results if tab does not belong to a tab collection

			// When the tab is hot, HotImageIndex is used even if it is -1, and in that case no
			// image is drawn.
			int nIndex = IsHot ? m_nHotImage : m_nImage;
			if(nIndex == -1)
				return; // No image
			
			// The hot list is used only when the tab is hot and a hot list exists. Otherwise the
			// hot index is looked up in the normal list.
			ImageList oImgList = (IsHot && m_oParent.m_HotImageList != null) ? m_oParent.m_HotImageList : m_oParent.m_ImageList;
			if(oImgList == null)
				return;

			// Offset the image rectangle to the right location on the tab
			m_ImgArea.Offset(m_nX, m_nY);
			try
			{
				// Draw image
				oImgList.Draw(g, m_ImgArea.X, m_ImgArea.Y, nIndex);
			}
			catch
			{
				// To make life eazier
			}
			// Revert offset 
			m_ImgArea.Offset(m_nX * -1, m_nY * -1);
		}
		
		protected virtual void OnDrawBackground(Graphics g)
		{
			// Active wins over hot for the background.
			Color nBackColor = IsActive ? m_ActiveBackColor : IsHot ? m_HotBackColor : m_BackColor;
			using(SolidBrush oBrush = new SolidBrush(nBackColor))
				g.FillRegion(oBrush, m_oRgn);
		}
		
		protected virtual void OnDrawText(Graphics g)
		{	
			// For the font, hot wins over active, which is the reverse of the background. A state
			// without its own font falls back to Font, and then to the parent's font.
			Font nFont = IsHot && m_HotFont != null ? m_HotFont : IsActive && m_ActiveFont != null ? m_ActiveFont : m_Font;
			if(nFont == null && m_oParent == null)
				return; 
			
			if(nFont == null)
				nFont = m_oParent.Font;
			
			// For the text colour, hot wins over active, just as for the font.
			Color nTextColor = IsHot ? m_HotForeColor : IsActive ? m_ActiveForeColor : m_ForeColor;
			// Offset text area to the right location on the tab
			m_TxArea.Offset(m_nX, m_nY);
			// Draw the text
			using(SolidBrush oBrush = new SolidBrush(nTextColor))
				g.DrawString(m_sText, nFont, oBrush, m_TxArea, m_TextFormat);
			// Revert
			m_TxArea.Offset(m_nX * -1, m_nY * -1);		
		}
		
		protected internal virtual void OnDrawBorders(Graphics g)
		{
			Pen oPen = new Pen(Color.Black, 1);
			bool bActive = IsActive;

			// The active tab uses its own set of sides and colours, so it can look open towards
			// the page.
			TabBorders nSides = bActive ? m_nABorderSides : m_nBorderSides;
			
			// Draw top outer border
			if((nSides & TabBorders.TopOuter) == TabBorders.TopOuter)
			{
				oPen.Color = bActive ? m_ATOColor : m_TOColor;
				// Move points
				m_aPoints[1].Offset(-1, 0);
				g.DrawLine(oPen, m_aPoints[0], m_aPoints[1]);
				// Revert points
				m_aPoints[1].Offset(1, 0);
			}
			
			// Draw top inner border
			if((nSides & TabBorders.TopInner) == TabBorders.TopInner)
			{
				oPen.Color = bActive ? m_ATIColor : m_TIColor;
				// Move points
				m_aPoints[0].Offset(0, 1);
				// Inner lines sit one pixel inside the matching outer line.
				m_aPoints[1].Offset(-1, 1);
				g.DrawLine(oPen, m_aPoints[0], m_aPoints[1]);
				// Revert points
				m_aPoints[0].Offset(0, -1);
				m_aPoints[1].Offset(1, -1);
			}		
			
			// Draw bottom outer border
			if((nSides & TabBorders.BottomOuter) == TabBorders.BottomOuter)
			{
				oPen.Color = bActive ? m_ABOColor : m_BOColor;
				// Move points
				m_aPoints[3].Offset(0, -1);
				m_aPoints[2].Offset(-1, -1);
				g.DrawLine(oPen, m_aPoints[3], m_aPoints[2]);
				// Revert points
				m_aPoints[3].Offset(0, 1);
				m_aPoints[2].Offset(1, 1);
			}
			
			// Draw bottom inner border
			if((nSides & TabBorders.BottomInner) == TabBorders.BottomInner)
			{
				oPen.Color = bActive ? m_ABIColor : m_BIColor;
				// Move points
				m_aPoints[3].Offset(0, -2);
				m_aPoints[2].Offset(-1, -2);
				g.DrawLine(oPen, m_aPoints[3], m_aPoints[2]);
				// Revert points
				m_aPoints[3].Offset(0, 2);
				m_aPoints[2].Offset(1, 2);
			}		

			// Draw left outer border
			if((nSides & TabBorders.LeftOuter) == TabBorders.LeftOuter)
			{
				oPen.Color = bActive ? m_ALOColor : m_LOColor;
				// Move points
				m_aPoints[3].Offset(0, -1);
				g.DrawLine(oPen, m_aPoints[0], m_aPoints[3]);
				// Revert points
				m_aPoints[3].Offset(0, 1);
			}
			
			// Draw left inner border
			if((nSides & TabBorders.LeftInner) == TabBorders.LeftInner)
			{
				oPen.Color = bActive ? m_ALIColor : m_LIColor;
				// Move points
				m_aPoints[0].Offset(1, 0);
				m_aPoints[3].Offset(1, -1);
				g.DrawLine(oPen, m_aPoints[0], m_aPoints[3]);
				// Revert points
				m_aPoints[0].Offset(-1, 0);
				m_aPoints[3].Offset(-1, 1);
			}	
			// Draw right outer border
			if((nSides & TabBorders.RightOuter) == TabBorders.RightOuter)
			{
				oPen.Color = bActive ? m_AROColor : m_ROColor;
				// Move points
				m_aPoints[1].Offset(-1, 0);
				// The right-hand outer line runs one pixel inside the right edge, matching the
				// narrowed region built in Update.
				m_aPoints[2].Offset(-1, -1);
				g.DrawLine(oPen, m_aPoints[1], m_aPoints[2]);
				// Revert points
				m_aPoints[1].Offset(1, 0);
				m_aPoints[2].Offset(1, 1);
			}
			
			// Draw right inner border
			if((nSides & TabBorders.RightInner) == TabBorders.RightInner)
			{
				oPen.Color = bActive ? m_ARIColor : m_RIColor;
				// Move points
				m_aPoints[1].Offset(-2, 0);
				m_aPoints[2].Offset(-2, -1);
				g.DrawLine(oPen, m_aPoints[1], m_aPoints[2]);
				// Revert points
				m_aPoints[1].Offset(2, 0);
				m_aPoints[2].Offset(2, 1);
			}	

			// Free resources
			oPen.Dispose();
		}
		
		protected void UpdateStyle()
		{
			// Style None leaves every current colour, slope and side setting as it is.
			if(m_nStyle == TabStyle.None)
				return;
			
			if(m_nStyle == TabStyle.VisualStudio)
			{
				m_nSlope = 0;
				m_LOColor = Color.Transparent;
				m_LIColor = Color.Transparent;
				m_TOColor = Color.Transparent;
				m_TIColor = Color.Transparent;
				m_ROColor = Color.DarkGray;
				m_RIColor = Color.Transparent;
				m_BOColor = Color.Transparent;
				m_BIColor = Color.Transparent;
				m_ALOColor = Color.White;
				m_ALIColor = Color.Transparent;
				m_ATOColor = Color.Transparent;
				m_ATIColor = Color.Transparent;
				m_AROColor = Color.Black;
				m_ARIColor = Color.Transparent;
				m_ABOColor = Color.Black;
				m_ABIColor = Color.FromArgb(247, 243, 233);
				m_BackColor = Color.FromArgb(247, 243, 233);
				m_HotBackColor = Color.FromArgb(247, 243, 233);
				m_ActiveBackColor = SystemColors.Control;
				m_ForeColor = Color.DarkGray;
				m_HotForeColor = Color.Blue;
				m_ActiveForeColor = SystemColors.ControlText;
				m_nBorderSides = TabBorders.None;
				m_nABorderSides = TabBorders.All;
			}
			else if(m_nStyle == TabStyle.Excel || m_nStyle == TabStyle.InterDev)
			{
				m_nSlope = 7;
				m_LOColor = Color.Black;
				m_LIColor = Color.White;
				m_TOColor = Color.Transparent;
				m_TIColor = Color.Transparent;
				m_ROColor = Color.Black;
				m_RIColor = (m_nStyle == TabStyle.Excel ? Color.DarkGray : Color.DarkGray);
				m_BOColor = (m_nStyle == TabStyle.Excel ? Color.DarkGray : Color.Black);
				m_BIColor = Color.Transparent;
				m_ALOColor = Color.Black;
				m_ALIColor = Color.White;
				m_ATOColor = Color.White;
				m_ATIColor = Color.White;
				m_AROColor = Color.Black;
				m_ARIColor = Color.White;
				m_ABOColor = Color.DarkGray;
				m_ABIColor = Color.Transparent;
				m_BackColor = (m_nStyle == TabStyle.Excel ? SystemColors.Control : Color.DarkGray);
				m_HotBackColor = (m_nStyle == TabStyle.Excel ? SystemColors.Control : Color.DarkGray);
				m_ActiveBackColor = Color.White;
				m_ForeColor = (m_nStyle == TabStyle.Excel ? SystemColors.ControlText : Color.White);
				m_HotForeColor = (m_nStyle == TabStyle.Excel ? Color.Blue : Color.Black);
				m_ActiveForeColor =SystemColors.ControlText;
				m_nBorderSides = TabBorders.All;
				m_nABorderSides = TabBorders.All;
			}	

			
			// The presets are defined for top tabs. Setting the direction back to Top makes
			// UpdateDirection swap the top and bottom colours again when the parent shows its tabs
			// at the bottom.
			m_nDirection = TabDirection.Top;
			UpdateDirection();
		}
		
		internal void UpdateDirection()
		{
			// Tab Control call this for UI synchronization
			if(m_oParent == null)
				return;
			

			if(m_nDirection == m_oParent.m_nDirection)
				return; // No change
			
			m_nDirection = m_oParent.m_nDirection;
			
			// Switch colors
			Color nIOColor;
			
			// Flipping the direction swaps every top colour with its bottom colour, for both the
			// normal and the active sets. Calling this twice with two flips restores the original
			// colours.
			nIOColor = m_ABIColor;
			m_ABIColor = m_ATIColor;
			m_ATIColor = nIOColor;
			
			nIOColor = m_ABOColor;
			m_ABOColor = m_ATOColor;
			m_ATOColor = nIOColor;
			
			nIOColor = m_BIColor;
			m_BIColor = m_TIColor;
			m_TIColor = nIOColor;
			
			nIOColor = m_BOColor;
			m_BOColor = m_TOColor;
			m_TOColor = nIOColor;
			
			// Visual Studio tabs get fixed active top colours after the swap, because that style
			// has no top border at the top but needs a white edge at the bottom.
			if(m_nStyle == TabStyle.VisualStudio)
			{
				if(m_nDirection == TabDirection.Top)
				{
					m_ATOColor = Color.Transparent;
					m_ATIColor = Color.Transparent;
				}
				else
				{
					m_ATOColor = Color.White;
					m_ATIColor = Color.Transparent;
				}
			}
		}
		#endregion
	}
}
