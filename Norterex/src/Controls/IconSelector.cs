/*
 * A ListView that shows the icons IconHandler reads from a file, with each icon listed under its
 * index. Init loads small and large icon arrays, builds both image lists and the items, and
 * subscribes a key handler. IconsSmall and IconsLarge return the arrays from the last Init and are
 * null before Init runs.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norterex.Drawing;


namespace Norterex.Controls
{
    /// <summary>
    /// アイコンを一覧表示して選択するListViewです。
    /// </summary>
    public class IconSelector : ListView
    {
        private Icon[] _iconsS;
        private Icon[] _iconsL;

        public IconSelector()
        {
            InitializeComponent();
        }

        //Initメソッド
        public void Init()
        {
            // The parameterless overload loads from shell32.dll at this fixed system path.
            Init("C:\\WINDOWS\\system32\\shell32.dll");
        }

        public void Init(string finename)
        {   
            this.View = View.SmallIcon;
            this.BackColor=Color.Gray;
            this.Dock=DockStyle.Fill;
            Icon[] SArrIcons = IconHandler.IconsFromFile(finename, IconSize.Small);
            Icon[] LArrIcons = IconHandler.IconsFromFile(finename, IconSize.Large);
            ImageList SimgList = new ImageList();
            ImageList LimgList =new ImageList();
            if(SArrIcons != null){
                for(int i=0; i<SArrIcons.Length; i++){
                    SimgList.Images.Add(SArrIcons[i]);
                    // Both lists are filled in step, so index i refers to the same icon in each.
                    LimgList.Images.Add(LArrIcons[i]);
                }
                // The large image size is copied from the first large icon, for example 32 by 32.
                LimgList.ImageSize=LArrIcons[0].Size;
                this.SmallImageList=SimgList;
                this.LargeImageList=LimgList;
                for(int i = 0;i < SArrIcons.Length;i++){
                    // The item text and the image index are both i, so an item's position maps
                    // back into IconsSmall and IconsLarge.
                    Items.Add(i.ToString(),i);
                }
            }
            KeyDown +=new KeyEventHandler(IconSelector_KeyDown);
            _iconsS=SArrIcons;
            _iconsL=LArrIcons;
        }

        public Icon[] IconsSmall {
			
            get { return _iconsS; }
        }

        public Icon[] IconsLarge {
			
            get { return _iconsL; }
        }
        /// <summary>
        /// Any key press toggles the view between SmallIcon and Tile.
        /// </summary>
        private void IconSelector_KeyDown(object sender,KeyEventArgs e)
        {
            //キー入力で表示を切り替えます
            if(View == View.SmallIcon)
            {View=View.Tile;}
            else
            {View=View.SmallIcon;}
        }
		
		

#region 自動生成コード
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing"> をtrueに設定すると、マネージ リソースとアンマネージ リソースの両方が破棄されます。
        /// false に設定すると、アンマネージ リソースだけが破棄されます。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }//ListView
}//namespace
