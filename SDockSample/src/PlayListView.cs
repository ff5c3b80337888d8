/*
 * A details-mode ListView with one row per media file, showing number, extension and name columns,
 * and keyed by full path in a dictionary that blocks duplicates. Rows come from AddItem,
 * InsertItem, and file or folder drops filtered by MediaLoader.Extentions. Each row's Tag is its
 * FileInfo, which the indexer and SelectedFirstInfo return. A left double-click on a selection
 * raises ItemDoubleClicked. On resize the Name column stretches to fill the width, and a lone
 * horizontal scroll bar is hidden during non-client size calculation.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace SDockSample
{
  /// <summary>
  /// プレイリスト表示用カスタムリストコントロール
  /// </summary>
	public class PlayListView : ListView
	{
	  [DllImport("user32.dll")]
	  private static extern int GetWindowLong(IntPtr hWnd, GWL index);

	  private enum GWL : int
	  {
	    WINDPROC = (-4),
	    HINSTANCE = (-6),
	    HWNDPARENT = (-8),
	    STYLE = (-16),
	    EXSTYLE = (-20),
	    USERDATA = (-21),
	    ID = (-12)
	  }
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WS_VSCROLL = 0x00200000;
		private const int WS_HSCROLL = 0x00100000;
		[DllImport("User32.dll")]
		private static extern int ShowScrollBar(System.IntPtr hWnd, int wBar, bool bShow);
		private const int SB_HORZ = 0;
		private const int SB_VERT = 1;
		private const int SB_CTL = 2;
		private const int SB_BOTH = 3;

		protected override void Dispose( bool disposing )
		{
		  if (disposing)
		  {
		    if (components != null)
		    {
		      components.Dispose();
		    }
		  }
		  // The path map is cleared and the loader reference dropped on every Dispose call,
		  // whatever the value of disposing.
		  this.DisposeFinfo();
		  this._loader = null;
		  base.Dispose(disposing);
		}

		#region InitializeComponent()
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
		  this.cNo = new ColumnHeader();
		  this.cType = new ColumnHeader();
		  this.cName = new ColumnHeader();
		  this.SuspendLayout();
		  // 
		  // cNo
		  // 
		  this.cNo.Text = "No";
		  this.cNo.Width = 20;
		  // 
		  // cType
		  // 
		  this.cType.Text = "Type";
		  this.cType.Width = 40;
		  // 
		  // cName
		  // 
		  this.cName.Text = "Name";
		  this.cName.Width = 100;
		  // 
		  // PlayListView
		  // 
		  this.AllowDrop = true;
		  this.BorderStyle = BorderStyle.None;
		  this.Columns.AddRange(new ColumnHeader[] {
		    this.cNo, this.cType,					
		    this.cName});
		  this.FullRowSelect = true;
		  this.View = View.Details;
		  this.ResumeLayout(false);
		}
		#endregion

		public PlayListView()
		{
		  InitializeComponent();
		  // Must run before any AddItem, InsertItem or RemoveItem call, because those use the
		  // dictionary without a null check.
		  InitializeFinfo();
			this.MultiSelect = false;
			this.HideSelection = false;
		}

		int _mySize;
		protected override void OnResize(EventArgs e)
		{
			if (!this.Width.Equals(_mySize))
			{
				// Example: at a width of 300, with No at 20 and Type at 40, Name gets 300 - 20 -
				// 40 - 2 = 238. The current column widths are read, so widths the user has changed
				// are taken into account.
				int width = this.Width - cNo.Width - cType.Width - 2;
				// If no positive width remains, the columns stay as they are and _mySize is not
				// updated, so the next resize tries again.
				if (width > 0)
				{
					this.SuspendLayout();
					cName.Width = width;
					base.OnResize(e);
					this.ResumeLayout(false);
					_mySize = this.Width;
				}
				else
				{
					base.OnResize(e);
				}
			}
			else
			{
				base.OnResize(e);
			}
		}
    /// <summary>
		/// Message 
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NCCALCSIZE)
			{
				// Masking keeps only the two scroll-bar bits. Only the horizontal-only case is
				// handled: the bar is hidden and the message returns without default processing.
				// Both bars, vertical only, or no bars all go on to base.WndProc.
				int style = GetWindowLong(this.Handle,PlayListView.GWL.STYLE );	
				style &= WS_HSCROLL + WS_VSCROLL;
				switch (style)
				{
					case WS_HSCROLL:
						ShowScrollBar(this.Handle, SB_HORZ, false);
						return;
				}
			}
			base.WndProc(ref m);
		}

    /// <summary>
    /// リスト名
    /// </summary>
		public string ListName
		{
			get { return _listName; }
			set { _listName = value; }
		}
		string _listName;

		/// <summary>
		/// 最大プレイヤー数
		/// </summary>
		public int MaxPlayerCnt
		{
			get { return _maxPlayerCnt; }
			set 
			{ 
				_maxPlayerCnt = value;
				// Lowering the maximum below the current selection pulls the selection down to the
				// new maximum; raising it leaves the selection unchanged.
				if (_selectedPlayer > _maxPlayerCnt)
				{
					_selectedPlayer = value;
				}
			}
		}
		int _maxPlayerCnt;

		/// <summary>
		/// 現在選択プレイヤー番号
		/// </summary>
		public int SelectedPlayer
		{
			get { return _selectedPlayer; }
			set 
			{ 
				// Clamps to 0..MaxPlayerCnt: with a maximum of 4, setting 7 gives 4 and setting -1
				// gives 0; a negative maximum always gives 0.
				var buf = Math.Max(0,Math.Min(_maxPlayerCnt,value));
				_selectedPlayer = buf;
			}
		}
		int _selectedPlayer;

		/// <summary>
		/// メディア ローダー
		/// </summary>
		public MediaLoader Loader
		{
			get { return _loader; }
			set { _loader = value; }
		}
		MediaLoader _loader;

    /// <summary>
    /// Maps each full path to its row, so AddItem and InsertItem skip a path already present and
    /// RemoveItem finds the row without scanning.
    /// </summary>
    Dictionary<string, ListViewItem> _finfo;

    private void InitializeFinfo()
    {
      _finfo = new Dictionary<string, ListViewItem>();
    }

    private void DisposeFinfo()
    {
      if (_finfo != null)
      {
        _finfo.Clear();
      }
    }

    public void AddItem(FileInfo fi)
    {
      if (fi != null)
      {
        if (!_finfo.ContainsKey(fi.FullName))
        {
          string[] items = new string[3];
          // The number is Count+1 when the row is added; rows are not renumbered, so the numbers
          // have gaps after a removal.
          items[0] = (Items.Count + 1).ToString();
          // Example: C:\m\song.mp3 gives type mp3 and name song. A file with no extension has an
          // empty Extension, and Substring(1) then throws ArgumentOutOfRangeException.
          items[1] = fi.Extension.Substring(1);
          items[2] = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
          ListViewItem lvi = new ListViewItem(items);
          _finfo.Add(fi.FullName, lvi);
          lvi.Tag = fi;
          this.Items.Add(lvi);
        }
      }
    }
    public void InsertItem(FileInfo fi, int index)
    {
      if (fi != null)
      {
        if (!_finfo.ContainsKey(fi.FullName))
        {
          int newIndex = Math.Max(0, Math.Min(index, Items.Count));
          string[] items = new string[3];
          items[0] = (newIndex + 1).ToString();
          items[1] = fi.Extension.Substring(1);
          items[2] = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
          ListViewItem lvi = new ListViewItem(items);
          lvi.Tag = fi;
          Items.Insert(index, lvi);
          _finfo.Add(fi.FullName, lvi);
        }
      }
    }
    public void RemoveItem(FileInfo fi)
    {
      if (fi != null)
      {
        string key = fi.FullName;
        if (_finfo.ContainsKey(key))
        {
          Items.Remove(_finfo[key]);
          _finfo.Remove(key);
        }
      }
    }

    public FileInfo this[int index]
    {
      get
      {
        // Returns null for a row whose Tag is not a FileInfo; an index outside the rows throws
        // from the Items collection. MediaLoader.Play and PlayNext read their files through this
        // indexer.
        return this.Items[index].Tag as FileInfo;
      }
    }
    public FileInfo SelectedFirstInfo
    {
      get {
        if (SelectedItems.Count > 0)
        {
          ListViewItem item = SelectedItems[0];
          return item.Tag as FileInfo;
        }
        return null;
      }
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);
			if (e.Button == MouseButtons.Left)
			{
				if (this.SelectedItems.Count > 0 && _ItemDoubleClicked != null)
				{
					_ItemDoubleClicked(this, EventArgs.Empty);
				}
			}
    }

    public event EventHandler ItemDoubleClicked
    {
      add
      {
        _ItemDoubleClicked += value; 
      }
      remove
      {
        _ItemDoubleClicked -= value;
      }
    }
    EventHandler _ItemDoubleClicked;

    protected override void OnDragEnter(DragEventArgs drgevent) 
    {
      // Only the first dropped path is checked, and Link is offered without testing whether it
      // exists or is supported; the filtering is done in OnDragDrop.
      if (drgevent.Data.GetDataPresent("FileNameW"))
      {
        string[] fileNames = drgevent.Data.GetData("FileNameW") as string[];
        if (fileNames != null && fileNames.Length > 0)
        {
          FileInfo finfo = new FileInfo(fileNames[0]);
          if (finfo != null)
          {
            drgevent.Effect = DragDropEffects.Link;
          }
          else
          {
            base.OnDragEnter(drgevent);
          }
        }
        else
        {
          base.OnDragEnter(drgevent);
        }
      }
      else
      {
        base.OnDragEnter(drgevent);
      }
    }
    protected override void OnDragDrop(DragEventArgs drgevent) 
    {
      if (drgevent.Data.GetDataPresent("FileNameW"))
      {
        string[] fileNames = drgevent.Data.GetData("FileNameW") as string[];
        if (fileNames != null && fileNames.Length > 0)
        {
          FileInfo finfo = new FileInfo(fileNames[0]);
          if (finfo != null)
          {
            if (finfo.DirectoryName.Length > 0)
            {
              // A supported existing file is added. Anything else is read as a folder if one exists, and its
              // top-level supported files are added in the order GetFiles returns them.
              if ( finfo.Exists && MediaLoader.Extentions.Contains(finfo.Extension))
              {
                this.AddItem(finfo);
              }
              else
              {
                DirectoryInfo dinfo = new DirectoryInfo(finfo.FullName);
                foreach (var fi in dinfo.Exists ? dinfo.GetFiles() : new FileInfo[0])
                {
                  // The extension check is an exact, case-sensitive list lookup, so a file ending
                  // in .MP3, for example, is not added.
                  if (fi.Exists && MediaLoader.Extentions.Contains(fi.Extension))
                  {
                    this.AddItem(fi);
                  }
                }
              }
            }
            else
            {
              base.OnDragDrop(drgevent);
            }
          }
          else
          {
            base.OnDragDrop(drgevent);
          }
        }
        else
        {
          base.OnDragDrop(drgevent);
        }
      }
      else
      {
        base.OnDragDrop(drgevent);
      }
    }

    private System.ComponentModel.IContainer components;

    #region Column Header

    private ColumnHeader cNo;
    private ColumnHeader cType;
    private ColumnHeader cName;
    #endregion
  }
}
