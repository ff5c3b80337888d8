/*
 * A control collection for MagicTabControl that hands adds, removes and clears to the parent's own
 * methods and answers lookups from the parent's tab pages. The first control on each page stands
 * for that page's child, so count, indexes and keys all follow the tab pages, not a plain list of
 * controls.
 */
using System.Windows.Forms;

namespace Norterex.Controls
{
    public class ControlCollectionForMagic : Control.ControlCollection
    {
        /// <summary>
        /// Set once by the constructor; every forwarded call and lookup goes through this parent.
        /// </summary>
        private MagicTabControl _parent;

        public ControlCollectionForMagic(MagicTabControl mt) : base(mt){ _parent = mt; }

        public override void Add(Control value)
        {
            _parent.AddControl(value);
        }

        /// <summary>
        /// Each control goes through AddControl on its own, in array order.
        /// </summary>
        public override void AddRange(Control[] controls)
        {
            foreach (Control con in controls)
            {
                _parent.AddControl(con);
            }
        }

        /// <summary>
        /// Keys are matched against tab page keys, not the keys of the hosted controls.
        /// </summary>
        public override bool ContainsKey(string key)
        {
            return _parent.TabPages.ContainsKey(key);
        }

        public override void SetChildIndex(Control child, int newIndex)
        {
        }

        public override void Remove(Control value)
        {
            _parent.RemoveControl(value);
        }

        public override int IndexOfKey(string key)
        {
            return _parent.TabPages.IndexOfKey(key);
        }

        public override void RemoveByKey(string key)
        {
            
        }

        public override void Clear()
        {
            _parent.ClearControls();
        }

        public override int Count
        {
            get
            {
                // Count follows the tab count, so the indexer's valid range is zero to TabCount
                // minus one.
                return _parent.TabCount;
            }
        }

        public override Control this[int index]
        {
            get
            {
                // The page's first hosted control is returned, not the tab page itself.
                return _parent.TabPages[index].Controls[0];
            }
        }

        public override Control this[string key]
        {
            get
            {
                return _parent.TabPages[key].Controls[0];
            }
        }
    }
}
