/*
 * Wraps an embedded Windows Media Player control in a user control that plays single files or
 * steps through a PlayListView. Play records the list and its selected row. When the player
 * reports state 8 and then state 9, the first PlayStateChange handler calls PlayNext, which
 * selects the next row and loads its file. A second handler, on state 3, updates FInfo and raises
 * ChangedPlayFile if the playing URL differs from FInfo. Files can also come from LoadFrom or from
 * the context menu's open-file dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using AxWMPLib;

namespace SDockMMB
{
	public class MediaLoader : System.Windows.Forms.UserControl
	{
		Color _backColor;
		/// <summary>
		/// The color is kept in this class's own field, not the base property, so the getter
		/// returns the last value set, or Color.Empty before any set; ForeColor below works the
		/// same way.
		/// </summary>
		public override Color BackColor 
		{
			get{ return this._backColor;}
			set{ this._backColor = value;}
		}
		Color _foreColor;
		public override Color ForeColor 
		{
			get{ return this._foreColor;}
			set{ this._foreColor = value;}
		}
		/// <summary>
		/// The list given to the last Play call; PlayNext advances through it with _currentIndex,
		/// and Dispose sets it to null.
		/// </summary>
		PlayListView _mylv;
		int _currentIndex;
		/// <summary>
		/// Holds 1 only between a state-8 event and the next event; any other state resets it to 0.
		/// </summary>
		Int32 _stateChanged = 0;
		/// <summary>
		/// Shared by all instances, and both LoadableExtentions and Extentions return this same
		/// list object, so a change made through either is seen everywhere.
		/// </summary>
		static List<string> _ptnList = new List<string>( new string [] {".asf",".wm","wma",".wmv",".wmd",
										".wav",".snd" ,".au",".aif",".aifc",".aiff",".wma",".mp3",".avi",".wmv",
										".mpeg",".mpg",".m1v",".mp2",".mpa",".mpe",
										".asx",".wax",".m3u",".wpl",".wvx",".wmx"} );

		public MediaLoader()
		{
          InitializeComponent();
			this.AllowDrop = true;
			this.axWindowsMediaPlayer1.AllowDrop = true;
			this.axWindowsMediaPlayer1.stretchToFit = true;
			// Both PlayStateChange handlers are attached, and the end-of-media tracker is added
			// before the FInfo updater, so it runs first for each event.
			this.axWindowsMediaPlayer1.PlayStateChange += axWindowsMediaPlayer1_PlayStateChange;
			this.axWindowsMediaPlayer1.GotFocus += axWindowsMediaPlayer1_GotFocus;
			this.axWindowsMediaPlayer1.PlayStateChange += axWindowsMediaPlayer1_Playing;
		}

		FileInfo _fInfo;
		/// <summary>
		/// 再生しているファイルが変わった時に発生します（FInfo がそのファイル）
		/// </summary>
		public event EventHandler ChangedPlayFile;

		/// <summary>
		/// 再生しているファイル
		/// </summary>
		public FileInfo FInfo
		{
			get { return _fInfo; }
		}

		public static List<string> LoadableExtentions
		{
			get { return _ptnList; }
		}

		/// <summary>
		/// ファイルを再生する
		/// </summary>
		public void LoadFrom(FileInfo fi)
		{
			// A null or missing file is ignored. This path leaves _mylv and _currentIndex as they
			// are, so at media end PlayNext still follows the list that Play last set.
			if (fi != null && fi.Exists)
			{
				this.axWindowsMediaPlayer1.URL = fi.FullName;
			}
		}

		/// <summary>
		/// ファイルを開くダイアログで選んだファイルを再生する
		/// </summary>
		public void LoadFromOpenFileDialog()
		{
			ファイルを開くToolStripMenuItem_Click(this, EventArgs.Empty);
		}

		void axWindowsMediaPlayer1_Playing(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			string url = this.axWindowsMediaPlayer1.URL;
			// Full paths are compared so that a relative URL still matches the stored FInfo;
			// repeated state-3 events for the same file raise ChangedPlayFile only once.
			if (e.newState == 3 && url.Length > 0 && (_fInfo == null || _fInfo.FullName != Path.GetFullPath(url)))
			{
				_fInfo = new FileInfo(url);
				if (ChangedPlayFile != null)
				{
					ChangedPlayFile(this, EventArgs.Empty);
				}
			}
		}

		void axWindowsMediaPlayer1_GotFocus(object sender, EventArgs e)
		{
			this.Focus();
		}

    /// <summary>
		/// コントロール　コンテキストメニューストリップを返す
		/// </summary>
		public ContextMenuStrip GetContextMenuStrip()
		{
			return this.contextMenuStrip1;
		}

		/// <summary>
		/// プレイリストから再生
		/// </summary>
		public void Play(PlayListView lv)
		{
			if (lv.SelectedIndices.Count > 0)
			{
				try
				{
					// The list is stored before the file loads, so the end-of-media chain can
					// carry on from this row.
					_mylv = lv;
					_currentIndex = lv.SelectedIndices[0];
					FileInfo fi = lv[_currentIndex];
					if (fi != null)
					{
						this.axWindowsMediaPlayer1.URL = fi.FullName;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
		}
		private void PlayNext()
		{
			if( _mylv != null && _mylv.Items.Count > 0)
			{
				if( _currentIndex < _mylv.Items.Count)
					_mylv.Items[_currentIndex].Selected =false;
				// Example: with 3 items and _currentIndex 2, row 2 is deselected, the index
				// becomes 3 and the method returns, so playback stops after the last row; a later
				// call moves the index further and returns again.
				_currentIndex++;
				if( _currentIndex > _mylv.Items.Count-1)
					return;
				FileInfo fi = _mylv[_currentIndex];
				try{
					if (fi != null)
					{ 
						_mylv.Items[_currentIndex].Selected = true;
						_mylv.Focus();
						this.Focus();
						this.axWindowsMediaPlayer1.URL = fi.FullName;
					}
				}catch( Exception ex )
				{
					MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// ファイルを開く
		/// </summary>
		private void ファイルを開くToolStripMenuItem_Click(object sender, EventArgs e)
		{
      OpenFileDialog dlg = new OpenFileDialog();
      string filter = "Windows Media ファイル(asf) (*.asf;*.wm;*.wma;*.wmv;*.wmd)|*.asf;*.wm;*.wma;*.wmv;*.wmd";
      filter += "|Windows オーディオファイル(wav) (*.wav;*.snd;*.au,;*.aif;*.aifc;*.aiff;*.wma;*.mp3)|*.wav;*.snd;*.au,;*.aif;*.aifc;*.aiff;*.wma;*.mp3";
      filter += "|Windows ビデオファイル(avi)(*.avi;*.wmv)|*.avi;*.wmv";
      filter += "|ムービーファイル(mpeg) (*.mpeg;*.mpg;*.m1v;*.mp2;*.mpa;*.mpe)|*.mpeg;*.mpg;*.m1v;*.mp2;*.mpa;*.mpe";
      filter += "|メディア再生リスト (*.asx;*.wax;*.m3u;*.wpl;*.wvx;*.wmx)|*.asx;*.wax;*.m3u;*.wpl;*.wvx;*.wmx";
      dlg.Filter = filter;

      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        try
        {
          this.axWindowsMediaPlayer1.URL = dlg.FileName;
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
        }
      }
		}

		/// <summary>
    /// プレイヤー状態変化時の処理
    /// </summary>
		void axWindowsMediaPlayer1_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
    {
        // Example: an 8 event sets the flag, and a 9 event right after it calls PlayNext. If any
        // other state arrives between them, the flag is cleared and the list does not advance.
        switch (e.newState)
        {
          case 8: // MediaEnded
            _stateChanged = 1;
            break;
          case 9: // Transitioning
            if (_stateChanged == 1)
            {
              // play next file
              PlayNext();
            }
            _stateChanged = 0;
            break;
          default:
            _stateChanged = 0;
            break;
        }
    }

		public static List <string> Extentions
		{
			get { return _ptnList; }
		}

	  #region Windows.Forms

	  /// <summary>
	  /// クリーンアップ
	  /// </summary>
	  protected override void Dispose( bool disposing )
		{
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      _mylv = null;
      base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		private System.ComponentModel.IContainer components;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ファイルを開くToolStripMenuItem;
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaLoader));
          this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
          this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
          this.ファイルを開くToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
          this.contextMenuStrip1.SuspendLayout();
          this.SuspendLayout();
          // 
          // axWindowsMediaPlayer1
          // 
          this.axWindowsMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.axWindowsMediaPlayer1.Enabled = true;
          this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 0);
          this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
          this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
          this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(386, 299);
          this.axWindowsMediaPlayer1.TabIndex = 0;
          // 
          // contextMenuStrip1
          // 
          this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルを開くToolStripMenuItem});
          this.contextMenuStrip1.Name = "contextMenuStrip1";
          this.contextMenuStrip1.Size = new System.Drawing.Size(132, 26);
          // 
          // ファイルを開くToolStripMenuItem
          // 
          this.ファイルを開くToolStripMenuItem.Name = "ファイルを開くToolStripMenuItem";
          this.ファイルを開くToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
          this.ファイルを開くToolStripMenuItem.Text = "ファイルを開く";
          this.ファイルを開くToolStripMenuItem.Click += new System.EventHandler(this.ファイルを開くToolStripMenuItem_Click);
          // 
          // MediaLoader
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.axWindowsMediaPlayer1);
          this.Name = "MediaLoader";
          this.Size = new System.Drawing.Size(386, 299);
          ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
          this.contextMenuStrip1.ResumeLayout(false);
          this.ResumeLayout(false);
		}
		#endregion

	  #endregion

	}
}
