namespace ViewAddin
{
    partial class FunctionView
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
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "関数名";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "説明";
            // 
            // FunctionView
            // 
            this.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2} );
            this.View = System.Windows.Forms.View.Details;
            this.DoubleClick += new System.EventHandler( this.FunctionView_DoubleClick );
            this.ResumeLayout( false );
        }

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
