/*
 * Base window for the application's forms that carries a status bar and can save and restore its
 * position and size. saveConfig hands the form to xml.Serializer.Serialize and returns the
 * resulting string, and loadConfig feeds such a string back through Deserialize and copies Top,
 * Left, Width and Height from the rebuilt form onto this one. The ISerializable pair,
 * GetObjectData and the serialization constructor, writes and reads exactly those four integer
 * values under matching names, so the stored text carries only the window bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Property.Sirialize;
using System.Runtime.Serialization;

namespace Plantilla.Common
{
    [Serializable()]
    public class BaseForm : Form, ISerializable
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ステータスバーです。
        /// </summary>
        private StatusStrip stsbar;

        /// <summary>
        /// DockPanelへInnerControlをDockingする為の
        /// メソッドです。
        /// </summary>
        /// <param name="outerControl">外部コントロールを指定します。</param>
        /// <param name="InnerControl">内部コントロールを指定します。</param>
        protected void InitDockingWindow(
            Control outerControl, Control InnerControl)
        {
        }

        /// <summary>
        /// ビューを表示する際に、使用するメソッドです。
        /// </summary>
        /// <param name="viewName">ビュー名を指定します。</param>
        protected void showDockingView(string viewName)
        {
        }

        /// <summary>
        /// ビューを非表示にする際に使用するメソッドです。
        /// </summary>
        /// <param name="viewName">ビュー名を指定します。</param>
        protected void hideDockingView(string viewName)
        {
        }

        /// <summary>
        /// 全てのビューを表示する為のメソッドです。
        /// </summary>
        protected void showAllView()
        {
        }

        /// <summary>
        /// 全てのビューを非表示にする為のメソッドです。
        /// </summary>
        protected void hideAllView()
        {
        }

        /// <summary>
        /// 設定を保存します。
        /// </summary>
        /// <returns></returns>
        public string saveConfig()
        {
            return xml.Serializer.Serialize(this);
        }

        /// <summary>
        /// 設定をロードします。
        /// </summary>
        /// <param name="data"></param>
        public void loadConfig(string data)
        {
            // A null or empty string leaves the current bounds untouched, so a first run with no
            // saved settings keeps the size set in InitializeComponent.
            if (data == null || data.Length <= 0)
            {
                return;
            }
            // The cast assumes the deserialized object is a Form; any other type throws
            // InvalidCastException here.
            Form form = (Form)xml.Serializer.Deserialize(data);
            this.Top = form.Top;
            this.Left = form.Left;
            this.Width = form.Width;
            this.Height = form.Height;
        }

        /// <summary>
        /// ドキュメントをロードする
        /// メソッドです。
        /// </summary>
        /// <param name="data">ドキュメントのパスを指定します。</param>
        public void loadDoc(string data)
        {

        }
        public BaseForm()
        {
            InitializeComponent();
        }

        #region ISerializable メンバー

        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These names must match the GetInt32 keys read in the serialization constructor, or
            // restoring fails.
            info.AddValue("Top", this.Top);
            info.AddValue("Left", this.Left);
            info.AddValue("Width", this.Width);
            info.AddValue("Height", this.Height);
        }

        public BaseForm(SerializationInfo info, StreamingContext context)
        {
            // Restores the four values written by GetObjectData; a missing name makes GetInt32
            // throw SerializationException.
            this.Top = info.GetInt32("Top");
            this.Left = info.GetInt32("Left");
            this.Width = info.GetInt32("Width");
            this.Height = info.GetInt32("Height");
        }

        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.stsbar = new StatusStrip();
            this.SuspendLayout();
            // 
            // stsbar
            // 
            this.stsbar.Location = new Point(0, 244);
            this.stsbar.Name = "stsbar";
            this.stsbar.Size = new Size(447, 22);
            this.stsbar.TabIndex = 2;
            this.stsbar.Text = "statusStrip1";
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(447, 266);
            this.Controls.Add(this.stsbar);
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
