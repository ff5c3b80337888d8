/*
 * A resizable confirmation dialog that lists modified files with check boxes. The caller fills
 * Items, one row per file with path, name and type columns, and reads the check boxes back. The
 * dialog itself sets no item's check state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDockMMB
{
    /// <summary>
    /// 保存されていないページ（パス、名前、拡張子）を一覧して保存するか確かめるダイアログ
    /// </summary>
    public class ConfirmFileDiaolg : Form
    {
        private ListView _list;

        public ConfirmFileDiaolg()
        {
            Text = "保存の確認";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 220);
            Label lbl = new Label();
            lbl.Text = "次のファイルは変更されています。保存しますか？";
            lbl.SetBounds(8, 8, 404, 18);
            _list = new ListView();
            _list.View = View.Details;
            _list.CheckBoxes = true;
            _list.FullRowSelect = true;
            _list.SetBounds(8, 28, 404, 150);
            // The list stretches with the form, while both buttons stay anchored to the
            // bottom-right corner.
            _list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _list.Columns.Add("パス", 220);
            _list.Columns.Add("名前", 110);
            _list.Columns.Add("種類", 60);
            Button ok = new Button();
            ok.Text = "保存";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(256, 188, 75, 23);
            Button cancel = new Button();
            cancel.Text = "キャンセル";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(337, 188, 75, 23);
            ok.Anchor = cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { lbl, _list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// This is the ListView's own collection, so adding or reading items here works on the
        /// visible list directly.
        /// </summary>
        public ListView.ListViewItemCollection Items
        {
            get { return _list.Items; }
        }
    }
}
