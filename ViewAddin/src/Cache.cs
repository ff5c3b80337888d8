/*
 * Holds one shared EditorProfile in a static field that every caller reads and replaces.
 */
namespace ViewAddin
{
    class Cache
    {
        private static EditorProfile _editorProfile = new EditorProfile();

        public static EditorProfile EditorProfile
        {
            get { return Cache._editorProfile; }
            set { Cache._editorProfile = value; }
        }
    }
}
