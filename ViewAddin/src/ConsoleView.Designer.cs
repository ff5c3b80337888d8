namespace ViewAddin
{
    partial class ConsoleView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.consoleTab = new System.Windows.Forms.TabControl();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.clear = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // consoleTab
            // 
            this.consoleTab.ContextMenuStrip = this.contextMenuStrip;
            this.consoleTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.consoleTab.Location = new System.Drawing.Point( 0, 0 );
            this.consoleTab.Name = "consoleTab";
            this.consoleTab.SelectedIndex = 0;
            this.consoleTab.Size = new System.Drawing.Size( 487, 363 );
            this.consoleTab.TabIndex = 0;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.clear} );
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size( 111, 26 );
            // 
            // clear
            // 
            this.clear.Name = "clear";
            this.clear.Size = new System.Drawing.Size( 110, 22 );
            this.clear.Text = "クリア(&C)";
            this.clear.Click += new System.EventHandler( this.clear_Click );
            // 
            // ConsoleView
            // 
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add( this.consoleTab );
            this.Name = "ConsoleView";
            this.Size = new System.Drawing.Size( 487, 363 );
            this.contextMenuStrip.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        private System.Windows.Forms.TabControl consoleTab;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem clear;
    }
}
