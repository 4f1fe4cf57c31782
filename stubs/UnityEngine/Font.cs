// Stand-in for Unity's UnityEngine.Font: a font asset with its material and the glyphs in its texture.
// Glyphs are looked up by character code in characterInfo; there is no rasteriser, so
// RequestCharactersInTexture adds nothing.
namespace UnityEngine
{
    public class Font : Object
    {
        public delegate void FontTextureRebuildCallback();
        public Material material { get; set; }
        public CharacterInfo[] characterInfo { get; set; } = new CharacterInfo[0];
        public int fontSize { get; set; }
        public bool dynamic { get; set; }

        public Font() { }

        public Font(string name)
        {
            this.name = name;
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            for (int i = 0; i < characterInfo.Length; i++)
            {
                if (characterInfo[i].index == ch)
                {
                    info = characterInfo[i];
                    return true;
                }
            }
            info = default(CharacterInfo);
            return false;
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            return GetCharacterInfo(ch, out info);
        }

        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
        {
        }
    }
}
