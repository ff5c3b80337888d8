/*
 * Shows one image file at a time and lets the user step through the other images in the same
 * folder. A file arrives by the open dialog, a public LoadFrom call or a drag and drop onto any
 * child control; each path stores the file, lists the folder's images, finds the file's position
 * in that list and hands it to LoadPicture. LoadPicture either docks the picture box to fill the
 * scroll panel and paints a scaled copy itself (auto-size on), or loads the picture box at its
 * natural size (auto-size off). Prev and Next wrap around that list, and ChangedFile tells
 * listeners about the new file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;


namespace SDockMMB
{
	/// <summary>
	/// 画像ビューワ
	/// </summary>
	public partial class PictureLoader : UserControl
	{

		/// <summary>
		/// Display name and pattern are split by the bar; the pattern lists the same extensions as
		/// _patterns, but it is a separate literal.
		/// </summary>
		private const string fileFilter =
			"イメージ ファイル(*.jpg;*.jpeg;*.bmp;*.gif;*.png)"	+
			"|*.jpg;*.jpeg;*.bmp;*.gif;*.png"
			;


		/// <summary>
		/// After a load or a Prev/Next step, _currentFiles[_currentIndex] names the same file as
		/// _currentFile, unless FindIndex found no match and returned -1.
		/// </summary>
		private FileInfo _currentFile;
		private List<FileInfo> _currentFiles;
		private int _currentIndex;
		/// <summary>
		/// Set only in auto-size mode; this control owns it and disposes it on the next load or
		/// mode switch.
		/// </summary>
		private Image _currentImg;
		public event EventHandler ChangedFile;

		/// <summary>
		/// Control size at the last toolbar recalculation; it starts as Size.Empty, so the first
		/// Layout with a real size recalculates.
		/// </summary>
		private Size _lastSz;
		private Color _backColor, _foreColor;


		public PictureLoader()
		{

			InitializeComponent();

			this.SuspendLayout();

			// Prev and Next stay disabled until SetEnabled sees a folder with at least two images.
			this.toolPrev.Enabled = false;

			this.toolNext.Enabled = false;

			// Auto-size starts on, so the first load goes through the scaled painting path.
			this.toolAutoSize.Checked = true;

			this.autoScrollPanel1.AddControl(this.pictureBox1, new Point(0, 0), AnchorStyles.Top | AnchorStyles.Left);

			this.autoScrollPanel1.SetArrowInputDialog();

			this.autoScrollPanel1.SetArrowInputDialog(this.pictureBox1, true);

			this.pictureBox1.Paint += new PaintEventHandler(pictureBox1_Paint);

			this.pictureBox1.SizeChanged += new EventHandler(pictureBox1_SizeChanged);

			this.toolStrip1.Layout += new LayoutEventHandler(toolStrip1_Layout);

			_backColor = base.BackColor;

			_foreColor = base.ForeColor;

			this.toolStrip1.ShowItemToolTips = false;

			this.pictureBox1.AllowDrop = true;

			this.autoScrollPanel1.AllowDrop = true;

			this.toolStrip1.AllowDrop = true;

			// Every child forwards DragEnter and DragDrop to this control's overrides, so a drop
			// on the toolbar, the panel or the picture gets the same check.
			this.toolStrip1.DragEnter += new DragEventHandler(Child_DragEnter);

			this.toolStrip1.DragDrop += new DragEventHandler(Child_DragDrop);

			this.autoScrollPanel1.DragEnter += new DragEventHandler(Child_DragEnter);

			this.autoScrollPanel1.DragDrop += new DragEventHandler(Child_DragDrop);

			this.pictureBox1.DragEnter += new DragEventHandler(Child_DragEnter);

			this.pictureBox1.DragDrop += new DragEventHandler(Child_DragDrop);

			// Button clicks and child focus are reported as this control gaining focus.
			this.toolStrip1.Click += new EventHandler(Child_GotFocus);

			this.toolPrev.Click += new EventHandler(Child_GotFocus);

			this.toolNext.Click += new EventHandler(Child_GotFocus);

			this.toolAutoSize.Click += new EventHandler(Child_GotFocus);

			this.toolOpen.Click += new EventHandler(Child_GotFocus);

			this.autoScrollPanel1.GotFocus += new EventHandler(Child_GotFocus);

			this.pictureBox1.GotFocus += new EventHandler(Child_GotFocus);

			// These icons replace the designer images and switch the buttons to image-only
			// display.
			this.toolOpen.Image = global::SDockMMB.Properties.Resources.standardOrange_Folder_Opened.ToBitmap();
			this.toolOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;

			this.toolNext.Image = global::SDockMMB.Properties.Resources.Forward.ToBitmap();
			this.toolNext.DisplayStyle = ToolStripItemDisplayStyle.Image;

			this.toolPrev.Image = global::SDockMMB.Properties.Resources.Back.ToBitmap();
			this.toolPrev.DisplayStyle = ToolStripItemDisplayStyle.Image;

			// Sizes the spacer label once; false avoids forcing a layout while this control is
			// still suspended.
			OnTSLayout(false);

			this.ResumeLayout();

		}


		private void toolStrip1_Layout(object sender, LayoutEventArgs e)
		{
			// Recalculates only when the control's size differs from the size at the last
			// recalculation, so toolbar layouts from other causes leave the spacer alone.
			if (!this.Size.Equals(_lastSz))
			{
				OnTSLayout(true);
				_lastSz = this.Size;
			}
		}

		/// <summary>
		/// Sets the leading label to half the free width so the buttons sit roughly centred. With
		/// the designer widths 89+6+31+31+6+54=217 and a 300-wide strip: 300-217-10=73, and 73/2
		/// gives a 36-wide label.
		/// </summary>
		private void OnTSLayout(bool dolayout)
		{
			this.toolStrip1.SuspendLayout();
			int tw = this.toolStrip1.Width;
			foreach (ToolStripItem tsi in this.toolStrip1.Items)
			{
				// The spacer is the strip's only label, so skipping labels leaves just the buttons
				// and separators.
				if (!(tsi is ToolStripLabel))
				{
					tw -= tsi.Width;
				}
			}

			tw -= 10;

			this.toolStripLabel1.Width = tw / 2;

			this.toolStrip1.ResumeLayout(dolayout);
		}

		/// <summary>
		/// Raises this control's own GotFocus, so outside subscribers see focus on any child as
		/// focus on this control.
		/// </summary>
		private void Child_GotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void Child_DragDrop(object sender, DragEventArgs e)
		{
			this.OnDragDrop(e);
		}

		private void Child_DragEnter(object sender, DragEventArgs e)
		{
			this.OnDragEnter(e);
		}
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// FileDrop carries the dropped paths as a string array, and only the first one is
			// checked. Without Effect set to Link the drop is refused.
			if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
				if (files != null && files.Length > 0)
				{
					FileInfo finfo = null;

					try
					{
						finfo = new FileInfo(files[0]);
					}
					catch (Exception)
					{
						finfo = null;
					}

					if (finfo != null)
					{
						if (LoadableExtentions.Contains(finfo.Extension.ToLower()))
						{
							drgevent.Effect = DragDropEffects.Link;
						}
					}
				}
			}
			base.OnDragEnter(drgevent);
		}
 
		/// <summary>
		/// Only the first dropped path is used. An accepted image returns before the base call, so
		/// outside DragDrop subscribers see only rejected drops.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
				if (files != null && files.Length > 0)
				{
					FileInfo finfo = null;

					try
					{
						finfo = new FileInfo(files[0]);
					}
					catch (Exception)
					{
						finfo = null;
					}

					if (finfo != null)
					{
						if (LoadableExtentions.Contains(finfo.Extension.ToLower()))
						{
							LoadFrom(finfo);
							return;
						}
					}

				}
			}
			base.OnDragDrop(drgevent);
		}


		/// <summary>
		/// 背景色
		/// </summary>
		override public Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
			}
		}

		/// <summary>
		/// 前景色
		/// </summary>
		override public Color ForeColor
		{
			get
			{
				return _foreColor;
			}
			set
			{
				_foreColor = value;
			}
		}

		/// <summary>
		/// pictureLoaderのツールストリップ
		/// </summary>
		public ToolStrip ToolStrip
		{
			get
			{
				return toolStrip1;
			}
		}


		/// <summary>
		/// In auto-size mode this is the owned _currentImg; otherwise it is the image the picture
		/// box loaded itself.
		/// </summary>
		public Image PicImage
		{
			get
			{
				return _currentImg ?? this.pictureBox1.Image;
			}
		}


		/// <summary>
		/// Loadしているファイル情報
		/// </summary>
		public FileInfo CurrentInfo
		{
			get
			{
				return _currentFile;
			}
		}


		private void pictureBox1_SizeChanged(object sender, EventArgs e)
		{
			// Scaling depends on the box size, so the scaled image must be repainted after every
			// resize.
			if (_currentImg != null)
			{
				pictureBox1.Invalidate();
			}

		}

		/// <summary>
		/// Draws _currentImg scaled to fit and centred. Each branch works out to the smaller of wr
		/// and hr, so the whole image fits with its aspect ratio kept. Example: a 400x200 image in
		/// a 300x300 box is wide in a square box, so width is fitted: scale 0.75 gives 300x150 at
		/// (0,75). A square image counts as tall.
		/// </summary>
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			if (_currentImg != null)
			{
				// イメージのサイズ
				Size rsz = _currentImg.Size;

				if (rsz.Width > 0 && rsz.Height > 0)
				{

					double scl = 1.0;

					// 表示サイズ
					Rectangle re = pictureBox1.ClientRectangle;

					// Clears to the box colour (black from the designer) so the bars beside the
					// image don't keep old pixels.
					e.Graphics.Clear(pictureBox1.BackColor);

					// 描画するサイズ
					Size dsz = re.Size;

					if (dsz.Width > 0 && dsz.Height > 0)
					{

						// 描画する幅のイメージ幅に対する比率
						double wr = (double)dsz.Width / (double)rsz.Width;
						// 描画する高さのイメージ高さに対する比率
						double hr = (double)dsz.Height / (double)rsz.Height;

						if (rsz.Width > rsz.Height)
						{
							// イメージが横長

							if (dsz.Width > dsz.Height)
							{
								// 表示枠が横長

								if (wr > hr)
								{
									//描画範囲（ここだけが横長）は横に余裕を持っているので

									// 縦を合わせる
									scl = (double)dsz.Height / (double)rsz.Height;

									re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

								}
								else
								{
									// 横を合わせる
									scl = (double)dsz.Width / (double)rsz.Width;

									re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

								}
							}
							else
							{
								// 表示枠が縦長
								// 横を合わせる
								scl = (double)dsz.Width / (double)rsz.Width;

								re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

							}

						}
						else
						{
							// イメージが縦長

							if (dsz.Width > dsz.Height)
							{
								// 表示枠が横長
								// 縦を合わせる
								scl = (double)dsz.Height / (double)rsz.Height;

								re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

							}
							else
							{
								// 表示枠が縦長

								if (wr > hr)
								{
									// 描画範囲（縦長）は幅に余裕がある

									// 縦を合わせる
									scl = (double)dsz.Height / (double)rsz.Height;

									re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

								}
								else
								{
									// 横を合わせる
									scl = (double)dsz.Width / (double)rsz.Width;

									re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

								}
							}
						}


						// Centres the scaled rectangle: in the example, (300-300)/2=0 and
						// (300-150)/2=75.
						re.Location = new Point((dsz.Width - re.Width) / 2, (dsz.Height - re.Height) / 2);

						e.Graphics.DrawImage(_currentImg, re);

					}

				}
			}
		}

		/// <summary>
		/// Same fit rules as painting, but within the page margins and offset by their origin.
		/// Example: margins at (100,100) sized 650x900 with a 400x200 image give scale 1.625,
		/// 650x325, placed at (100, 100+287).
		/// </summary>
		public void Print(PrintPageEventArgs e)
		{
			if (_currentImg != null)
			{
				// イメージのサイズ
				Size rsz = _currentImg.Size;

				if (rsz.Width > 0 && rsz.Height > 0)
				{

					double scl = 1.0;

					// 表示サイズ
					Rectangle re = e.MarginBounds;

					// 描画するサイズ
					Size dsz = re.Size;

					if (dsz.Width > 0 && dsz.Height > 0)
					{

						// 描画する幅のイメージ幅に対する比率
						double wr = (double)dsz.Width / (double)rsz.Width;
						// 描画する高さのイメージ高さに対する比率
						double hr = (double)dsz.Height / (double)rsz.Height;

						if (rsz.Width > rsz.Height)
						{
							// イメージが横長

							if (dsz.Width > dsz.Height)
							{
								// 表示枠が横長

								if (wr > hr)
								{
									//描画範囲（ここだけが横長）は横に余裕を持っているので

									// 縦を合わせる
									scl = (double)dsz.Height / (double)rsz.Height;

									re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

								}
								else
								{
									// 横を合わせる
									scl = (double)dsz.Width / (double)rsz.Width;

									re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

								}
							}
							else
							{
								// 表示枠が縦長
								// 横を合わせる
								scl = (double)dsz.Width / (double)rsz.Width;

								re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

							}

						}
						else
						{
							// イメージが縦長

							if (dsz.Width > dsz.Height)
							{
								// 表示枠が横長
								// 縦を合わせる
								scl = (double)dsz.Height / (double)rsz.Height;

								re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

							}
							else
							{
								// 表示枠が縦長

								if (wr > hr)
								{
									// 描画範囲（縦長）は幅に余裕がある

									// 縦を合わせる
									scl = (double)dsz.Height / (double)rsz.Height;

									re.Size = new Size((int)(scl * rsz.Width), dsz.Height);

								}
								else
								{
									// 横を合わせる
									scl = (double)dsz.Width / (double)rsz.Width;

									re.Size = new Size(dsz.Width, (int)(scl * rsz.Height));

								}
							}
						}

						Rectangle re2=e.MarginBounds;

						re.Location = new Point(re2.X + (dsz.Width - re.Width) / 2, e.MarginBounds.Y+(dsz.Height - re.Height) / 2);

						e.Graphics.DrawImage(_currentImg, re);

					}

				}
			}
		}

		/// <summary>
		/// ファイルから読み込む
		/// </summary>
		/// <param name="fname"></param>
		public void LoadFrom(string fname)
		{
			FileInfo fi = null;
			try
			{
				// The FileInfo constructor throws for malformed paths; that is swallowed, and a
				// bad or missing path leaves everything unchanged and raises no ChangedFile.
				fi = new FileInfo(fname);
			}
			catch (Exception)
			{
			}

			if (fi != null && fi.Exists)
			{
				_currentFile = fi;
				_currentFiles = GetInfos(_currentFile);
				_currentIndex = FindIndex(_currentFiles, _currentFile);
				LoadPicture(_currentFile);
				SetEnabled();
			}

		}

		/// <summary>
		/// ファイル情報から読み込む場合
		/// </summary>
		/// <param name="finfo"></param>
		public void LoadFrom(FileInfo finfo)
		{
			if (finfo != null && finfo.Exists)
			{
				_currentFile = finfo;
				_currentFiles = GetInfos(_currentFile);
				_currentIndex = FindIndex(_currentFiles, _currentFile);
				LoadPicture(_currentFile);
				SetEnabled();
			}
			// Raised even when finfo is null or missing and nothing was loaded.
			if (ChangedFile != null)
			{
				ChangedFile(this, EventArgs.Empty);
			}
		}
		private void toolOpen_Click(object sender, EventArgs e)
		{
			LoadFromOpenFileDialog();
		}

		public void LoadFromOpenFileDialog()
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = fileFilter;
				ofd.Title = "イメージを開く";
				// The dialog returns only existing paths, so FileName can be wrapped and loaded
				// directly.
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;

				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					string fname = ofd.FileName;

					_currentFile = new FileInfo(fname);
					_currentFiles = GetInfos(_currentFile);
					_currentIndex = FindIndex(_currentFiles, _currentFile);
					LoadPicture(_currentFile);
					SetEnabled();
				}
			}
			// Raised whether or not the dialog was confirmed.
			if (ChangedFile != null)
			{
				ChangedFile(this, EventArgs.Empty);
			}
		}

		private int FindIndex(List<FileInfo> list, FileInfo info)
		{
			// FileInfo does not override Equals, so IndexOf matches only the same instance; a
			// FileInfo built by the caller falls through to the FullName comparison below.
			int ret = list.IndexOf(info);
			if (ret > -1)
			{
				return ret;
			}
			// 何故か一致しない…
			for (int i = 0; i < list.Count; i++)
			{
				// Exact, case-sensitive comparison of full paths; no match gives -1, which Prev
				// and Next treat as having no position.
				if (list[i].FullName.Equals(info.FullName))
				{
					return i;
				}
			}

			return -1;
		}

		static private List<string> _patterns = new List<string>(
			new string[] { ".jpg", ".jpeg", ".bmp", ".gif", ".png" }
			);

		/// <summary>
		/// Returns the shared list itself, so changes by callers affect drag checks and folder
		/// listing but not the dialog filter.
		/// </summary>
		public static List<string> LoadableExtentions
		{
			get
			{
				return _patterns;
			}
		}

		/// <summary>
		/// 指定されたファイルと同じディレクトリにある画像ファイルを取得する
		/// ソートなし
		/// </summary>
		/// <param name="current"></param>
		/// <returns></returns>
		private List<FileInfo> GetInfos(FileInfo current)
		{
			DirectoryInfo dir = current.Directory;

			// Directory.GetFiles does not guarantee an order, so Prev/Next follow whatever order
			// the file system returns.
			FileInfo[] finfos = dir.GetFiles();

			List<FileInfo> rets = new List<FileInfo>(0);

			foreach (FileInfo finfo in finfos)
			{
				// Lower-casing lets ".JPG" match; files with other extensions are left out.
				if (_patterns.Contains(finfo.Extension.ToLower()))
				{
					rets.Add(finfo);
				}
			}

			return rets;
		}

		private void LoadPicture(FileInfo finfo)
		{
			if (finfo != null)
			{
				// Auto-size off: the picture box loads the file itself and is sized to the image,
				// so the scroll panel can scroll it; the Paint handler draws nothing because
				// _currentImg is null.
				if (!this.toolAutoSize.Checked)
				{
					// オートサイズしない時

					// 大元の画像は消してしまう
					if (_currentImg != null)
					{
						_currentImg.Dispose();
					}
					_currentImg = null;

					//  画像をピクチャボックスにあわせる
					this.pictureBox1.SuspendLayout();
					this.pictureBox1.Dock = DockStyle.None;
					this.pictureBox1.Load(finfo.FullName);
					Size rsz = this.pictureBox1.Image.Size;

					this.pictureBox1.Size = this.pictureBox1.Image.Size;

					this.pictureBox1.ResumeLayout(true);

				}
				else
				{
					// オートサイズ（親パネルにあわせてリサイズ）する時

					// 画像イメージは消しておかないとメモリリークする。
					if (pictureBox1.Image != null)
					{
						Image oldImg = pictureBox1.Image;
						pictureBox1.Image = null;
						oldImg.Dispose();
						oldImg = null;
					}

					// リサイズ後の画像を作る場合のために大元の画像は消しておかないとメモリリークする。
					if (_currentImg != null)
					{
						_currentImg.Dispose();
						_currentImg = null;
					}

					// Image.FromFile keeps the file open until the image is disposed.
					_currentImg = Image.FromFile(finfo.FullName);

					//  画像をピクチャボックスにあわせる
					this.pictureBox1.SuspendLayout();
					// Fill makes the box match the panel so the Paint handler can scale into it.
					this.pictureBox1.Dock = DockStyle.Fill;

					this.pictureBox1.ResumeLayout(true);

					this.pictureBox1.Invalidate();
				}
			}
		}

		private void toolNext_Click(object sender, EventArgs e)
		{
			// Needs at least two files and a known position. With three files, index 2 wraps to 0.
			if (_currentFiles != null && _currentFiles.Count > 1 && _currentIndex > -1)
			{
				int nextIndex = _currentIndex + 1;
				if (nextIndex > _currentFiles.Count - 1)
				{
					nextIndex = 0;
				}
				_currentFile = _currentFiles[nextIndex];
				_currentIndex = nextIndex;
				LoadPicture(_currentFile);
				if (ChangedFile != null)
				{
					ChangedFile(this, EventArgs.Empty);
				}
			}
		}

		private void toolPrev_Click(object sender, EventArgs e)
		{
			// Mirror of Next: index 0 wraps to Count-1, so with three files it goes to 2.
			if (_currentFiles != null && _currentFiles.Count > 1 && _currentIndex > -1)
			{
				int nextIndex = _currentIndex - 1;
				if (nextIndex < 0)
				{
					nextIndex = _currentFiles.Count - 1;
				}
				_currentFile = _currentFiles[nextIndex];
				_currentIndex = nextIndex;
				LoadPicture(_currentFile);
				if (ChangedFile != null)
				{
					ChangedFile(this, EventArgs.Empty);
				}
			}
		}

		private void SetEnabled()
		{
			// Navigation makes sense only with two or more images in the folder.
			if (_currentFile == null || _currentFiles == null || _currentFiles.Count < 2)
			{
				this.toolNext.Enabled = false;
				this.toolPrev.Enabled = false;
			}
			else
			{
				this.toolNext.Enabled = true;
				this.toolPrev.Enabled = true;
			}
		}


		private void toolAutoSize_Click(object sender, EventArgs e)
		{
			// The check is toggled here by hand; the file is then reloaded from disk so the new
			// mode takes effect. No ChangedFile is raised.
			toolAutoSize.Checked = !toolAutoSize.Checked;

			if (_currentFile != null)
			{
				LoadPicture(_currentFile);
			}
		}


	}
}
