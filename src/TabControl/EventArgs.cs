using System;

namespace Galtaza.TabControl
{
    /// <summary>
    /// Provides data for the TabChange event.
    /// </summary>
    public class TabChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false. A handler sets it to true to stop the tab switch.
        /// </summary>
        private bool m_bCancel = false;
        private Tab m_oPrevTab;
        private Tab m_oTab;


        /// <summary>
        /// The order of the parameters is previous tab first, then the new tab.
        /// </summary>
        public TabChangeEventArgs(Tab oPrevTab, Tab oTab)
        {
            m_oTab = oTab;
            m_oPrevTab = oPrevTab;
        }


        /// <summary>
        /// Gets the selected tab.
        /// </summary>
        public Tab Tab
        {
            get
            {
                return m_oTab;
            }
        }


        /// <summary>
        /// Gets the previous selected tab.
        /// </summary>
        public Tab PrevTab
        {
            get
            {
                return m_oPrevTab;
            }
        }


        /// <summary>
        /// Gets or sets a value that determines whether change tab should be performed.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return m_bCancel;
            }

            set
            {
                m_bCancel = value;
            }
        }
    }


    /// <summary>
    /// Provides data for the SBClick event.
    /// </summary>
    public class SBClickEventArgs : EventArgs
    {
        private SB m_nSB;
        /// <summary>
        /// Starts false. A handler sets it to true to stop further handling of the click.
        /// </summary>
        private bool m_bCancel = false;


        /// <summary>
        /// Internal, so only this assembly can raise scroll-button click events.
        /// </summary>
        internal SBClickEventArgs(SB nSB)
        {
            m_nSB = nSB;
        }


        /// <summary>
        /// Gets the clicked button
        /// </summary>
        public SB Button
        {
            get
            {
                return m_nSB;
            }
        }


        /// <summary>
        /// Gets or sets a value that determines whether Click event should be performed any further.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return m_bCancel;
            }

            set
            {
                m_bCancel = value;
            }
        }
    }
}
