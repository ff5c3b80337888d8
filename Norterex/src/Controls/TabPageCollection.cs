/*
 * Keeps the ordered page list and selected index for one pane. Adding or removing a page also adds
 * or removes the page and its tab button in the pane's Controls, between the pane's suspend and
 * resume of handle collection. A page held by another pane is removed there first, and one already
 * in this pane is only reordered. Inserted pages take the pane's font, colors, padding, alignment
 * and drop setting. String keys match a page's Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Norterex.Controls
{
	/// <summary>
	/// SDockPaneのタブページの並びと選択を持ちます。ページとそのタブボタンをペインの子にし、
	/// 最後のページが外れるとペインのOnPageZeroを呼びます(SuspendOnPage0の間は呼びません)。
	/// </summary>
	public sealed class TabPageCollection : IEnumerable<SDockTabPage>, IDisposable
	{
		private SDockPane _pane;
		private List<SDockTabPage> _items = new List<SDockTabPage>();
		/// <summary>
		/// -1 means no page is selected.
		/// </summary>
		private int _selected = -1;
		private bool _suspendOnPage0;

		public TabPageCollection(SDockPane pane)
		{
			_pane = pane;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public SDockTabPage this[int index]
		{
			get { return _items[index]; }
		}

		public SDockTabPage this[string key]
		{
			get
			{
				int i = IndexOfKey(key);
				return i > -1 ? _items[i] : null;
			}
		}

		public bool SuspendOnPage0
		{
			get { return _suspendOnPage0; }
			set { _suspendOnPage0 = value; }
		}

		public SDockTabPage SelectedTab
		{
			// An index outside the list yields null.
			get { return _selected > -1 && _selected < _items.Count ? _items[_selected] : null; }
			set
			{
				int i = _items.IndexOf(value);
				// A page not in the list leaves the selection unchanged, so null cannot clear it.
				if (i > -1) _selected = i;
			}
		}

		public int SelectedIndex
		{
			get { return _selected < _items.Count ? _selected : -1; }
			set
			{
				if (value > -1 && value < _items.Count) _selected = value;
			}
		}

		public int IndexOf(SDockTabPage item)
		{
			return _items.IndexOf(item);
		}

		public int IndexOfKey(string key)
		{
			// Index of the first page whose Name equals key, or -1.
			return _items.FindIndex(delegate(SDockTabPage p) { return p.Name == key; });
		}

		public bool Contains(SDockTabPage item)
		{
			return _items.Contains(item);
		}

		public bool ContainsKey(string key)
		{
			return IndexOfKey(key) > -1;
		}

		public void Add(SDockTabPage item)
		{
			Insert(_items.Count, item, false);
		}

		public void AddRange(SDockTabPage[] items)
		{
			foreach (SDockTabPage tp in items)
				Add(tp);
		}

		public void Insert(int index, SDockTabPage item)
		{
			Insert(index, item, false);
		}

		/// <summary>itemをindexに入れます。他のペインにあれば先にそこから外します。</summary>
		public void Insert(int index, SDockTabPage item, bool doSelect)
		{
			if (item == null) return;
			SDockPane old = item.Parent as SDockPane;
			if (old != null && old.Contains(item))
			{
				if (old.Equals(_pane))
				{
					// 同じペイン内の並べ替え
					SDockTabPage sel = SelectedTab;
					int from = _items.IndexOf(item);
					_items.RemoveAt(from);
					// index counts positions before the page is taken out: in A B C D, moving A to
					// 3 gives B C A D, and moving D to 0 gives D A B C. The result is capped at
					// the end of the list.
					_items.Insert(Math.Min(from < index ? index - 1 : index, _items.Count), item);
					// The selection follows the page that was selected before, or the moved page
					// when doSelect is set.
					_selected = _items.IndexOf(doSelect ? item : sel);
					return;
				}
				old.Remove(item);
			}
			// Out-of-range indexes are clamped: -5 becomes 0, and 99 with three pages becomes 3.
			index = Math.Max(0, Math.Min(index, _items.Count));
			// Inserting at or before the selected page shifts the index so the same page stays
			// selected.
			if (_selected >= index) _selected++;
			_items.Insert(index, item);
			// The first page added to an empty pane becomes selected.
			if (doSelect || _selected < 0) _selected = index;
			_pane.SuspendHandleCollection();
			item.Visible = false;
			_pane.Controls.Add(item);
			_pane.Controls.Add(item.Button);
			_pane.ResumeHandleCollection();
			item.Font = _pane.Font;
			item.ForeColor = _pane.ForeColor;
			item.TabPadding = _pane.TabPadding;
			item.Alignment = _pane.HideDirection;
			item.LineColor = _pane.TabLineColor;
			item.ActiveColor = _pane.TabActiveColor;
			item.Button.AllowDrop = _pane.AllowDrop;
		}

		public bool Remove(SDockTabPage item)
		{
			int i = _items.IndexOf(item);
			if (i < 0) return false;
			_items.RemoveAt(i);
			// 選択中のページが外れた時は次のページ(最後なら前)を選ぶ
			if (i < _selected || (i == _selected && _selected == _items.Count)) _selected--;
			_pane.SuspendHandleCollection();
			_pane.Controls.Remove(item);
			_pane.Controls.Remove(item.Button);
			_pane.ResumeHandleCollection();
			// Shown again once it no longer belongs to the pane.
			item.Visible = true;
			if (_items.Count == 0 && !_suspendOnPage0)
				_pane.OnPageZero();
			return true;
		}

		public void RemoveAt(int index)
		{
			// An index out of range throws from the list indexer.
			Remove(_items[index]);
		}

		public void RemoveByKey(string key)
		{
			int i = IndexOfKey(key);
			if (i > -1) RemoveAt(i);
		}

		/// <summary>全て外せた時だけtrueを返します。</summary>
		public bool RemoveRange(SDockTabPage[] items)
		{
			bool all = true;
			foreach (SDockTabPage tp in items)
				all &= Remove(tp);
			return all;
		}

		public void Clear()
		{
			while (_items.Count > 0)
				Remove(_items[_items.Count - 1]);
		}

		public void CopyTo(SDockTabPage[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<SDockTabPage> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public void Dispose()
		{
			_items.Clear();
			_selected = -1;
			// Only forgets the pages and the pane; the pane's controls are left as they are.
			_pane = null;
		}
	}
}
