// Stand-in for Unity's TextAsset: a text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];

        public string text
        {
            get
            {
                return new System.Text.UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
            }
        }

        internal TextAsset Read(string file)
        {
            data = System.IO.File.ReadAllBytes(file);
            return this;
        }
    }
}
