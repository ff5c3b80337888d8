/*
 * Extends the WinForms PropertyGrid by reading its non-public members through reflection. At
 * construction it hides the toolbar buttons whose field names end in "Pages", keeps the internal
 * PropertyGridView control and records that view's GridItemCollection fields. After a selection
 * change, and on the first paint that follows, it re-reads those fields, raises UpdatedGridItems
 * and marks entries whose labels appear in ReadOnlyTable as read-only by setting private flags,
 * collapsing any category whose children are all listed. It also turns CategorizedAlphabetical
 * sorting into Categorized. Reflection failures are caught and ignored, which leaves the stock
 * grid behavior in place.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;

using Resources = Norterex.Properties.Resources;
#endregion

namespace Norterex.Controls
{
    /// <summary>
    /// プロパティウィンドウ描画速度の高速化ようコントロール
    /// </summary>
    public class PropertyGridEx : PropertyGrid
    {

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Keys are fields of the internal view whose type derives directly from
        /// GridItemCollection; values are the collections last read from them. The table is built
        /// once in HidePropertyGridToolbarButton and replaced as a whole on each refresh. When it
        /// is empty, GetGridItems and UpdateGridItem do nothing.
        /// </summary>
        private Dictionary<FieldInfo, GridItemCollection> mGridTable;
        /// <summary>
        /// Set only the first time a field of the PropertyGridView type is found; it stays null if
        /// reflection finds none.
        /// </summary>
        private System.Windows.Forms.Control mPropertyGridView;
        /// <summary>
        /// Entries whose labels appear here are drawn as read-only; labels must match exactly and
        /// case-sensitively. Callers edit the list through ReadOnlyTable.
        /// </summary>
        private List<string> _gridStatus;
        /// <summary>
        /// Backing delegate for UpdatedGridItems. It is null when nobody is subscribed, and then
        /// UpdateGridItem skips all of its work, read-only marking included.
        /// </summary>
        private EventHandler ah;


        /// <summary>
        /// Disposes the designer container before the base PropertyGrid.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        public PropertyGridEx()
        {
            _gridStatus = new List<string>();

            InitializeComponent();

            // ツールバーのボタンを消す
            HidePropertyGridToolbarButton(this);

            // Subscribing and then calling the handler once applies the Categorized rule to the
            // starting sort as well as to later changes.
            this.PropertySortChanged +=
                new System.EventHandler(this.PropertyGridEx_PropertySortChanged);
            this.PropertyGridEx_PropertySortChanged(
                this, new System.EventArgs());
        }

        /// <summary>
        /// Names of private fields that are looked up on each grid entry's runtime type and set to
        /// true so the entry draws as read-only.
        /// </summary>
        private const string readOnlyVerified = "readOnlyVerified";
        private const string forceRenderReadOnly = "forceRenderReadOnly";
        private const string sBrowsableAttributes = "BrowsableAttributes";
        private const string PDGE = "System.Windows.Forms.PropertyGridInternal.GridEntry";

        /// <summary>
        /// ツールバーのボタンを隠す
        /// </summary>
        private void HidePropertyGridToolbarButton(PropertyGrid pg)
        {
            //pgの中のフィールドの情報を取得する
            FieldInfo[] infos;
            // Buttons are keyed by their private field name, which is what the Pages suffix test
            // below checks, not the button text.
            Dictionary<string, ToolStripButton> tsButtons = new Dictionary<string, ToolStripButton>();
            Dictionary<FieldInfo, GridItemCollection> gridItemTable = new Dictionary<FieldInfo, GridItemCollection>();
            Dictionary<string, Control> gridControls = new Dictionary<string, Control>();

            // Matched against the full type name because the view class is not public and cannot
            // be named with typeof.
            const string PGV = "System.Windows.Forms.PropertyGridInternal.PropertyGridView";

            try
            {
                infos = typeof(PropertyGrid).GetFields(
                    BindingFlags.NonPublic | BindingFlags.Instance);
                //すべてのメンバについて調査する
                foreach ( FieldInfo info in infos )
                {
                    // Fields that hold null or any value that is not a button fall through to the
                    // view check.
                    if ( info.GetValue( pg ) is ToolStripButton )
                    {
                        tsButtons.Add( info.Name, info.GetValue( pg ) as ToolStripButton );
                        continue;
                    }
                    if ( info.FieldType.FullName.Equals( PGV ) && mPropertyGridView == null )
                    {//Propertyウィンドウの本体
                        mPropertyGridView = info.GetValue( pg ) as Control;
                        if ( mPropertyGridView != null )
                        {
                            // The inner catch keeps whatever fields were collected before a
                            // failure and lets the outer scan go on.
                            try
                            {
                                FieldInfo[] pgvInfos = mPropertyGridView.GetType().GetFields(
                                    BindingFlags.Instance | BindingFlags.NonPublic );
                                foreach ( FieldInfo pgvInfo in pgvInfos )
                                {// 網羅的に調査する
                                    // The BaseType comparison admits only fields whose declared
                                    // type is a direct subclass of GridItemCollection; a field
                                    // typed as GridItemCollection itself has Object as its base
                                    // type and is skipped.
                                    if ( !( pgvInfo.FieldType.BaseType == typeof( GridItemCollection ) ) ) continue; // GridItemCollection型ではない場合
                                    if ( pgvInfo.Name.Equals( "allGridEntries" ) ) continue; // すべてのGridEntry
                                    gridItemTable.Add( pgvInfo, pgvInfo.GetValue( mPropertyGridView ) as GridItemCollection );
                                }
                            }
                            catch ( Exception )
                            { }
                        }
                    }
                }
            }
            catch
            { }

            if ( tsButtons.Count > 0 )
            {
                StringBuilder stb = new StringBuilder();
                //info.Nameでフィールドの名前を取得できます
                foreach ( string key in tsButtons.Keys )
                {
                    if ( key.EndsWith( "Pages" ) )
                    {// 名前が Pages で終わるボタン
                        // Setting Visible to false hides the button, but it stays in the toolbar's
                        // item collection.
                        tsButtons[ key ].Visible = false;
                    }
                }
            }
            // Assigned even when empty, so later methods can test Count instead of checking for
            // null.
            mGridTable = gridItemTable;
        }

        private void PropertyGridEx_PropertySortChanged(object sender, System.EventArgs e)
        {
            if ( ( this.PropertySort == System.Windows.Forms.PropertySort.Categorized ) ||
                ( this.PropertySort == System.Windows.Forms.PropertySort.CategorizedAlphabetical ) )
            {
                // Both categorized modes end as Categorized; Alphabetical and NoSort are left as
                // chosen.
                this.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            }
        }

        /// <summary>
        /// ReadOnly テーブルを返す
        /// </summary>
        public List<string> ReadOnlyTable
        {
            get { return _gridStatus; }
        }

        /// <summary>
        /// PropertyGrid のアイテムを返す
        /// </summary>
        /// <param name="type">アイテム・タイプ</param>
        public GridItem[] GetGridItems( params GridItemType[] type )
        {
            // Returns null, never an empty array, when the view or its fields were not found or
            // nothing matches; an empty type list matches nothing.
            if ( mPropertyGridView != null && mGridTable.Count > 0 )
            {
                List<GridItemType> typeList = new List<GridItemType>( type );
                Dictionary<FieldInfo, GridItemCollection> gridItemTable = new Dictionary<FieldInfo, GridItemCollection>();
                // Re-reads every stored field so the result reflects the view's current
                // collections, and stores the fresh values back into mGridTable.
                foreach ( FieldInfo pgvInfo in mGridTable.Keys )
                {
                    GridItemCollection gic = pgvInfo.GetValue( mPropertyGridView ) as GridItemCollection;
                    gridItemTable.Add( pgvInfo, gic );
                }
                mGridTable = gridItemTable;

                List<GridItem> items = new List<GridItem>();
                foreach ( FieldInfo pgvInfo in gridItemTable.Keys )
                {
                    GridItemCollection gic = gridItemTable[ pgvInfo ];
                    if ( gic != null && gic.Count > 0 )
                    {
                        foreach ( GridItem gi in gic )
                        {
                            // Categories are never returned themselves: only their direct children
                            // are tested, and the children of a matching item that is not a
                            // category are not searched.
                            if ( gi.GridItemType == GridItemType.Category )
                            {
                                GridItemCollection gics = gi.GridItems;
                                if ( gics != null )
                                {
                                    foreach ( GridItem gis in gics )
                                    {
                                        if ( typeList.Contains( gis.GridItemType ) )
                                        {
                                            items.Add( gis );
                                        }
                                    }
                                }
                            }
                            else if ( typeList.Contains( gi.GridItemType ) )
                            {
                                items.Add( gi );
                            }
                        }
                    }
                }

                if ( items.Count > 0 )
                {
                    return items.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// 更新済み PropertyGridEx プロパティのアイテムを返すイベント
        /// </summary>
        public event EventHandler UpdatedGridItems
        {
            // MethodImplOptions.Synchronized makes add and remove lock on this instance, so
            // concurrent subscribe and unsubscribe calls do not lose each other's changes to ah.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add { ah += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove { ah -= value; }
        }

        /// <summary>
        /// レイアウトを更新し、必要な情報を返す。
        /// (Paint /OnPaint に入れると無駄に UpdateGridItem が呼ばれるので注意。)
        /// </summary>
        private void UpdateGridItem()
        {
            // Does nothing without a subscriber, a located view and stored fields.
            if ( ah != null && mPropertyGridView != null && mGridTable.Count > 0 )
            {
                Dictionary<FieldInfo, GridItemCollection> gridItemTable = new Dictionary<FieldInfo, GridItemCollection>();
                bool enableItem = false;
                foreach ( FieldInfo pgvInfo in mGridTable.Keys )
                {
                    GridItemCollection gic = pgvInfo.GetValue( mPropertyGridView ) as GridItemCollection;
                    gridItemTable.Add( pgvInfo, gic );
                    if ( gic != null && gic.Count > 0 ) enableItem = true;
                }
                // When every collection is null or empty, it returns early and keeps the previous
                // table instead of storing the empty reads.
                if ( !enableItem ) return;
                // After the fresh table is stored, handlers run before the read-only pass below,
                // so labels they add to ReadOnlyTable take effect in this same update.
                mGridTable = gridItemTable;

                // イベント通知
                ah( this, EventArgs.Empty );

                // 登録されている読み取り専用アイテムの表示状態を変更する
                foreach ( FieldInfo pgvInfo in gridItemTable.Keys )
                {
                    GridItemCollection gic = gridItemTable[ pgvInfo ];
                    if ( gic != null && gic.Count > 0 )
                    {
                        foreach ( GridItem gi in gic )
                        {
                            if ( gi.GridItemType == GridItemType.Category )
                            { // 設定画面が完全に読み込まれていない場合は blank に表示されることがある
                                if ( gi.GridItems != null && gi.GridItems.Count > 0 )
                                {
                                    // A category collapses only when every child is listed. With 3
                                    // children and all 3 labels in ReadOnlyTable, j is 3 and
                                    // Expanded becomes false; with only 2 listed it is left as it
                                    // is.
                                    int j = SetSelectReadOnly( gi.GridItems );
                                    if ( j == gi.GridItems.Count )
                                    {
                                        gi.Expanded = false;
                                    }
                                }
                            }
                            else if ( _gridStatus.Contains( gi.Label ) )
                            {
                                #region read only リフレクション
                                // For a listed top-level entry, both private flags are set on the
                                // entry and then on all of its descendants. SetValue errors are
                                // swallowed, and an entry type that lacks those fields is left
                                // unchanged.
                                FieldInfo[] pgvInfos = gi.GetType().GetFields(
                                    BindingFlags.Instance | BindingFlags.NonPublic );
                                foreach ( FieldInfo f in pgvInfos )
                                {
                                    if ( string.Equals( f.Name, readOnlyVerified ) )
                                    {
                                        try
                                        {
                                            f.SetValue( gi, true );
                                        }
                                        catch ( Exception )
                                        { }
                                    }
                                    if ( string.Equals( f.Name, forceRenderReadOnly ) )
                                    {// PropertyGridView.PaintGridItem が実行されないと、読み取り専用文字色の変更は発生しない
                                        try
                                        {
                                            f.SetValue( gi, true );
                                        }
                                        catch ( Exception )
                                        { }
                                    }
                                }
                                if ( gi.GridItems != null && gi.GridItems.Count > 0 )
                                {
                                    SetForceReadOnly( gi.GridItems );
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a collection into an array sized to its Count; an empty collection gives an empty
        /// array.
        /// </summary>
        private GridItem[] GetGridItemArray( GridItemCollection gicol2 )
        {
            GridItem[] objs = new GridItem[ gicol2.Count ];
            int i = 0;
            foreach ( GridItem obj in gicol2 )
            {
                objs[ i ] = obj;
                i++;
            }
            return objs;
        }

        /// <summary>
        /// Returns how many items in this collection are listed, counting each matching item once
        /// no matter how often its label appears. Descendants of a matched item are all marked but
        /// not counted.
        /// </summary>
        private int SetSelectReadOnly( GridItemCollection gicol )
        {
            int iTBLcount = 0;
            foreach ( GridItem gi in gicol )
            {
                if ( _gridStatus.Contains( gi.Label ) )
                {
                    FieldInfo[] pgvInfos = gi.GetType().GetFields(
                        BindingFlags.Instance | BindingFlags.NonPublic );
                    foreach ( FieldInfo f in pgvInfos )
                    {
                        if ( string.Equals( f.Name, readOnlyVerified ) )
                        {
                            try
                            {
                                f.SetValue( gi, true );
                            }
                            catch ( Exception )
                            { }
                        }
                        if ( string.Equals( f.Name, forceRenderReadOnly ) )
                        {// PropertyGridView.PaintGridItem が実行されないと、読み取り専用文字色の変更は発生しない
                            try
                            {
                                f.SetValue( gi, true );
                            }
                            catch ( Exception )
                            { }
                        }
                    }
                    iTBLcount++;
                    if ( gi.GridItems != null && gi.GridItems.Count > 0 )
                    {
                        SetForceReadOnly( gi.GridItems );
                    }
                }
            }
            return iTBLcount;

        }

        /// <summary>
        /// Marks every item at every depth without checking labels, recursing through GridItems.
        /// </summary>
        private void SetForceReadOnly( GridItemCollection gicol )
        {
            foreach ( GridItem gi in gicol )
            {
                FieldInfo[] pgvInfos = gi.GetType().GetFields(
                    BindingFlags.Instance | BindingFlags.NonPublic );
                foreach ( FieldInfo f in pgvInfos )
                {
                    if ( string.Equals( f.Name, readOnlyVerified ) )
                    {
                        try
                        {
                            f.SetValue( gi, true );
                        }
                        catch ( Exception )
                        { }
                    }
                    if ( string.Equals( f.Name, forceRenderReadOnly ) )
                    {// PropertyGridView.PaintGridItem が実行されないと、読み取り専用文字色の変更は発生しない
                        try
                        {

                            f.SetValue( gi, true );
                        }
                        catch ( Exception )
                        { }
                    }
                }
                if ( gi.GridItems != null && gi.GridItems.Count > 0 )
                {
                    SetForceReadOnly( gi.GridItems );
                }
            }
        }


        protected override void OnSelectedObjectsChanged( EventArgs e )
        {
            // The base runs first; after it, the update re-reads the view's collections.
            base.OnSelectedObjectsChanged( e );
            this.UpdateGridItem();
            // Clearing the flag makes the next paint run UpdateGridItem once more.
            this.m2ndPaint = false;
        }
        private bool m2ndPaint = false;

        protected override void OnPaint( PaintEventArgs pevent )
        {
            // The update runs only on the first paint after construction or after a selection
            // change. The flag is set even when UpdateGridItem returned early, so a handler that
            // subscribes later waits until the next selection change.
            if ( !this.m2ndPaint )
            {
                this.UpdateGridItem();
                this.m2ndPaint = true;
            }
            base.OnPaint( pevent );
        }


    }
}
