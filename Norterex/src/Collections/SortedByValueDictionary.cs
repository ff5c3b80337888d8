/*
 * Keeps a key-to-value dictionary for lookups beside a list of the same pairs ordered by value,
 * ascending or descending as chosen at construction. While DoSort is true, each Add and Remove
 * re-sorts the list, so the integer indexer reads pairs in value order. Setting DoSort from false
 * to true sorts once to catch up.
 */
using System;
using System.Collections.Generic;

namespace Norterex.Collections {
	//IComparableを実装し、さらにソート済みの配列を用いて配列のアクセスを高速化し、
	//常にソート状態を保つDictionary
	public sealed  class SortedByValueDictionary<TKey, TValue> where TValue:System.IComparable<TValue> {

		SortOrder _order;
		Dictionary<TKey, TValue> _items;
		/// <summary>
		/// Holds the same pairs as _items; positions here are what this[int] returns.
		/// </summary>
		List<KeyValuePair<TKey, TValue>> _isorted;
		Comparison< KeyValuePair<TKey, TValue> > _comp;
		bool _sort;
		
		public SortedByValueDictionary(SortOrder order) {
			this._order = order;
			this._items = new Dictionary<TKey, TValue>();
			this._isorted = new List<KeyValuePair<TKey, TValue>>();
			if (this._order == SortOrder.Ascending) {
				this._comp = new Comparison<KeyValuePair<TKey, TValue>>(this.DeleSortAscending);
			} else {
				this._comp = new Comparison<KeyValuePair<TKey, TValue>>(this.DeleSortDescending);
			}
			this._sort = true;
		}
		#region プロパティ

		public KeyValuePair<TKey, TValue> this[int i] {
			get {
				return this._isorted[i];
			}
		}

		public TValue this[TKey key] {
			get {
				return this._items[key];
			}
		}
		public int Count {
			get {
				return this._items.Count;
			}
		}

		public bool DoSort {
			get {
				return this._sort;
			}
			set {
				// Sorts only on a false-to-true change; setting true while already true does
				// nothing more.
				if (!this._sort) {
					if (value) {
						this.Sort();
					}
				}
				this._sort = value;
			}
		}
		#endregion
		public void Add(TKey key, TValue value) {
			// A duplicate key makes Dictionary.Add throw before the list is touched, so both
			// collections stay in step.
			this._items.Add(key, value);
			KeyValuePair<TKey, TValue> kvp = new KeyValuePair<TKey, TValue>(key, value);
			this._isorted.Add(kvp);
			if (this._sort) {
				this.Sort();
			}
		}

		public void Remove(TKey key) {
			// A missing key throws here before anything is removed. The rebuilt pair equals the
			// stored one because the key is unique, so List.Remove finds it by struct equality.
			TValue value = this._items[key];
			KeyValuePair<TKey, TValue> kvp = new KeyValuePair<TKey, TValue>(key, value);
			this._items.Remove(key);
			this._isorted.Remove(kvp);
			if (this._sort) {
				this.Sort();
			}

		}
		public void Clear() {
			this._items.Clear();
			this._isorted.Clear();
		}
		public bool ContainsKey(TKey key) {
			return this._items.ContainsKey(key);
		}

		//ソートを行う
		private void Sort() {
			this._isorted.Sort(this._comp);
		}

		private int DeleSortDescending(KeyValuePair<TKey, TValue> key1, KeyValuePair<TKey, TValue> key2) {
			return key2.Value.CompareTo(key1.Value);
		}
		private int DeleSortAscending(KeyValuePair<TKey, TValue> key1, KeyValuePair<TKey, TValue> key2) {
			return key1.Value.CompareTo(key2.Value);
		}
	}
}
