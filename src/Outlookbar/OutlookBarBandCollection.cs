/*
 * Keeps an ordered list of bands with no duplicates and raises Changed after each add or remove,
 * passing null as the event arguments.
 */
using System;
using System.Collections;

namespace Galtaza.Outlookbar
{
	public class OutlookBarBandCollection : IEnumerable
	{
		private ArrayList bands = new ArrayList();

		public OutlookBarBandCollection()
		{
		}

		public event System.EventHandler Changed;

		public IEnumerator GetEnumerator()
		{
			return bands.GetEnumerator();
		}

		public int Count
		{
			get { return bands.Count; }
		}

		public int Add(OutlookBarBand band)
		{
			// A band already in the list is not added again. In that case Add returns -1 and
			// raises no event.
			if (Contains(band))
				return -1;
			else
			{
				int index = bands.Add(band);
				RaiseChanged();
				return index;
			}
		}

		public void Clear()
		{
			// Removes bands from the front one at a time, so Changed fires once per band and not
			// at all on an empty list.
			while(Count > 0)
				RemoveAt(0);
		}

		public bool Contains(OutlookBarBand band)
		{
			return bands.Contains(band);
		}

		public int IndexOf(OutlookBarBand band)
		{
			return bands.IndexOf(band);
		}

		public void Remove(OutlookBarBand band)
		{
			// Changed is raised even when the band was not in the list.
			bands.Remove(band);
			RaiseChanged();
		}

		public void RemoveAt(int index)
		{
			bands.RemoveAt(index);
			RaiseChanged();
		}

		public OutlookBarBand this[int index]
		{
			get
			{
				return (OutlookBarBand)bands[index];
			}
		}

		private void RaiseChanged()
		{
			if (Changed != null)
				Changed(this, null);
		}
	}
}
