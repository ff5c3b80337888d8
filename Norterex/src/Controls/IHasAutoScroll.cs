/*
 * Exposes a settable AutoScrollPanel on any type that implements this interface.
 */
using System.Windows.Forms;

namespace Norterex.Controls
{
    public interface IHasAutoScroll
    {
        AutoScrollPanel AutoScrollPanel
        {
            get;
            set;
        }
    }


}
