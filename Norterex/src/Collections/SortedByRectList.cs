/*
 * Keeps one item set in five lists so that the bounding box of all items can be read without
 * scanning every item on each query. Add and Remove change all five lists and mark every cached
 * edge stale. The first read of an edge then sorts only that edge's list and caches the value of
 * its first item, and Rect builds on the four edge reads. An empty list reports int.MinValue for
 * each edge and Rectangle.Empty for Rect, because every path that empties it leaves the caches
 * marked valid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Norterex.Collections {
	/// <summary>
	/// X方向、Y方向の末端の要素を高速に求めるためのListクラスです。
	/// </summary>
	/// <typeparam name="T">IRectインターフェイスを継承するクラス</typeparam>
	public sealed class SortedByRectList<T> where T:IRect{
		/// <summary>
		/// Holds the items in insertion order; Contains and Count read it, and Remove checks its
		/// count to know when to reset everything.
		/// </summary>
		List<T> _items;
		/// <summary>
		/// Each of these four holds the same items and is sorted only by its own edge, so sorting
		/// one for a query leaves the order of the others alone.
		/// </summary>
		List<T> _itemsL;
		List<T> _itemsR;
		List<T> _itemsT;
		List<T> _itemsB;

		Rectangle _rect;
		Comparison<T> _cmpT, _cmpL, _cmpB, _cmpR;
		/// <summary>
		/// _isSorted guards the cached _rect, the other four guard their list and edge value;
		/// SetFlg sets all five together.
		/// </summary>
		bool _isSorted,_isSortedL,_isSortedR,_isSortedT,_isSortedB;
		int _l, _r, _t, _b;


		#region インターフェイス

		public SortedByRectList() {
			this._items = new List<T>();
			this._itemsL = new List<T>();
			this._itemsT = new List<T>();
			this._itemsR = new List<T>();
			this._itemsB = new List<T>();
			this._cmpB = new Comparison<T>(this.SortBottom);
			this._cmpL = new Comparison<T>(this.SortLeft);
			this._cmpR = new Comparison<T>(this.SortRight);
			this._cmpT = new Comparison<T>(this.SortTop);
			this.SetFlg(true);
			this._l = this._t = this._b = this._r = int.MinValue;
			this._rect = Rectangle.Empty;
		}

		public bool Contains(T item) {
			return this._items.Contains(item);
		}
		public void Clear() {
			this._items.Clear();
			this._itemsB.Clear();
			this._itemsL.Clear();
			this._itemsR.Clear();
			this._itemsT.Clear();
			this.SetFlg(true);
			this._l = this._t = this._b = this._r = int.MinValue;
			this._rect = Rectangle.Empty;
		}
		public void Add(T item) {
			this._items.Add(item);
			this._itemsL.Add(item);
			this._itemsT.Add(item);
			this._itemsR.Add(item);
			this._itemsB.Add(item);
			// Every change marks all edges stale.
			this.SetFlg(false);
		}
		public void Remove(T item) {
			this._items.Remove(item);
			this._itemsL.Remove(item);
			this._itemsT.Remove(item);
			this._itemsR.Remove(item);
			this._itemsB.Remove(item);
			this.SetFlg(false);
			// An emptied list reads its edges as after Clear.
			if (this._items.Count == 0) {
				this.Clear();
			}
		}
		public int Count {
			get {
				return this._items.Count;
			}
		}
		/// <summary>
		/// A stale edge sorts its list and reads index 0, so items with Left 5, 0 and 3 give 0.
		/// With the flag already true the cached value is returned without touching the list, which
		/// is how an empty list yields int.MinValue.
		/// </summary>
		public int Left {
			get {
				if (!this._isSortedL) {
					this._itemsL.Sort(this._cmpL);
					this._l = this._itemsL[0].Left;
					this._isSortedL = true;
				}
				return this._l;
			}
		}
		public int Top {
			get {
				if (!this._isSortedT) {
					this._itemsT.Sort(this._cmpT);
					this._t = this._itemsT[0].Top;
					this._isSortedT = true;
				}
				return this._t;
			}
		}
		public int Right {
			get {
				if (!this._isSortedR) {
					this._itemsR.Sort(this._cmpR);
					this._r = this._itemsR[0].Right;
					this._isSortedR = true;
				}
				return this._r;
			}
		}
		public int Bottom {
			get {
				if (!this._isSortedB) {
					this._itemsB.Sort(this._cmpB);
					this._b = this._itemsB[0].Bottom;
					this._isSortedB = true;
				}
				return this._b;
			}
		}

		/// <summary>
		/// Reading the four edges sorts any stale list. Items (L,T,R,B) (0,0,10,10) and (5,-3,20,8)
		/// give FromLTRB(0,-3,20,10), a rectangle at (0,-3) sized 20x13.
		/// </summary>
		public Rectangle Rect {
			get {
				if (!this._isSorted) {
					this._rect = Rectangle.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
					this._isSorted = true;
				}
				return this._rect;
			}
		}
		/// <summary>
		/// 各方向のソートを強制的に行う
		/// </summary>
		public void Sort() {
			// On an empty list nothing runs and the flags stay true, as the constructor, Clear and
			// an emptying Remove all leave them.
			if (this._items.Count > 0) {
				this._itemsB.Sort(this._cmpB);
				this._itemsL.Sort(this._cmpL);
				this._itemsT.Sort(this._cmpT);
				this._itemsR.Sort(this._cmpR);
				this._l = this._itemsL[0].Left;
				this._r = this._itemsR[0].Right;
				this._t = this._itemsT[0].Top;
				this._b = this._itemsB[0].Bottom;
				this._rect = Rectangle.FromLTRB(this._l, this._t, this._r, this._b);
				this.SetFlg(true);
			}
		}

		private void SetFlg(bool value) {
			this._isSorted = value;
			this._isSortedL = value;
			this._isSortedR = value;
			this._isSortedT = value;
			this._isSortedB = value;
		}

		/// <summary>
		/// Index 0 is the leftmost item and larger indices move right; any index outside 0..Count-1
		/// throws from the list indexer.
		/// </summary>
		public T GetByLeft(int i) {
			if (!this._isSortedL) {
				this._itemsL.Sort(_cmpL);
				this._l = this._itemsL[0].Left;
				this._isSortedL = true;
			}
			return this._itemsL[i];
		}

		public T GetByTop(int i) {
			if (!this._isSortedT) {
				this._itemsT.Sort(_cmpT);
				this._t = this._itemsT[0].Top;
				this._isSortedT = true;
			}
			return this._itemsT[i];
		}

		public T GetByRight(int i) {
			if (!this._isSortedR) {
				this._itemsR.Sort(_cmpR);
				this._r = this._itemsR[0].Right;
				this._isSortedR = true;
			}
			return this._itemsR[i];
		}

		public T GetByBottom(int i) {
			if (!this._isSortedB) {
				this._itemsB.Sort(_cmpB);
				this._b = this._itemsB[0].Bottom;
				this._isSortedB = true;
			}
			return this._itemsB[i];
		}
		#endregion

		#region Comparison
		/// <summary>
		/// Top and Left compare ascending, Right and Bottom swap the operands to compare
		/// descending, so index 0 of each sorted list holds the outermost item on that side.
		/// </summary>
		private int SortTop(T o1, T o2) {
			return o1.Top - o2.Top;
		}
		private int SortLeft(T o1, T o2) {
			return o1.Left - o2.Left;
		}
		private int SortRight(T o1, T o2) {
			return o2.Right - o1.Right;
		}
		private int SortBottom(T o1, T o2) {
			return o2.Bottom - o1.Bottom;
		}
		#endregion
	}
}
