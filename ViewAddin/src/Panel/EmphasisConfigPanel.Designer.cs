namespace ViewAddin.Panel
{
    partial class EmphasisConfigPanel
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
            this.propertyGridEx1 = new Norterex.Controls.PropertyGridEx();
            this.SuspendLayout();
            // 
            // propertyGridEx1
            // 
            this.propertyGridEx1.Location = new System.Drawing.Point( 3, 0 );
            this.propertyGridEx1.Name = "propertyGridEx1";
            this.propertyGridEx1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridEx1.Size = new System.Drawing.Size( 297, 230 );
            this.propertyGridEx1.TabIndex = 0;
            this.propertyGridEx1.ToolbarVisible = false;
            this.propertyGridEx1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler( this.propertyGridEx1_PropertyValueChanged );
            // 
            // EmphasisConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.Controls.Add( this.propertyGridEx1 );
            this.Name = "EmphasisConfigPanel";
            this.ResumeLayout( false );
        }

        private Norterex.Controls.PropertyGridEx propertyGridEx1;
    }
}
