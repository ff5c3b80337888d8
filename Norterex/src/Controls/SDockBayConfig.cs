/*
 * Captures an SDockBay's settings and pane tree as serializable objects. Links between panes are
 * stored as indexes into one fixed ordering of panes, built in the bay constructor and passed to
 * every pane config. Tab pages are reduced to keyword, name and text; the live page and the trash
 * lists are NonSerialized, so after ReadFromSoap they are null until SetInstance is called or the
 * lazy getters create them. Dispose clears the page references held by every pane config.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;

namespace Norterex.Controls
{
	/// <summary>
	/// SDockBayのレイアウト(設定、ペインの並びとつながり、ページ)の写しです。SOAPで書き出し・
	/// 読み込みでき、SDockBay.LoadFromで復元します。ページはKeywordで保存され、読み込み後に
	/// SDockTabPageInfo.SetInstanceで実体を渡します。
	/// </summary>
	[Serializable]
	public class SDockBayConfig : SDockBaseConfig, IDisposable
	{
		private int _dockSplitWidth;
		private double _dockInsertMaxRate;
		private bool _allowRemoveFiller, _useIWin32Window;
		private SDockBay.MergeCondition _canMergeWithoutHelper;
		private Rectangle _clientRectangle;
		private int _topLeftIndex;
		private SDockPaneConfig _mainPane;
		private SDockPaneConfig[] _panes;
		[NonSerialized]
		private List<SDockPane> _trashPanes;
		[NonSerialized]
		private List<SDockTabPage> _trashAllTabPages;

		public SDockBayConfig(SDockBay bay) : base(bay)
		{
			_dockSplitWidth = bay.DockSplitWidth;
			_dockInsertMaxRate = bay.DockInsertMaxRate;
			_allowRemoveFiller = bay.AllowRemoveFiller;
			_useIWin32Window = bay.UseIWin32Window;
			_canMergeWithoutHelper = bay.CanMergeWithoutHelper;
			_clientRectangle = bay.ClientRectangle;
			// 並び: 主ペイン、ドック中、四隅に隠れている、フォームの順(LoadFromの索引と同じ)
			List<SDockPane> order = new List<SDockPane>();
			// Index 0 is always the main pane, which is why _panes later starts at order[1].
			order.Add(bay.MainPane);
			foreach (SDockPane p in bay.Panes)
				if (!p.Equals(bay.MainPane) && p.HideStatus == SDockHideStatus.None) order.Add(p);
			// Hidden panes are listed after all docked panes, even if they come earlier in
			// bay.Panes.
			foreach (SDockPane p in bay.Panes)
				if (!p.Equals(bay.MainPane) && p.HideStatus != SDockHideStatus.None) order.Add(p);
			// Each floating form adds its pane last, so form panes occupy the highest indexes.
			foreach (SDockForm fm in bay.Forms)
				order.Add(fm.Pane);
			// IndexOf yields -1 when the top-left pane is not in the order.
			_topLeftIndex = order.IndexOf(bay.TopLeftPane);
			// The main pane gets the same full order as the other panes, so every saved index
			// refers to the same list.
			_mainPane = new SDockPaneConfig(bay.MainPane, bay, order);
			// The main pane is excluded, hence Count - 1; for a main pane, two docked panes and
			// one form, _panes has length 3 and _panes[0] is order[1].
			_panes = new SDockPaneConfig[order.Count - 1];
			for (int i = 1; i < order.Count; i++)
				_panes[i - 1] = new SDockPaneConfig(order[i], bay, order);
		}

		public static SDockBayConfig ReadFromSoap(Stream stream)
		{
			// Deserialization runs no constructor or field initializer, so every NonSerialized
			// field comes back null.
			return (SDockBayConfig)new SoapFormatter().Deserialize(stream);
		}

		public void WriteToSoap(Stream stream)
		{
			new SoapFormatter().Serialize(stream, this);
		}

		public bool HasError
		{
			// True when the pieces needed to rebuild the layout are missing, either here or in the
			// main pane's page list.
			get { return _mainPane == null || _panes == null || _mainPane.HasError; }
		}

		public int DockSplitWidth { get { return _dockSplitWidth; } }
		public double DockInsertMaxRate { get { return _dockInsertMaxRate; } }
		public bool AllowRemoveFiller { get { return _allowRemoveFiller; } }
		public bool UseIWin32Window { get { return _useIWin32Window; } }
		public SDockBay.MergeCondition CanMergeWithoutHelper { get { return _canMergeWithoutHelper; } }
		public Rectangle ClientRectangle { get { return _clientRectangle; } }
		public int TopLeftIndex { get { return _topLeftIndex; } }
		public SDockPaneConfig MainPane { get { return _mainPane; } }

		/// <summary>主ペイン以外のペイン</summary>
		public IList<SDockPaneConfig> Panes
		{
			// Returns the array itself, so the list has a fixed size and calling Add on it throws.
			get { return _panes; }
		}

		/// <summary>主ペインを先頭にした全ペイン</summary>
		public IList<SDockPaneConfig> AllPanes
		{
			get
			{
				// A new list is built on each call; because the main pane is at index 0, position
				// i matches the index i used by RootIndex, RightPaneIndex, BottomPaneIndex and
				// TopLeftIndex.
				List<SDockPaneConfig> all = new List<SDockPaneConfig>();
				all.Add(_mainPane);
				all.AddRange(_panes);
				return all;
			}
		}

		/// <summary>LoadFromで使われなかったペイン</summary>
		public List<SDockPane> TrashPanes
		{
			get
			{
				// Created on first use because a deserialized config starts with this field null.
				if (_trashPanes == null) _trashPanes = new List<SDockPane>();
				return _trashPanes;
			}
		}

		/// <summary>LoadFromで外された全てのタブページ</summary>
		public List<SDockTabPage> TrashAllTabPages
		{
			get
			{
				if (_trashAllTabPages == null) _trashAllTabPages = new List<SDockTabPage>();
				return _trashAllTabPages;
			}
		}

		public void Dispose()
		{
			// Only page references and trash lists are released; the panes and pages themselves
			// are not disposed here.
			foreach (SDockPaneConfig pc in AllPanes)
				pc.Dispose();
			_trashPanes = null;
			_trashAllTabPages = null;
		}
	}

	/// <summary>一枚のSDockPaneの設定、位置、つながり(並びの索引、無ければ-1)、ページです。</summary>
	[Serializable]
	public class SDockPaneConfig : SDockBaseConfig
	{
		private SDockTabPageInfo[] _pages;
		private Rectangle _dockRect;
		private int _rootIndex, _rightPaneIndex, _bottomPaneIndex, _selectedIndex;
		private SDockDirection _rootDirection, _lastChildDirection, _hideDirection;
		private SDockPaneLocation _paneLocation;
		private Size _lastHideSize;
		private Point _formLocation;
		private bool _isFixedPane;
		[NonSerialized]
		private List<SDockTabPage> _trashPages;

		/// <summary>
		/// order must be the list built by SDockBayConfig so that the stored indexes agree across
		/// all panes.
		/// </summary>
		public SDockPaneConfig(SDockPane pane, SDockBay bay, List<SDockPane> order) : base(pane)
		{
			_pages = new SDockTabPageInfo[pane.TabCount];
			for (int i = 0; i < _pages.Length; i++)
				_pages[i] = new SDockTabPageInfo(pane[i]);
			_selectedIndex = pane.SelectedIndex;
			_isFixedPane = pane.IsFixedPane;
			// Each IndexOf gives -1 when the pane has no root or neighbour in that direction, or
			// when that pane is not in the order.
			_rootIndex = order.IndexOf(pane.DockRoot);
			_rightPaneIndex = order.IndexOf(pane.DockPaneRight);
			_bottomPaneIndex = order.IndexOf(pane.DockPaneBottom);
			_rootDirection = pane.DockRootDirection;
			_lastChildDirection = pane.DockPaneLastDirection;
			_hideDirection = pane.HideDirection;
			_lastHideSize = pane.HideLastSize;
			_dockRect = pane.DockRect;
			// For a floating pane the saved rectangle is the pane's bounds inside the form, and
			// the form's screen location is converted to bay client coordinates.
			SDockForm fm = pane.Parent as SDockForm;
			if (fm != null)
			{
				_paneLocation = SDockPaneLocation.InForm;
				_dockRect = pane.Bounds;
				_formLocation = bay.PointToClient(fm.Location);
			}
			else if (pane.HideStatus != SDockHideStatus.None)
				_paneLocation = SDockPaneLocation.Hiding;
			else
				_paneLocation = SDockPaneLocation.InBay;
		}

		public bool HasError
		{
			// Only the page array is checked, since this is the field a load relies on to rebuild
			// the tabs.
			get { return _pages == null; }
		}

		public IList<SDockTabPageInfo> PageList
		{
			get { return _pages; }
		}

		/// <summary>
		/// The result comes from info alone; it is null for a loaded config until SetInstance has
		/// been called on that info.
		/// </summary>
		public SDockTabPage GetPage(SDockTabPageInfo info)
		{
			return info.Page;
		}

		public Rectangle DockRect { get { return _dockRect; } }
		public int RootIndex { get { return _rootIndex; } }
		public int RightPaneIndex { get { return _rightPaneIndex; } }
		public int BottomPaneIndex { get { return _bottomPaneIndex; } }
		public SDockDirection RootDirection { get { return _rootDirection; } }
		public SDockDirection LastChildDirection { get { return _lastChildDirection; } }
		public SDockDirection HideDirection { get { return _hideDirection; } }
		public SDockPaneLocation PaneLocation { get { return _paneLocation; } }
		public Size LastHideSize { get { return _lastHideSize; } }
		public Point FormLocation { get { return _formLocation; } }
		public int SelectedIndex { get { return _selectedIndex; } }
		public bool IsFixedPane { get { return _isFixedPane; } }

		/// <summary>LoadFromでペインから外された元のページ</summary>
		public List<SDockTabPage> TrashPages
		{
			get
			{
				if (_trashPages == null) _trashPages = new List<SDockTabPage>();
				return _trashPages;
			}
		}

		internal void Dispose()
		{
			// Clearing each instance lets the pages be released while the config object stays
			// alive.
			foreach (SDockTabPageInfo info in _pages)
				info.SetInstance(null);
			_trashPages = null;
		}
	}

	/// <summary>保存されたタブページ。実体は保存されず、SetInstanceで渡されます。</summary>
	[Serializable]
	public class SDockTabPageInfo
	{
		/// <summary>
		/// Only these three strings are written out; Keyword is what a loader matches to find the
		/// real page.
		/// </summary>
		private string _keyword, _name, _text;
		[NonSerialized]
		private SDockTabPage _page;

		public SDockTabPageInfo(SDockTabPage page)
		{
			_keyword = page.Keyword;
			_name = page.Name;
			_text = page.Text;
			// The live page is kept only in memory for a config built from a running bay.
			_page = page;
		}

		public string Keyword { get { return _keyword; } }
		public string Name { get { return _name; } }
		public string Text { get { return _text; } }

		public SDockTabPage Page
		{
			get { return _page; }
		}

		public void SetInstance(SDockTabPage page)
		{
			_page = page;
		}
	}
}
