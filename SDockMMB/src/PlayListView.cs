/*
 * A details-mode ListView that holds a play list of media files, one row per FileInfo with number,
 * extension and base-name columns. Files arrive through AddItem, InsertItem, ReadFrom or drag and
 * drop, and each path is mirrored in a dictionary keyed by full path, so duplicates are refused
 * and RemoveItem can find the row. ContentChanged turns true on each add, insert or remove and is
 * cleared only by a successful SaveTo, which writes one full path per line in the form ReadFrom
 * parses. The resize handler and window procedure keep the name column filling the width and hide
 * a lone horizontal scroll bar.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing.Design;

namespace SDockMMB
{
    public class PlayListView : ListView
    {
        #region DllImports

        [DllImport("user32.dll", SetLastError = true)]
        static extern int ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, Int32 index);

        enum GWL
        {
            ID = -12,
            HINSTANCE = -6,
            USERDATA = -21,
            EXSTYLE = -20,
            STYLE = -16,
            WINDPROC = -4,
            HWNDPARENT = -8,
        }
        #endregion

        #region Consts

        private const int WM_NCCALCSIZE = 0x0083;
        private const int WS_VSCROLL = 0x00200000;
        private const int WS_HSCROLL = 0x00100000;
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        private const int SB_CTL = 2;
        private const int SB_BOTH = 3;

        #endregion
        /// <summary>
        /// Width at which the name column was last fitted, so a resize to the same width skips the
        /// recalculation.
        /// </summary>
        int _mySize;
        string _listName;
        int _maxPlayerCnt;
        int _selectedPlayer;
        MediaLoader _loader;
        /// <summary>
        /// Maps each listed file's full path to its row and must stay in step with Items; with the
        /// default case-sensitive comparer, paths differing only in case count as different files.
        /// </summary>
        private Dictionary<string, ListViewItem> _finfo;
        /// <summary>
        /// Backs ContentChanged: set by each successful add, insert or remove, and reset only after
        /// SaveTo succeeds.
        /// </summary>
        private bool _changedList = false;

        public PlayListView()
        {
            InitializeComponent();
            this.InitializeFinfo();
            this.MultiSelect = false;
            this.HideSelection = false;
        }
        protected override void OnResize(EventArgs e)
        {

            // Only a real width change refits the columns; layout is suspended so the column
            // change and the base handling apply together.
            if (this.Width.Equals(this._mySize) == false)
            {
                // The name column takes what the number and type columns leave, minus 2 pixels; at
                // the default widths a 300-pixel control gives 300 - 20 - 40 - 2 = 238. If that is
                // not positive, the columns are left alone.
                int x = Width - this.cNo.Width - this.cType.Width - 2;
                if (x > 0)
                {
                    this.SuspendLayout();
                    this.cName.Width = x;
                    base.OnResize(e);
                    this.ResumeLayout(false);
                    _mySize = this.Width;
                    return;
                }
            }
            base.OnResize(e);
        }
        protected override void WndProc(ref Message m)
        {
            // When the non-client area is recalculated and the style shows a horizontal bar
            // without a vertical one, that bar is hidden and the message is swallowed; with both
            // bars or neither, the base procedure runs normally.
            if (m.Msg == PlayListView.WM_NCCALCSIZE)
            {
                int st = GetWindowLong(this.Handle, (int)GWL.STYLE);
                st = st & (WS_HSCROLL | WS_VSCROLL);
                switch (st)
                {
                    case PlayListView.WS_HSCROLL:
                        PlayListView.ShowScrollBar(this.Handle, PlayListView.SB_HORZ, false);
                        return;
                    default:
                        break;
                }
            }
            base.WndProc(ref m);
        }
        public string ListName
        {
            get { return this._listName; }
            set { this._listName = value; }
        }
        public int MaxPlayerCnt
        {
            get { return this._maxPlayerCnt; }
            set
            {
                this._maxPlayerCnt = value;
                // Lowering the maximum pulls a selection that now exceeds it down to the new
                // maximum.
                if (this._selectedPlayer > this._maxPlayerCnt)
                {
                    this._selectedPlayer = value;
                }
            }
        }
        /// <summary>
        /// (1-Base)
        /// </summary>
        public int SelectedPlayer
        {
            get { return this._selectedPlayer; }
            set
            {
                // Clamped to 0 through MaxPlayerCnt; with a maximum of 4, a value of 7 becomes 4
                // and -1 becomes 0.
                this._selectedPlayer = Math.Max(0, Math.Min(this._maxPlayerCnt, value));
            }
        }
        public MediaLoader Loader
        {
            get { return this._loader; }
            set { this._loader = value; }
        }
        private void InitializeFinfo()
        {
            this._finfo = new Dictionary<string, ListViewItem>();
        }
        private void DisposeFinfo()
        {
            if (this._finfo != null)
            {
                this._finfo.Clear();
            }
            _finfo = null;
        }
        public bool ContentChanged
        {
            get { return this._changedList; }
        }
        public void AddItem(FileInfo fi)
        {
            // Null or already-listed paths are ignored, so a file never appears twice and
            // ContentChanged is left as it was.
            if (fi != null && this._finfo.ContainsKey(fi.FullName) == false)
            {
                // Row text is the 1-based position at the end of the list, the extension without
                // its dot, and the name without its extension; song.mp3 appended after two rows
                // gives 3, mp3, song. A file with no extension makes Substring(1) throw.
                string[] s = new string[]
                {
                    (this.Items.Count + 1).ToString(),
                    fi.Extension.Substring(1),
                    fi.Name.Substring(0,fi.Name.Length - fi.Extension.Length),
                };
                ListViewItem item = new ListViewItem(s);
                this._finfo.Add(fi.FullName, item);
                item.Tag = fi;
                this.Items.Add(item);
                this._changedList = true;
            }
        }
        public void InsertItem(FileInfo fi, int index)
        {
            if (fi != null && this._finfo.ContainsKey(fi.FullName) == false)
            {
                // The displayed number comes from the index clamped into 0 through Count, so 10 on
                // a three-row list shows 4.
                int i = Math.Max(0, Math.Min(index, this.Items.Count));
                string[] s = new string[]
                {
                    (1 + i).ToString(),
                    fi.Extension.Substring(1),
                    fi.Name.Substring(0,fi.Name.Length - fi.Extension.Length),
                };
                ListViewItem item = new ListViewItem(s);
                item.Tag = fi;
                this.Items.Insert(index, item);
                this._finfo.Add(fi.FullName, item);
                this._changedList = true;
            }
        }
        public void RemoveItem(FileInfo fi)
        {
            if (fi != null)
            {
                string fname = fi.FullName;
                // Lookup goes through the dictionary, so only a FileInfo whose full path is listed
                // removes anything.
                if (this._finfo.ContainsKey(fname))
                {
                    this.Items.Remove(this._finfo[fname]);
                    this._finfo.Remove(fname);
                    this._changedList = true;
                }
            }
        }
        public FileInfo this[int index]
        {
            get
            {
                return this.Items[index].Tag as FileInfo;
            }
        }
        public FileInfo SelectedFirstInfo
        {
            get
            {
                if (this.SelectedItems.Count > 0)
                {
                    ListViewItem i = this.SelectedItems[0];
                    return i.Tag as FileInfo;
                }
                return null;
            }
        }
        /// <summary>
        /// saves list to a file.
        /// </summary>
        /// <returns>Error Message String if error occured.</returns>
        public string SaveTo(string fname)
        {
            // Writes each row's full path on its own line, replacing any existing file, and skips
            // rows whose Tag is not a FileInfo; success returns an empty string, so callers test
            // the result instead of catching exceptions.
            FileInfo fi;
            try
            {
                using (FileStream fs = new FileStream(fname, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        foreach (ListViewItem i in this.Items)
                        {
                            fi = i.Tag as FileInfo;
                            if (fi != null)
                            {
                                sw.WriteLine(fi.FullName);
                            }
                        }
                    }
                }
                // Reached only after both using blocks have closed and flushed the writers, so the
                // list counts as saved only once the file is complete.
                this._changedList = false;
                return "";
            }
            catch (Exception e)
            {
                if (fname != null)
                {
                    return fname + "\r\n" + e.StackTrace;
                }
                else
                {
                    return "nullFile" + e.StackTrace;
                }
            }
        }
        /// <summary>
        /// Reads List from a file.
        /// </summary>
        public bool ReadFrom(string fname)
        {
            if (File.Exists(fname))
            {
                // listview backup
                ListViewItem[] items_Bak = new ListViewItem[Items.Count];
                // The current rows and path map are copied before clearing, so the earlier list
                // can be put back if reading fails or finds nothing usable.
                this.Items.CopyTo(items_Bak, 0);
                Dictionary<string, ListViewItem> _finfoBak = new Dictionary<string, ListViewItem>(_finfo);
                this.Items.Clear();
                if (this._finfo != null)
                {
                    this._finfo.Clear();
                }
                try
                {
                using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        while (sr.EndOfStream == false)
                        {
                            string str = sr.ReadLine();
                            // An error on one line, such as an invalid path, is swallowed so one
                            // bad entry does not stop the rest.
                            try
                            {
                                FileInfo fi = new FileInfo(str);
                                // Only existing files whose extension, with its leading dot, is in
                                // MediaLoader's list are kept; AddItem then numbers them and drops
                                // duplicates.
                                if (fi != null && fi.Exists && MediaLoader.LoadableExtentions.Contains(fi.Extension))
                                {
                                    AddItem(fi);
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
                }
                catch (Exception)
                {
                    // A failure opening or reading the file restores the earlier rows and map,
                    // then rethrows to the caller.
                    this.Items.Clear();
                    _finfo = _finfoBak;
                    this.Items.AddRange(items_Bak);
                    throw;
                }
                // listview reset when list contents is zero.
                if (this.Items.Count == 0)
                {
                    // Items is already empty here, so the backup is added back as it was; false
                    // tells the caller that nothing was loaded.
                    _finfo = _finfoBak;
                    this.Items.AddRange(items_Bak);
                    return false;
                }
                // Each accepted line went through AddItem, so ContentChanged is now true even
                // though the list matches the file.
                return true;
            }
            return false;
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Raised only for a left-button double-click while a row is selected.
            if (e.Button == MouseButtons.Left && SelectedItems.Count > 0)
            {
                if (this.ItemDoubleClicked != null)
                {
                    ItemDoubleClicked(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler ItemDoubleClicked;
        protected override void OnDragEnter(DragEventArgs drgevent)
        {

            // A FileInfo constructor never returns null, so any file drop carrying at least one
            // path is offered as a link; the path itself is checked only on drop.
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] str = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
                if (str != null && str.Length > 0)
                {
                    FileInfo f = new FileInfo(str[0]);
                    if (f != null)
                    {
                        drgevent.Effect = DragDropEffects.Link;
                        return;
                    }
                }
            }
            base.OnDragEnter(drgevent);
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] str = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
                if (str != null && str.Length > 0)
                {
                    FileInfo f = new FileInfo(str[0]);
                    // Only the first dropped path is used. A file must exist and have a loadable
                    // extension; a folder adds its own files, not those in subfolders, filtered
                    // the same way. Either way the drop is handled here and the base handler is
                    // skipped.
                    if (f != null && f.DirectoryName.Length > 0)
                    {
                        // File
                        if (f.Exists && MediaLoader.LoadableExtentions.Contains(f.Extension))
                        {
                            this.AddItem(f);
                        }
                        // Directory
                        else if (Directory.Exists(f.FullName))
                        {
                            DirectoryInfo di = new DirectoryInfo(f.FullName);
                            FileInfo[] fiarr = di.GetFiles();
                            foreach (FileInfo fi in fiarr)
                            {
                                if (fi.Exists && MediaLoader.LoadableExtentions.Contains(fi.Extension))
                                {
                                    this.AddItem(fi);
                                }
                            }
                        }
                        return;
                    }
                }
            }
            base.OnDragDrop(drgevent);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            DisposeFinfo();
            _loader = null;
            base.Dispose(disposing);
        }
        #region コンポーネント デザイナで生成されたコード
        private IContainer components;

        /// <summary>
        /// The three columns start at 20, 40 and 100 pixels wide; OnResize later stretches only the
        /// name column.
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
            this.Columns.AddRange(new ColumnHeader[]
            {
                this.cNo,
                this.cType,
                this.cName,
            });
            this.FullRowSelect = true;
            this.View = View.Details;
            this.ResumeLayout(false);
        }
        private ColumnHeader cType;
        private ColumnHeader cName;
        private ColumnHeader cNo;
        #endregion
    }
}
