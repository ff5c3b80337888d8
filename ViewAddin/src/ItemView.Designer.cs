namespace ViewAddin
{
    partial class ItemView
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
            this.SuspendLayout();
            // 
            // ItemView
            // 
            this.DoubleClick += new System.EventHandler( this.ItemView_DoubleClick );
            this.ResumeLayout( false );
        }
    }
}
