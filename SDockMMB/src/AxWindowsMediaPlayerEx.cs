/*
 * Subclasses the Windows Media Player ActiveX host so that its four drag-and-drop notifications
 * reach outside code through public events on this type, letting a form accept drops onto the
 * player.
 */
using System;
using System.Windows.Forms;
using AxWMPLib;
namespace SDockMMB
{
    /// <summary>
    /// 拡張WindowsMediaPlayer
    /// </summary>
    class AxWindowsMediaPlayerEx : AxWindowsMediaPlayer
    {
        /// <summary>
        /// These events hide the inherited drag events of the same names. Each override below
        /// raises its matching event only when it has a subscriber.
        /// </summary>
        public event DragEventHandler DragEnter;
        public event DragEventHandler DragDrop;
        public event DragEventHandler DragOver;
        public event EventHandler DragLeave;


        protected override void OnDragEnter(DragEventArgs drgevent)
        {

            if (this.DragEnter != null)
            {
                this.DragEnter(this, drgevent);
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (this.DragOver != null)
            {
                this.DragOver(this, drgevent);
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (this.DragDrop != null)
            {
                this.DragDrop(this, drgevent);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            if (this.DragLeave != null)
            {
                this.DragLeave(this, e);
            }
        }
    }
}
