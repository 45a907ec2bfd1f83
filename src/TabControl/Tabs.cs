using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Galtaza.TabControl
{
    /// <summary>
    /// Represents the collection of tabs on the TabControl control.
    /// </summary>
    public class Tabs : System.Windows.Forms.BaseCollection
    {
        /// <summary>
        /// Every tab in this list has m_nIndex equal to its position. Every method that changes the
        /// list renumbers the affected range to keep that true.
        /// </summary>
        internal ArrayList m_List;
        private TabCtl m_oParent;

        internal Tabs(TabCtl oParent)
        {
            m_List = new ArrayList();
            m_oParent = oParent;

            if (m_oParent == null)
                throw new Exception("Invalid parent control");
        }


        ~Tabs()
        {
            m_oParent = null;
            Clear();
        }


        /// <summary>
        /// Searches the collection for the specified tab and returns the zero-based index of the first accurrence.
        /// </summary>
        /// <returns>
        /// The zero-based index of the first occurrence of item within entire collection, if found;
        /// otherwise, –1.
        /// </returns>
        [Description("Searches the collection for the specified tab and returns the zero-based index of the first accurrence.")]
        public int IndexOf(Tab oTab)
        {
            return m_List.IndexOf(oTab);
        }


        /// <summary>
        /// Adds the specified tab to the collection.
        /// </summary>
        /// <returns>
        /// The position into which the new element was inserted.
        /// </returns>
        [Description("Adds the specified tab to the collection.")]
        public int Add(Tab oItem)
        {
            if (null == oItem)
                return -1; // object is null

            // Attach the tab before numbering it. SetTabParent throws if the tab already belongs
            // to a control, and in that case nothing has been added yet.
            SetTabParent(oItem);
            // Set to the current Count, which is exactly the slot ArrayList.Add will use. For
            // example, with 3 tabs the new one gets index 3.
            oItem.m_nIndex = m_List.Count;

            int nIndex = m_List.Add(oItem);
            m_oParent.TabsChanged();

            return nIndex;
        }


        /// <summary>
        /// Appends a new tab to the collection.
        /// </summary>
        /// <returns>
        /// The new instance of the Tab.
        /// </returns>
        /// <remarks>
        /// The new instance of the Tab will have a same Style with other existing tabs.
        ///</remarks>
        [Description("Appends a new tab to the collection.")]
        public Tab Append()
        {
            Tab oItem = new Tab();

            SetTabParent(oItem);
            oItem.m_nIndex = m_List.Count;
            m_List.Add(oItem);
            m_oParent.TabsChanged();

            return oItem;
        }


        /// <summary>
        /// Gets the tab at the specified index in the collection.
        /// </summary>
        public Tab this[int nIndex]
        {
            // Returns null instead of throwing when the index is out of range, so callers must
            // check the result.
            get
            {
                if (nIndex < 0)
                    return null; // invalid range

                if (nIndex >= Count)
                    return null; // invalid range

                return (Tab)m_List[nIndex];
            }
        }


        /// <summary>
        /// Inserts an tab into the collection at the specified index.
        /// </summary>
        /// <returns>
        /// Index, where object was inserted.
        /// </returns>
        [Description("Inserts an tab into the collection at the specified index.")]
        public int Insert(int nIndex, Tab oItem)
        {
            if (null == oItem || nIndex < 0 || nIndex > m_List.Count)
                return -1; // invalid range, or item is null

            // Appending at the end goes through Add, so that the index is set without renumbering.
            if (nIndex == Count)
                return Add(oItem);

            SetTabParent(oItem);
            m_List.Insert(nIndex, oItem);
            // Renumber from one before the insertion point. A value of -1, which comes from
            // inserting at 0, is treated as 0 by Reindex.
            Reindex(nIndex - 1);
            m_oParent.TabsChanged();

            return nIndex;
        }


        /// <summary>
        /// Removes a specific tab from the collection.
        /// </summary>
        [Description("Removes a specific tab from the collection.")]
        public void Remove(Tab oItem)
        {
            if (oItem.m_oParent != m_oParent)
                throw new Exception("Tab is not a member of this collection.");

            m_List.Remove(oItem);
            oItem.m_nIndex = -1;
            oItem.m_oParent = null;
            // m_nIndex is already -1 here, so Reindex starts at 0 and renumbers the whole
            // remaining list.
            Reindex(oItem.m_nIndex);
            m_oParent.TabsChanged();
        }


        /// <summary>
        /// Removes the tab at the specified index of the collection.
        /// </summary>
        [Description("Removes the tab at the specified index of the collection.")]
        public void RemoveAt(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_List.Count)
                throw new Exception("Invalid tab index.");

            Tab oTab = (Tab)m_List[nIndex];
            m_List.RemoveAt(nIndex);
            oTab.m_nIndex = -1;
            oTab.m_oParent = null;
            // As in Remove, -1 makes Reindex renumber every remaining tab from 0.
            Reindex(oTab.m_nIndex);
            m_oParent.TabsChanged();
        }


        /// <summary>
        /// Clears the contents of the collection.
        /// </summary>
        [Description("Clears the contents of the collection.")]
        public void Clear()
        {
            // Detach every tab before emptying the list, so the same tabs can be attached again
            // later without SetTabParent throwing.
            foreach (Tab o in m_List)
            {
                o.m_nIndex = -1;
                o.m_oParent = null;
            }

            m_List.Clear();

            // m_oParent can be null when Clear runs from the finalizer. In that case no change
            // notification is sent.
            if (null != m_oParent)
                m_oParent.TabsChanged();
        }

        [Browsable(false)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [DefaultValue(null)]
        public Tab[] All
        {
            // Returns a copy, so editing the array does not change the collection.
            get
            {
                Tab[] oTabs = new Tab[m_List.Count];
                m_List.CopyTo(oTabs, 0);
                return oTabs;
            }

            set
            {
                // Clear detaches the current tabs first, so assigning an array that contains the
                // same tabs does not trip the check in SetTabParent.
                Clear();

                int i = 0;

                foreach (Tab oTab in value)
                {
                    // Indices follow the order of the array. Parents are set in a second pass,
                    // after the whole list is filled.
                    oTab.m_nIndex = i;
                    m_List.Add(oTab);
                    i++;
                }

                foreach (Tab oTab in m_List)
                {
                    SetTabParent(oTab);
                }

                m_oParent.TabsChanged();
            }
        }


        /// <summary>
        /// -1 for either bound means the start or the end of the list. Bounds that are out of
        /// range, or a start greater than the end, do nothing.
        /// </summary>
        internal void Reindex(int nStart, int nEnd)
        {
            if (nStart == -1)
                nStart = 0;

            if (nEnd == -1)
                nEnd = m_List.Count - 1;

            if (nStart >= m_List.Count || nEnd >= m_List.Count || nStart > nEnd)
                return;

            for (int i = nStart; i <= nEnd; i++)
                ((Tab)m_List[i]).m_nIndex = i;
        }


        internal void Reindex(int nStart)
        {
            Reindex(nStart, -1);
        }


        internal void Reindex()
        {
            Reindex(-1, -1);
        }


        internal void SetTabParent(Tab oTab)
        {
            // Throws only when both the tab and this collection have a parent. A tab that is
            // already attached to this same control is also rejected.
            if (null != oTab.m_oParent && null != m_oParent)
                throw new Exception("Tab already is already associated with a control.");

            oTab.m_oParent = m_oParent;

            // A tab without its own style takes the control's current style, which keeps the look
            // uniform.
            if (TabStyle.None == oTab.Style)
                oTab.Style = m_oParent.m_nTabStyle;

            oTab.UpdateDirection();
        }


        /// <summary>
        /// Moves a tab to a new position and clamps that position to the list's range.
        /// </summary>
        internal void SetObjectIndex(object oItem, int nIndex)
        {
            Tab oTab = oItem as Tab;

            if (nIndex < 0)
                nIndex = 0;

            if (nIndex >= m_List.Count)
                nIndex = m_List.Count - 1;

            if (oTab.m_nIndex == nIndex)
                return;

            // Only positions from the smaller of the old and new index onward change. For example,
            // moving a tab from 4 to 1 renumbers 1 and every later tab.
            int nStart = Math.Min(oTab.m_nIndex, nIndex);
            // The tab is removed using its stored index, so that index must match its position in
            // the list.
            m_List.RemoveAt(oTab.m_nIndex);
            m_List.Insert(nIndex, oItem);
            Reindex(nStart);
            m_oParent.TabsChanged();
        }


        protected override ArrayList List
        {
            get
            {
                return m_List;
            }
        }


        /// <summary>
        /// Overwrites every tab's style, including tabs that had their own style.
        /// </summary>
        internal void UpdateStyle(TabStyle nStyle)
        {
            foreach (Tab oTab in m_List)
                oTab.Style = nStyle;
        }


        internal void UpdateDirection()
        {
            foreach (Tab oTab in m_List)
                oTab.UpdateDirection();
        }
    }


    /// <summary>
    /// Provides a user interface for editing the tabs of the TabControl
    /// at design time.
    /// </summary>
    public class TabsCollectionEditor : CollectionEditor
    {
        private Tabs m_oTabs = null; // The edited collection
        private Tab[] m_aTabs = null; // Its tabs when the dialog opened

        public TabsCollectionEditor(Type type) : base(type)
        {
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            m_oTabs = value as Tabs;
            m_aTabs = m_oTabs == null ? null : m_oTabs.All;
            return base.EditValue(context, provider, value);
        }


        /// <summary>
        /// A cancelled edit takes the tabs it added back out of the control.
        /// </summary>
        protected override void CancelChanges()
        {
            if (null != m_oTabs)
                m_oTabs.All = m_aTabs;

            base.CancelChanges();
        }


        /// <summary>
        /// Called in response to an "Add Item" button click, this method
        /// adds an item of the specified type to the collection being edited
        /// and returns it to the designer.
        /// </summary>
        /// <param name="itemType">The Type of object to create to add to the collection.</param>
        /// <returns>
        /// An instance of the type of object added to the collection being edited.
        /// </returns>
        protected override Object CreateInstance(Type itemType)
        {
            object o = base.CreateInstance(itemType);

            // The new tab is added to the control straight away, so it gets its parent, index and
            // style while the designer is still open; CancelChanges takes it out again.
            if (o is Tab && null != Context && null != Context.Instance)
                ((TabCtl)Context.Instance).Tabs.Add((Tab)o);

            return o;
        }
    }
}
