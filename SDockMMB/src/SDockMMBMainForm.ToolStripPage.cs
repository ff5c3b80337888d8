/*
 * Moves toolbar items between two fixed strips, mToolStripWeb and mToolStripTool, and a third
 * strip, mToolStripInPage, and sizes that third strip's icons and text to fit its space.
 * InitializeToolStripInPage sets up per-group item lists and hooks BeforeLayout. The Layout,
 * BeforeLayout and Resize handlers share the recorded item extents in _lastTSiPRgt and
 * _lastTSiPBtm, and pick 16, 24 or 32 pixel icons from how the strip's size compares with them.
 * SetKeywordForToolStrip writes the in-page item names into a dotted key.
 * BeforeToolStripInPageOpen reads such a key to pull the named items in, and
 * BeforeToolStripInPageClose sends them back through SetNealyDefLoc, which uses the group lists to
 * put each item near its default place. The file also rebuilds all strips to their defaults and
 * opens or focuses the favorites tool window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Norterex.Controls;
using System.ComponentModel.Design.Serialization;
using SDockMMB.Properties;
using System.Resources;

namespace SDockMMB
{
    public partial class SDockMMBMainForm : Form, IMessageFilter
    {
        #region private void InitializeToolStripInPage()
        /// <summary>
        /// Strip size at the last time the Layout handler measured item extents; the extents are
        /// measured again only when the strip's size differs from this.
        /// </summary>
        Size _lastToolStripInPageSize;
        /// <summary>最後に計測したtoolStripInPageの一番右の座標</summary>
        int _lastTSiPRgt;
        /// <summary>最後に計測したtoolStripInPageの一番下の座標</summary>
        int _lastTSiPBtm;
        /// <summary>アイコンの大きさを変更した時に、ツールバーの大きさを遅らせて計測するために</summary>
        int _lastImgSize;
        /// <summary>
        /// Strip size at the end of the previous BeforeLayout pass. The grow rules need the strip
        /// to be taller than this and the shrink rules need it to be shorter, so a rule fires only
        /// in the direction the strip actually changed.
        /// </summary>
        Size _lstTSSize;

        /// <summary>
        /// PageTSDについて再配置
        /// </summary>
        void mToolStripInPage_BeforeLayout(object sender,
        EventArgs e)
        {
            // r and b become the largest right and bottom item edges. txtSmDwn is set when any
            // item that shows text ends within 5 pixels of the strip's right edge or past it.
            int r = 0, b = 0;
            bool txtSmDwn = false;
            foreach (ToolStripItem tsi in mToolStripInPage.Items)
            {
                r = Math.Max(tsi.Bounds.Right, r);
                b = Math.Max(tsi.Bounds.Bottom, b);
                if (tsi.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText ||
                    tsi.DisplayStyle == ToolStripItemDisplayStyle.Text)
                {
                    // For example, on a strip 200 wide an item whose right edge is 197 exceeds 195
                    // and sets the flag, while one ending at 195 does not.
                    if (tsi.Bounds.Right > mToolStripInPage.Width - 5)
                    {
                        txtSmDwn = true;
                    }
                }
            }
            {
                _lastTSiPBtm = b;
                _lastTSiPRgt = r;
                Size scl = mToolStripInPage.ImageScalingSize;
                Size tsip = mToolStripInPage.Size;
                int tsipHeight = tsip.Height;
                // With 16 pixel icons, item bottom 30 and a strip that grew from 50 to 70, 70 > 60
                // selects 32 pixel icons; at 50 after growing from 40, 50 > 45 selects 24.
                if (scl.Height == 16)
                {
                    if (tsip.Height > _lastTSiPBtm * 2 && _lstTSSize.Height < tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(32, 32);
                    }
                    else if (tsip.Height > _lastTSiPBtm * 1.5 && _lstTSSize.Height < tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                }
                else if (scl.Height == 24)
                {
                    // At 24 pixels the strip steps up to 32 past 1.5 times the item bottom, and
                    // drops to 16 once it becomes shorter than the items.
                    if (tsip.Height > _lastTSiPBtm * 1.5 && _lstTSSize.Height < tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(32, 32);
                    }
                    else if (tsip.Height < _lastTSiPBtm && _lstTSSize.Height > tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                }
                else
                {
                    // This branch covers 32 pixels and any other scaling height. Both height tests
                    // need the strip to have shrunk since the last pass; the width tests that
                    // follow have no such condition.
                    if (tsip.Height < _lastTSiPBtm * 0.5 && _lstTSSize.Height > tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                    else if (tsip.Height < _lastTSiPBtm && _lstTSSize.Height > tsip.Height)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                    else if (tsip.Width < _lastTSiPRgt * 0.5)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                    else if (tsip.Width < _lastTSiPRgt)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                }
                // Both values are the size read before any scaling change above, so the next pass
                // compares against the size the strip had when this pass began.
                _lastImgSize = tsipHeight;
                _lstTSSize = tsip;
                //テキストが見えないか、ツールバーが長い
                if (txtSmDwn &&
                    mToolStripInPage.TextDirection == ToolStripTextDirection.Horizontal)
                {
                    mToolStripInPage.TextDirection = ToolStripTextDirection.Vertical90;
                }
                else if (!txtSmDwn &&
                    mToolStripInPage.TextDirection == ToolStripTextDirection.Vertical90)
                {
                    mToolStripInPage.TextDirection = ToolStripTextDirection.Horizontal;
                }
            }
        }
        /// <summary>
        /// Measures the rightmost and lowest item edges, but only when the strip's size has
        /// changed. This keeps the extents up to date for the Resize handler.
        /// </summary>
        void _toolStripInPage_Layout(object sender,
        LayoutEventArgs e)
        {
            // With an unchanged size the stored extents stay as they are, so layout passes caused
            // by other changes cost one Size comparison.
            if (!mToolStripInPage.Size.Equals(_lastToolStripInPageSize))
            {
                int r = 0, b = 0;
                foreach (ToolStripItem tsi in mToolStripInPage.Items)
                {
                    r = Math.Max(tsi.Bounds.Right, r);
                    b = Math.Max(tsi.Bounds.Bottom, b);
                }
                _lastTSiPBtm = b;
                _lastTSiPRgt = r;
                _lastToolStripInPageSize = mToolStripInPage.Size;
            }
        }
        /// <summary>
        /// Resize version of the fitting logic: it uses the extents stored by the Layout handler
        /// and has no check on the direction of change, so each resize applies the thresholds
        /// directly.
        /// </summary>
        void _toolStripInPage_Resize(object sender,
        EventArgs e)
        {
            // A zero extent means nothing has been measured yet, or the strip held no items.
            // Without this return, tests like Height > 0 * 2 would pass at every size and force 32
            // pixel icons.
            if (_lastTSiPRgt == 0 ||
                _lastTSiPBtm == 0)
            { return; }
            bool txtSmDwn = false;
            foreach (ToolStripItem tsi in mToolStripInPage.Items)
            {
                if (tsi.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText ||
                    tsi.DisplayStyle == ToolStripItemDisplayStyle.Text)
                {
                    if (tsi.Bounds.Right > mToolStripInPage.Width - 5)
                    {
                        txtSmDwn = true;
                    }
                }
            }
            // Layout is suspended so that the scaling and text direction changes below lead to one
            // layout pass at ResumeLayout instead of one per property.
            mToolStripInPage.SuspendLayout();
            {
                Size scl = mToolStripInPage.ImageScalingSize;
                Size tsip = mToolStripInPage.Size;
                if (scl.Height == 16)
                {
                    if (tsip.Height > _lastTSiPBtm * 2)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(32, 32);
                    }
                    else if (tsip.Height > _lastTSiPBtm * 1.5)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                }
                else if (scl.Height == 24)
                {
                    if (tsip.Height > _lastTSiPBtm * 1.5)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(32, 32);
                    }
                    else if (tsip.Height < _lastTSiPBtm)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                }
                else
                {
                    if (tsip.Height < _lastTSiPBtm * 0.5)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                    else if (tsip.Height < _lastTSiPBtm)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                    else if (tsip.Width < _lastTSiPRgt * 0.5)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(16, 16);
                    }
                    else if (tsip.Width < _lastTSiPRgt)
                    {
                        mToolStripInPage.ImageScalingSize = new Size(24, 24);
                    }
                }
                //テキストが見えないか、ツールバーが長い
                if (txtSmDwn &&
                    mToolStripInPage.TextDirection == ToolStripTextDirection.Horizontal)
                {
                    mToolStripInPage.TextDirection = ToolStripTextDirection.Vertical90;
                }
                else if (!txtSmDwn &&
                    mToolStripInPage.TextDirection == ToolStripTextDirection.Vertical90)
                {
                    mToolStripInPage.TextDirection = ToolStripTextDirection.Horizontal;
                }
                mToolStripInPage.ResumeLayout();
            }
        }

        /// <summary>
        /// Gives both strips their own context menu instance, builds the group lists that
        /// SetNealyDefLoc uses, and hooks BeforeLayout. The lists must exist before any item is
        /// sent back from the in-page strip.
        /// </summary>
        private void InitializeToolStripInPage()
        {
            mToolStripInPage.ContextMenuStrip = CreateContextMenuStripForToolTipPage();
            _pageToolStrip.ContextMenuStrip = CreateContextMenuStripForToolTipPage();
            _pageToolStrip.Disposed += new EventHandler(_pageToolStrip_Disposed);
            mToolStripInPage.Disposed += new EventHandler(mToolStripInPage_Disposed);
            // Each group list follows the default order set in ResetToolStripWeb and
            // ResetToolStripTool. From the second group on, a list starts with the separator that
            // opens that group, so its separator acts as an anchor when no neighbour of the group
            // is on the strip.
            _tsCatWeb1 = new List<ToolStripItem>(new ToolStripItem[]{
                mTSBtnFavorites,mTSBtnHome,mTSBtnSrch});
            _tsCatWeb2 =
            new List<ToolStripItem>(
            new ToolStripItem[]{
                mTSSepWeb1,mTSBtnBack,mTSBtnForward,mTSBtnStop,mTSBtnRefresh});
            _tsCatWeb3 =
            new List<ToolStripItem>(
            new ToolStripItem[]{
                mTSSepWeb2,mTSBtnIEProperty,mTSBtnScript,mTSBtnActiveX});
            _tsCatWeb4 =
            new List<ToolStripItem>(
            new ToolStripItem[]{
                mTSSepWeb3,mTSDrDBtnAdd});
            // Tool strip groups follow the same pattern; the fourth group holds only the final
            // separator.
            _tsCatTool1 = new List<ToolStripItem>(new ToolStripItem[]{
                mTSBtnOpenBinary,mTSBtnSaveBinary,mTSBtnPrint});
            _tsCatTool2 = new List<ToolStripItem>(new ToolStripItem[]{
                mTSSepTool1,mTSBtnText,mTSBtnPicture,mTSBtnMedia,mTSBtnSrchPage});
            _tsCatTool3 =
            new List<ToolStripItem>(
            new ToolStripItem[]{
                mTSSepTool2,mTSBtnAutoDeserialize,mTSDrDBtnWebRes});
            _tsCatTool4 = new List<ToolStripItem>(new ToolStripItem[] { mTSSepTool3 });

            mToolStripInPage.BeforeLayout += new EventHandler(mToolStripInPage_BeforeLayout);
        }

        void mToolStripInPage_Disposed(object sender, EventArgs e)
        {
        }

        void _pageToolStrip_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a key of the form "ToolStrip.A.B" from the in-page item names, in strip order,
        /// and stores it on _pageToolStrip. An empty strip leaves the stored keyword as it was.
        /// </summary>
        private void SetKeywordForToolStrip()
        {
            StringBuilder kw = new StringBuilder();
            foreach (ToolStripItem tsi in mToolStripInPage.Items)
            {
                kw.Append("."+tsi.Name);
            }
            if (kw.Length > 0)
            {
                _pageToolStrip.Keyword = "ToolStrip" + kw.ToString();
            }
        }

        /// <summary>
        /// Refills the in-page strip from a key made by SetKeywordForToolStrip, taking each named
        /// item from the tool strip or the web strip.
        /// </summary>
        private void BeforeToolStripInPageOpen(string key)
        {
            // A bare "ToolStrip" key is what an empty strip would produce, so there is nothing to
            // move.
            if (string.Equals(key, "ToolStrip"))
            {
                return;
            }
            // A key with no dot yields one segment and is ignored. The leading "ToolStrip" segment
            // goes through the same lookups as the item names.
            string[] names = key.Split('.');
            if(names.Length > 1)
            {
                // All three strips are suspended because items leave two of them and join the
                // third; they are resumed in reverse order below.
                mToolStripTool.SuspendLayout();
                mToolStripWeb.SuspendLayout();
                mToolStripInPage.SuspendLayout();
                if(mToolStripInPage.Items.Count > 0)
                {
                    // Items already on the in-page strip are first sent back to their home strips,
                    // so that the page's own set replaces them and is not added to them.
                    BeforeToolStripInPageClose();
                }
                foreach(string name in names)
                {
                    // The tool strip is searched before the web strip, and continue skips the web
                    // lookup once an item is found. Names found on neither strip are skipped, and
                    // the key's order becomes the in-page order.
                    int i = mToolStripTool.Items.IndexOfKey(name);
                    if(i > -1)
                    {
                        ToolStripItem tsi = mToolStripTool.Items[i];
                        mToolStripTool.Items.Remove(tsi);
                        mToolStripInPage.Items.Add(tsi);
                        continue;
                    }
                    i = mToolStripWeb.Items.IndexOfKey(name);
                    if(i > -1)
                    {
                        ToolStripItem tsi = mToolStripWeb.Items[i];
                        mToolStripWeb.Items.Remove(tsi);
                        mToolStripInPage.Items.Add(tsi);
                    }
                }
                mToolStripInPage.ResumeLayout();
                mToolStripWeb.ResumeLayout();
                mToolStripTool.ResumeLayout();
            }
        }

        /// <summary>
        /// Empties the in-page strip, puts each item back near its default place, and puts a home
        /// strip back in the top panel if it now has items but no parent.
        /// </summary>
        private void BeforeToolStripInPageClose()
        {
            if (mToolStripInPage.Items.Count == 0)
            {
                return;
            }
            mToolStripTool.SuspendLayout();
            mToolStripWeb.SuspendLayout();
            mToolStripInPage.SuspendLayout();
            // The items are copied to an array before Clear, so the loop still holds every
            // reference while SetNealyDefLoc inserts them into other collections.
            ToolStripItem[] tsis = new ToolStripItem[mToolStripInPage.Items.Count];
            mToolStripInPage.Items.CopyTo(tsis, 0);
            mToolStripInPage.Items.Clear();
            foreach (ToolStripItem tsi in tsis)
            {
                SetNealyDefLoc(tsi);
            }
            // A strip that has been taken off its panel is only added back when it has items to
            // show.
            if (mToolStripTool.Parent == null &&
                mToolStripTool.Items.Count > 0)
            {
                mToolStripContainer.TopToolStripPanel.Controls.Add(mToolStripTool);
            }
            if (mToolStripWeb.Parent == null &&
                mToolStripWeb.Items.Count > 0)
            {
                mToolStripContainer.TopToolStripPanel.Controls.Add(mToolStripWeb);
            }
            mToolStripInPage.ResumeLayout();
            mToolStripWeb.ResumeLayout();
            mToolStripTool.ResumeLayout();
        }

        /// <summary>
        /// Puts one item back on its home strip near its default position. Null is ignored, and so
        /// is an item already owned by its home strip. The group lists decide which strip and which
        /// anchor; an item that is in none of them is not placed on any strip.
        /// </summary>
        private void SetNealyDefLoc(ToolStripItem tsi)
        {
            if (tsi == null)
            {
                return;
            }
            ToolStripItemCollection tsts = mToolStripWeb.Items;
            // First group items always go to index 0 of the web strip.
            if (_tsCatWeb1.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripWeb))
                {
                    return;
                }
                tsts.Insert(0, tsi);
                return;
            }
            else if (_tsCatWeb2.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripWeb))
                {
                    return;
                }
                // Placement order: right after the item that precedes it in the group list, else
                // right before the one that follows it, else just after the group's separator,
                // else after the first group items counted on the strip.
                int i = 0;
                int j = _tsCatWeb2.IndexOf(tsi);
                // For example, returning mTSBtnForward while mTSBtnBack sits at index 4 inserts it
                // at 5; if Back is missing but mTSBtnStop is at index 4, Forward goes to 4, ahead
                // of it.
                if (j > 0 && tsts.Contains(_tsCatWeb2[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb2[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatWeb2.Count - 1 && tsts.Contains(_tsCatWeb2[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb2[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepWeb1))
                {
                    int k = tsts.IndexOf(mTSSepWeb1);
                    // When the separator is the last item, k + 1 equals Count, so Add places the
                    // item at the end just as an insert would.
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    // Fallback: i counts the first group items currently on the web strip. Because
                    // those items are always inserted at index 0, i marks where the second group
                    // should start.
                    foreach (ToolStripItem ttsi in _tsCatWeb1)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    // This is the same as i < Count. Otherwise the item is appended, since Insert
                    // would be given an index past the end.
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
            else if (_tsCatWeb3.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripWeb))
                {
                    return;
                }
                int j = _tsCatWeb3.IndexOf(tsi);
                if (j > 0 && tsts.Contains(_tsCatWeb3[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb3[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatWeb3.Count - 1 && tsts.Contains(_tsCatWeb3[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb3[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepWeb2))
                {
                    int k = tsts.IndexOf(mTSSepWeb2);
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    // The third group's fallback position comes after all first and second group
                    // items found on the web strip.
                    int i = 0;
                    foreach (ToolStripItem ttsi in _tsCatWeb1)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatWeb2)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
            else if (_tsCatWeb4.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripWeb))
                {
                    return;
                }
                int j = _tsCatWeb4.IndexOf(tsi);
                if (j > 0 && tsts.Contains(_tsCatWeb4[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb4[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatWeb4.Count - 1 && tsts.Contains(_tsCatWeb4[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatWeb4[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepWeb3))
                {
                    int k = tsts.IndexOf(mTSSepWeb3);
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    // The fourth group's fallback counts the items of all three earlier web groups
                    // that are present.
                    int i = 0;
                    foreach (ToolStripItem ttsi in _tsCatWeb1)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatWeb2)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatWeb3)
                    {
                        if (mToolStripWeb.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
            // Items in none of the web lists are then matched against the tool lists, using the
            // same rules on the tool strip.
            tsts = mToolStripTool.Items;
            if (_tsCatTool1.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripTool))
                {
                    return;
                }
                // First tool group items always go to index 0, which is the same rule as for the
                // web strip.
                tsts.Insert(0, tsi);
                return;
            }
            else if (_tsCatTool2.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripTool))
                {
                    return;
                }
                int j = _tsCatTool2.IndexOf(tsi);
                if (j > 0 && tsts.Contains(_tsCatTool2[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool2[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatTool2.Count - 1 && tsts.Contains(_tsCatTool2[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool2[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepTool1))
                {
                    int k = tsts.IndexOf(mTSSepTool1);
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    // i counts first tool group items on the tool strip, and the item goes right
                    // after them.
                    int i = 0;
                    foreach (ToolStripItem ttsi in _tsCatTool1)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
            else if (_tsCatTool3.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripTool))
                {
                    return;
                }
                int j = _tsCatTool3.IndexOf(tsi);
                if (j > 0 && tsts.Contains(_tsCatTool3[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool3[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatTool3.Count - 1 && tsts.Contains(_tsCatTool3[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool3[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepTool2))
                {
                    int k = tsts.IndexOf(mTSSepTool2);
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    int i = 0;
                    foreach (ToolStripItem ttsi in _tsCatTool1)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatTool2)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
            else if (_tsCatTool4.Contains(tsi))
            {
                if (object.Equals(tsi.Owner, mToolStripTool))
                {
                    return;
                }
                // The fourth tool group holds only mTSSepTool3, so j is 0, neither neighbour test
                // can pass, and it lands after any items of the first three groups.
                int j = _tsCatTool4.IndexOf(tsi);
                if (j > 0 && tsts.Contains(_tsCatTool4[j - 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool4[j - 1]) + 1, tsi);
                    return;
                }
                else if (j < _tsCatTool4.Count - 1 && tsts.Contains(_tsCatTool4[j + 1]))
                {
                    tsts.Insert(tsts.IndexOf(_tsCatTool4[j + 1]), tsi);
                    return;
                }
                else if (tsts.Contains(mTSSepTool3))
                {
                    int k = tsts.IndexOf(mTSSepTool3);
                    if (k == tsts.Count - 1)
                    {
                        tsts.Add(tsi);
                        return;
                    }
                    tsts.Insert(k + 1, tsi);
                    return;
                }
                else
                {
                    int i = 0;
                    foreach (ToolStripItem ttsi in _tsCatTool1)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatTool2)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    foreach (ToolStripItem ttsi in _tsCatTool3)
                    {
                        if (mToolStripTool.Equals(ttsi.Owner))
                        {
                            i++;
                        }
                    }
                    if ((i + 1) <= tsts.Count)
                    {
                        tsts.Insert(i, tsi);
                        return;
                    }
                    tsts.Add(tsi);
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the default arrangement: every strip is emptied, the web and tool strips are
        /// refilled in their default order, the menu gets its six menus, and the three strips are
        /// joined to the top panel again.
        /// </summary>
        private void SetToolStripItemDefaultLocationAll()
        {
            // Everything is suspended from the container down to the strips, so that clearing and
            // refilling does not lay out each intermediate state.
            mToolStripContainer.SuspendLayout();
            mToolStripContainer.TopToolStripPanel.SuspendLayout();
            mToolStripContainer.BottomToolStripPanel.SuspendLayout();
            mMenuStrip.SuspendLayout();
            mToolStripInPage.SuspendLayout();
            mToolStripWeb.SuspendLayout();
            mToolStripTool.SuspendLayout();
            mToolStripInPage.Items.Clear();
            mToolStripTool.Items.Clear();
            mToolStripWeb.Items.Clear();
            mMenuStrip.Items.Clear();
            ResetToolStripWeb();
            ResetToolStripTool();
            mMenuStrip.Items.AddRange( new ToolStripItem[]
                {mTSMenuFile,mTSMenuContent,mTSMenuView,mTSMenuAppearance,mTSMenuSetting,mTSMenuHelp });
            mMenuStrip.Stretch = true;
            mToolStripTool.Stretch = true;
            mToolStripWeb.Stretch = true;
            // Both panels are cleared before joining, so strips that had been dragged to the
            // bottom panel or into other rows end up only in the top panel.
            mToolStripContainer.TopToolStripPanel.Controls.Clear();
            mToolStripContainer.BottomToolStripPanel.Controls.Clear();
            mToolStripContainer.TopToolStripPanel.Join(mToolStripWeb);
            mToolStripContainer.TopToolStripPanel.Join(mToolStripTool);
            mToolStripContainer.TopToolStripPanel.Join(mMenuStrip);
            // Resumes run from the strips out to the container with false, each followed by an
            // explicit PerformLayout, so each control is laid out after its children.
            mToolStripTool.ResumeLayout(false);
            mToolStripWeb.ResumeLayout(false);
            mToolStripWeb.PerformLayout();
            mToolStripInPage.ResumeLayout(false);
            mToolStripInPage.PerformLayout();
            mMenuStrip.ResumeLayout(false);
            mMenuStrip.PerformLayout();
            mToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            mToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            mToolStripContainer.TopToolStripPanel.PerformLayout();
            mToolStripContainer.BottomToolStripPanel.PerformLayout();
            mToolStripContainer.ResumeLayout(false);
            mToolStripContainer.PerformLayout();
        }

        /// <summary>
        /// The web items in default order. The runs between separators match _tsCatWeb1 to
        /// _tsCatWeb4, which SetNealyDefLoc relies on for its neighbour lookups.
        /// </summary>
        private void ResetToolStripWeb()
        {
            mToolStripWeb.Items.AddRange(new ToolStripItem[]
               {
                    mTSBtnFavorites,mTSBtnHome,mTSBtnSrch,
                    mTSSepWeb1,mTSBtnBack,
                    mTSBtnForward,mTSBtnStop,
                    mTSBtnRefresh,mTSSepWeb2,
                    mTSBtnIEProperty,mTSBtnScript,mTSBtnActiveX,
                    mTSSepWeb3, mTSDrDBtnAdd});
        }

        /// <summary>
        /// The tool items in default order, matching _tsCatTool1 to _tsCatTool4 run by run.
        /// </summary>
        private void ResetToolStripTool()
        {
            mToolStripTool.Items.AddRange(new ToolStripItem[]{
                    mTSBtnOpenBinary,mTSBtnSaveBinary,mTSBtnPrint,
                    mTSSepTool1,mTSBtnText,
                    mTSBtnPicture,mTSBtnMedia,mTSBtnSrchPage,
                    mTSSepTool2,mTSBtnAutoDeserialize,mTSDrDBtnWebRes,
                    mTSSepTool3});
        }

        private void ResetDefaultToolStrip()
        {
        }
        #endregion

        /// <summary>
        /// ツールウインドウの[お気に入り]を新しく開くか、
        /// 現在開かれている[お気に入り]にフォーカスを与えます。
        /// </summary>
        /// <param name="refresh">ツールウインドウを更新する場合はtrue</param>
        void CreateFavorites(bool refresh)
        {
            SDockPane dp;
            // An active tree or list pane is reused when one is found; otherwise a new pane is
            // created below.
            if ((dp = FindFirstActiveTreeOrList()) != null)
            {
                SDockTabPage fdsp = GetFavoritesPage(refresh);
                // If the favorites page is already in the pane, it is selected only when it is not
                // the current tab.
                if (dp.Contains(fdsp))
                {//お気に入りSDockTabPageが存在する場合
                    if (!fdsp.Equals(dp.SelectedTab))
                    {
                        dp.SelectTab(fdsp);
                    }
                }
                else
                {
                    dp.Add(fdsp);
                    // A newly added page is selected explicitly only when the pane is in auto-hide
                    // state.
                    if (dp.HideStatus == SDockHideStatus.AutoHide)
                    {
                        dp.SelectTab(fdsp);
                    }
                }
            }
            else
            {
                // With no pane to reuse, a new pane gets the favorites page from the parameterless
                // overload, takes the size kept in _lastSizeFavorites, and is docked at the left
                // corner of sDockBay.
                dp = new SDockPane(sDockBay);
                dp.Add(GetFavoritesPage());
                dp.Size = _lastSizeFavorites;
                sDockBay.DockPaneToCorner(dp, SDockDirection.Left);
            }
        }
        /// <summary>
        /// Overload that always asks for a refreshed favorites page.
        /// </summary>
        void CreateFavorites()
        {
            CreateFavorites(true);
        }
    }
}
