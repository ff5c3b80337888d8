/*
 * Shows the user's Windows Favorites folder as a tree of folders and .url shortcuts, inside a
 * control with a small menu strip. InitNodes rebuilds the whole tree from disk, recursing through
 * AddNodes. Each shortcut node stores its FileInfo in Tag, while folder nodes keep a null Tag, and
 * the mouse handlers and GetUrl use that Tag to tell the two apart. Pressing on a shortcut's label
 * arms a drag that the next mouse move turns into a file-drop drag of the .url file. The add menu
 * item works only once Browser is set: it sends the browser's document window the add-favorite
 * command and then reloads the tree, while the other menu item opens the shell's favorites
 * organizer.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SDockMMB.Properties;

namespace SDockMMB
{
    internal class FavoritesSelector : UserControl
    {
        public const int S_OK = 0;
        /// <summary>
        /// Command identifier that ShowAddToFavorites sends as the WM_COMMAND wParam to the
        /// browser's document window.
        /// </summary>
        private const int ID_IE_CONTEXTMENU_ADDFAV = 2261;

        public const int WM_COMMAND = 0x111;

        /// <summary>
        /// GetWindow command codes; ShowAddToFavorites uses GW_CHILD twice to step from the browser
        /// window to its first child, and then to that child's first child.
        /// </summary>
        public const int GW_HWNDNEXT = 2;
        public const int GW_CHILD = 5;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(HandleRef hhWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string pClassName, string pWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr next,

                                           string sClassName, string sWindowTitle);
        [DllImport("user32.Dll")]
        public static extern void GetClassName(int h, StringBuilder s, int nMaxCount);

        /// <summary>
        /// Class identifier that ShellUIHelperMiscCommands passes to Type.GetTypeFromCLSID to
        /// create the shell UI helper COM object.
        /// </summary>
        public static Guid CLSID_ShellUIHelper = new Guid("64AB4BB7-111E-11D1-8F79-00C04FC2FBE1");

        /// <summary>
        /// Set to the Favorites folder path at the start of each InitNodes.
        /// </summary>
        private string rootDirectory = "";

        /// <summary>
        /// Maps each folder's full path to its tree node; InitNodes replaces it with an empty map
        /// each time, so paths from an earlier load cannot collide with Add on the new one.
        /// </summary>
        private Dictionary<string, TreeNode> _direNodes;
        /// <summary>
        /// True from a press on a shortcut label until the pointer moves (which starts the drag),
        /// the button is released, or focus leaves the tree.
        /// </summary>
        private bool _mouseDown;
        private ExtendedWebBrowser mBrowser;
        /// <summary>
        /// Passed by reference as the option argument to ShowBrowserUI; nothing here assigns it, so
        /// it stays null.
        /// </summary>
        private object mNullObj;

        /// <summary>
        /// InitializeComponent must run before InitializeImages and the event hookups, because it
        /// creates the tree, image list and menu items they use. Setting Browser to null disables
        /// the add item until a browser is attached.
        /// </summary>
        public FavoritesSelector()
        {
            _direNodes = new Dictionary<string, TreeNode>();
            this.InitializeComponent();
            this.InitializeImages();
            mTSMenuAdd.Click += mTSMenuAdd_Click;
            Browser = null;

            treeView1.MouseDown += treeView1_MouseDown;
            treeView1.MouseUp   += treeView1_MouseUp;
            treeView1.MouseMove += treeView1_MouseMove;
            treeView1.MouseWheel += treeView1_MouseWheel;

            treeView1.Leave += treeView1_Leave;

            treeView1.ShowRootLines = false;
        }

        /// <summary>
        /// Rebuilds the image list so index 0 is the closed folder, 1 the open folder and 2 the
        /// shortcut icon, matching the indices InitNodes and AddNodes give their nodes. Clearing
        /// first keeps exactly three images when SetBackColor calls this again.
        /// </summary>
        private void InitializeImages()
        {
            this.imageList1.ImageSize = new Size(16, 16);
            imageList1.Images.Clear();
            this.AddImage(Resources.standardOrange_Folder_Closed);
            this.AddImage(Resources.standardOrange_Folder_Opened);
            this.AddImage(Resources.Internet_Explorer);
        }
        /// <summary>
        /// Draws the icon onto a 16x16 bitmap pre-filled with the tree's current back colour, so
        /// the image background matches the tree; this is why SetBackColor re-renders every image.
        /// </summary>
        private void AddImage(Icon ic)
        {
            var bmp = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(bmp))
            {
                graphics.Clear(treeView1.BackColor);
                graphics.DrawIcon(ic, new Rectangle(0, 0, 16, 16));
            }
            imageList1.Images.Add(bmp);
            treeView1.ImageList = imageList1;
        }

        public void SetBackColor(Color col)
        {
            treeView1.BackColor = col;
            this.InitializeImages();
        }

        public TreeView TreeView
        {
            get { return treeView1; }
        }

        public MenuStrip MenuStrip
        {
            get { return menuStrip1; }
        }

        /// <summary>
        /// Discards all nodes and reads the Favorites folder again. Each subfolder becomes a node
        /// filled recursively by AddNodes, then each file ending in ".url" becomes a shortcut node,
        /// so at every level folders come before shortcuts. BeginUpdate and EndUpdate hold off
        /// repainting while nodes are added, and the wait cursor shows meanwhile.
        /// </summary>
        public void InitNodes()
        {
            this.treeView1.BeginUpdate();
            Cursor.Current = Cursors.WaitCursor;
            treeView1.Nodes.Clear();
            _direNodes = new Dictionary<string, TreeNode>();
            string fol
                = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            rootDirectory = fol;
            var df = new System.IO.DirectoryInfo(fol);
            var dirc = df.GetDirectories();
            if (dirc != null)
            {
                foreach (var di in dirc)
                {
                    var tn = new TreeNode(di.Name, 0, 1);
                    this.treeView1.Nodes.Add(tn);
                    _direNodes.Add(di.FullName, tn);
                    this.AddNodes(tn, di);
                }
            }
            var filec = df.GetFiles();
            if(filec != null)
            {
                foreach (var fi in filec)
                {
                    // The comparison is case-sensitive, so only an extension of exactly ".url" is
                    // listed; "Site.URL" would not be.
                    if (fi.Extension.Equals(".url"))
                    {
                            // Drops the four-character ".url" suffix for the label, e.g.
                            // "News.url" becomes "News".
                            string nod = fi.Name.Substring(0, fi.Name.Length - 4);
                            var tn = new TreeNode(nod, 2, 2);
                            tn.ToolTipText = nod;
                            // A non-null Tag is what marks this node as a shortcut for dragging
                            // and for GetUrl.
                            tn.Tag = fi;
                            this.treeView1.Nodes.Add(tn);
                    }
                }
            }
            Cursor.Current = Cursors.Default;
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Same layout as InitNodes one level down: subfolders first, each registered in _direNodes
        /// and descended into depth-first, then the folder's .url files as children of root.
        /// </summary>
        private void AddNodes(TreeNode root, DirectoryInfo di)
        {
            var dirc = di.GetDirectories();
            if (dirc != null)
            {
                foreach (var d in dirc)
                {
                    var tn = new TreeNode(d.Name, 0, 1);
                    root.Nodes.Add(tn);
                    _direNodes.Add(d.FullName, tn);
                    this.AddNodes(tn, d);
                }
            }
            var filec = di.GetFiles();
            if (filec != null)
            {
                foreach (var fi in filec)
                {
                    if (fi.Extension.Equals(".url"))
                    {
                            string nod = fi.Name.Substring(0, fi.Name.Length - 4);
                            var tn = new TreeNode(nod, 2, 2);
                            tn.ToolTipText = nod;
                            tn.Tag = fi;
                            root.Nodes.Add(tn);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only while the tree lacks focus. A positive Delta (wheel moved away from the user)
        /// lowers AutoScrollOffset.Y by 10, and any other value raises it by 10.
        /// </summary>
        private void treeView1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!treeView1.Focused)
            {
                Point offset = treeView1.AutoScrollOffset;
                if (e.Delta > 0)
                {
                    treeView1.AutoScrollOffset = new Point(offset.X, offset.Y - 10);
                    return;
                }
                treeView1.AutoScrollOffset = new Point(offset.X, offset.Y + 10);
            }
        }

        /// <summary>
        /// Returns the text after the first line that begins "URL=" and whose value begins with
        /// "http"; a line such as "URL=ftp..." is skipped and scanning continues. Folder nodes,
        /// whose Tag is not a FileInfo, and files with no such line give an empty string.
        /// </summary>
        public string GetUrl(TreeNode node)
        {
            if (node.Tag is FileInfo)
            {
                var fi = node.Tag as FileInfo;
                using (var fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            if (line.StartsWith("URL="))
                            {
                                string url = line.Substring(4);
                                if (url.StartsWith("http"))
                                {
                                    return url;
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }

        private void treeView1_Leave(object sender, EventArgs e)
        {
            _mouseDown = false;
        }

        /// <summary>
        /// Turns an armed press into a drag of the selected shortcut, as a file-drop of its full
        /// path with the Link effect. The flag is cleared before DoDragDrop, which runs until the
        /// drag ends, so later moves do not start a second drag.
        /// </summary>
        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_mouseDown && treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null)
            {
                var fi = treeView1.SelectedNode.Tag as FileInfo;
                var data = new DataObject(DataFormats.FileDrop, new string[] { fi.FullName });
                _mouseDown = false;
                this.DoDragDrop(data, DragDropEffects.Link);
            }
        }

        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            _mouseDown = false;
        }

        /// <summary>
        /// Arms a drag only when the pointer is inside the label bounds of a node with a Tag, i.e.
        /// a shortcut. GetNodeAt also returns a node for clicks in the blank part of its row, which
        /// the Bounds check excludes. The node is selected here because MouseMove drags the
        /// selected node.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView1.GetNodeAt(e.Location);
            if (node != null && node.Tag != null)
            {
                if (node.Bounds.Contains(e.Location))
                {
                    _mouseDown = true;
                    treeView1.SelectedNode = node;
                }
            }
        }

        private void mTSMenuAdd_Click(object sender, EventArgs e)
        {
            this.ShowAddToFavorites();
        }

        private void mTSMenuOrganize_Click(object sender, EventArgs e)
        {
            this.OrganizeFavorites();
        }

        /// <summary>
        /// Assigning null disables the add menu item and any non-null browser enables it, so the
        /// menu reaches ShowAddToFavorites only with a browser attached.
        /// </summary>
        public ExtendedWebBrowser Browser
        {
            get { return mBrowser; }
            set
            {
                mBrowser = value;
                if (value == null)
                {
                    mTSMenuAdd.Enabled = false;
                    return;
                }
                if (!mTSMenuAdd.Enabled)
                {
                    mTSMenuAdd.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Finds the browser's window through IOleWindow, descends to the first child of its first
        /// child, and sends that window WM_COMMAND with the add-favorite command. SendMessage waits
        /// until the message is handled, and then InitNodes reloads the tree to pick up any new
        /// entry. Each step returns quietly when the browser, the interface or a window handle is
        /// missing.
        /// </summary>
        public void ShowAddToFavorites()
        {
            if (mBrowser == null)
            {
                return;
            }
            var oleWindow = mBrowser.AxIWebBrowser2 as IOleWindow;
            if (oleWindow == null)
            {
                return;
            }
            IntPtr browserHandle = IntPtr.Zero;
            oleWindow.GetWindow(ref browserHandle);
            if (browserHandle.ToInt32() == 0)
            {
                return;
            }
            IntPtr shellHandle = GetWindow(browserHandle, GW_CHILD);
            if (shellHandle.ToInt32() == 0)
            {
                return;
            }
            IntPtr docHandle = GetWindow(shellHandle, GW_CHILD);
            if (docHandle.ToInt32() != 0)
            {
                // HandleRef keeps the top-level control reachable for the duration of the native
                // call.
                var target = new HandleRef(this.TopLevelControl, docHandle);
                SendMessage(target, (uint)WM_COMMAND, (IntPtr)ID_IE_CONTEXTMENU_ADDFAV, IntPtr.Zero);
                this.InitNodes();
            }
        }

        /// <summary>
        /// Creates the shell helper from its class identifier and passes the command name to
        /// ShowBrowserUI; the method returns 0 in every case.
        /// </summary>
        private int ShellUIHelperMiscCommands(string scommand)
        {
            int result = 0;
            Type helperType = Type.GetTypeFromCLSID(CLSID_ShellUIHelper, true);
            var helper = (IShellUIHelper)Activator.CreateInstance(helperType);
            helper.ShowBrowserUI(scommand, ref mNullObj);
            return result;
        }

        public void OrganizeFavorites()
        {
            this.ShellUIHelperMiscCommands("OrganizeFavorites");
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the reference to the attached browser so this control no longer holds it after
            // disposal.
            this.mBrowser = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private IContainer components;
        private TreeView treeView1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mTSMenuAdd;
        private ImageList imageList1;
        /// <summary>
        /// This item's click handler is attached in InitializeComponent, while the add item's
        /// handler is attached in the constructor.
        /// </summary>
        private ToolStripMenuItem 整理ToolStripMenuItem;

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mTSMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.整理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 24);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(152, 360);
            this.treeView1.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mTSMenuAdd,
            this.整理ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(152, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "mMenuStrip";
            // 
            // mTSMenuAdd
            // 
            this.mTSMenuAdd.Name = "mTSMenuAdd";
            this.mTSMenuAdd.Size = new System.Drawing.Size(41, 20);
            this.mTSMenuAdd.Text = "追加";
            // 
            // 整理ToolStripMenuItem
            // 
            this.整理ToolStripMenuItem.Name = "整理ToolStripMenuItem";
            this.整理ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.整理ToolStripMenuItem.Text = "整理";
            this.整理ToolStripMenuItem.Click += new System.EventHandler(this.mTSMenuOrganize_Click);
            // 
            // FavoritesSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "FavoritesSelector";
            this.Size = new System.Drawing.Size(152, 384);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        

    }
}
