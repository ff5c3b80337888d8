/*
 * Editor profile item that keeps a template list and an emphasis setting under named keys through
 * the base class's getKey and setKey.
 */
using Addin.Utilitys;

namespace ViewAddin
{
    internal class EditorProfile : Property.Sirialize.Item
    {
        public EditorProfile()
        {
            Template = new System.Collections.ArrayList( );
            EmphasisSetting = new EmphasisSetting();
        }

        public System.Collections.ArrayList Template
        {
            // Yields null when the stored value is not an ArrayList.
            get { return getKey( "Template" ) as System.Collections.ArrayList; }
            set { this.setKey( "Template", value ); }
        }

        public EmphasisSetting EmphasisSetting
        {
            get
            {
                // A missing value, or one of another type, is replaced by a new default
                // EmphasisSetting before the value is read back.
                if( ( this.getKey( "EmphasisSetting" ) as EmphasisSetting ) == null )
                {
                    this.EmphasisSetting = new EmphasisSetting();
                }
                return getKey( "EmphasisSetting" ) as EmphasisSetting;
            }
            set { this.setKey( "EmphasisSetting", value ); }
        }

        protected override string getName()
        {
            return "EditorProfile";
        }
    }
}
