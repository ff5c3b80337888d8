/*
 * Shows a print preview for a control. A web browser control uses its own preview, while rich text
 * boxes and picture loaders are drawn through a PrintDocument shown in a PrintPreviewDialog.
 * ShowPrintPreview remembers the control and builds the document and dialog lazily. PrintPage
 * reads the remembered control to choose how to draw. checkPrint carries the rich text position
 * across pages and is reset at BeginPrint. Closing the dialog disposes the document, so each
 * preview gets a fresh one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace SDockMMB
{
    /// <summary>
    /// 印刷の処理を行うクラス
    /// </summary>
    internal class PrintManager : IDisposable
    {
        private Control mPrintControl;
        private PrintPreviewDialog mPPdlg;
        private PrintDocument mPDoc;
        /// <summary>
        /// Character index where the next rich text page starts.
        /// </summary>
        private int checkPrint = 0;

        public void ShowPrintPreview(Control printControl)
        {
            if (printControl == null)
            {
                return;
            }

            
            
            // Unhooks the previous control so the Disposed handler stays attached only to the
            // current print target.
            if (this.mPrintControl != null)
            {
                this.mPrintControl.Disposed -= new EventHandler(mPrintControl_Disposed);
            }
            this.mPrintControl = printControl;
            this.mPrintControl.Disposed += new EventHandler(mPrintControl_Disposed);
            
            // The web browser shows its own preview, so it needs neither the document nor the
            // dialog.
            if (this.mPrintControl is ExtendedWebBrowser)
            {
                ExtendedWebBrowser ewb = this.mPrintControl as ExtendedWebBrowser;
                ewb.ShowPrintPreviewDialog();
                return ;
            }
            
            if (this.mPDoc == null)
            {
                this.mPDoc = new PrintDocument();
                this.mPDoc.Disposed += new EventHandler(mPDoc_Disposed);
                this.mPDoc.BeginPrint += new PrintEventHandler(mPDoc_BeginPrint);
                this.mPDoc.EndPrint += new PrintEventHandler(mPDoc_EndPrint);
                this.mPDoc.PrintPage += new PrintPageEventHandler(mPDoc_PrintPage);
                
            }

            // The dialog survives between previews. Its icon and bounds are copied from the
            // top-level form only when it is first built.
            if (this.mPPdlg == null)
            {
                this.mPPdlg = new PrintPreviewDialog();
                if (this.mPrintControl.TopLevelControl is Form)
                {
                    this.mPPdlg.Icon = ((Form)this.mPrintControl.TopLevelControl).Icon;
                    this.mPPdlg.StartPosition = FormStartPosition.Manual;
                    this.mPPdlg.Bounds = ((Form)this.mPrintControl.TopLevelControl).Bounds;

                }
                this.mPPdlg.Disposed += new EventHandler(mPPdlg_Disposed);
                this.mPPdlg.Document = this.mPDoc;
                this.mPPdlg.FormClosing += new FormClosingEventHandler(mPPdlg_FormClosing);
                this.mPPdlg.UseAntiAlias = true;
            }
            // Set on every call because closing the dialog clears Document and disposes the old
            // document, which is then rebuilt above.
            this.mPPdlg.Document = this.mPDoc;
            
            
            
            this.mPPdlg.ShowDialog(mPrintControl);
        }

        private void mPPdlg_FormClosing(
            object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Detaches the document before disposing it, so the dialog never points at a disposed
            // document.
            this.mPPdlg.Document = null;
            if (this.mPDoc != null)
            {
                this.mPDoc.Dispose();
                this.mPDoc = null;
            }
            
        }




        private void mPDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Print starts at checkPrint, and its return value becomes the next start. For
            // example, with 5000 characters and returns of 2000, 4000 and 5000, three pages print
            // and the last one sets HasMorePages false.
            if (this.mPrintControl is Norterex.Controls.RichTextBoxEx)
            {
                Norterex.Controls.RichTextBoxEx ctrl = this.mPrintControl as Norterex.Controls.RichTextBoxEx;
                checkPrint = ctrl.Print(checkPrint, ctrl.TextLength, e);
                if (checkPrint < ctrl.TextLength)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }
            else if (this.mPrintControl is PictureLoader)
            {
                // A picture is printed as a single page. Any other control draws nothing.
                PictureLoader ctrl = this.mPrintControl as PictureLoader;
                ctrl.Print(e);
                e.HasMorePages = false;
            }
        }



        private void mPDoc_EndPrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Each print run, such as printing again from the preview window, restarts from the first
        /// character.
        /// </summary>
        private void mPDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            this.checkPrint = 0;
        }



        /// <summary>
        /// Clearing the field on disposal makes the next ShowPrintPreview build a new document.
        /// </summary>
        private void mPDoc_Disposed(object sender, EventArgs e)
        {
            this.mPDoc = null;
        }

        /// <summary>
        /// A null field makes the next ShowPrintPreview build and configure a new dialog.
        /// </summary>
        private void mPPdlg_Disposed(object sender, EventArgs e)
        {
            this.mPPdlg = null;
        }


        private void mPrintControl_Disposed(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clears the dialog's Document before disposing the document, mirroring the FormClosing
        /// order.
        /// </summary>
        public void Dispose()
        {
            if (this.mPPdlg != null)
            {
                this.mPPdlg.Document = null;
                this.mPPdlg.Close();
                this.mPPdlg = null;
            }
            if (this.mPDoc != null)
            {
                this.mPDoc.Dispose();
                this.mPDoc = null;
            }
            this.mPrintControl = null;
            
        }
    }
}
