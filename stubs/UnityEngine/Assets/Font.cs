// Stand-in for UnityEngine.Font, CharacterInfo and FontStyle (Unity's font asset and glyph sizes): a plain font whose glyphs are half a size wide, or a full size for wide (CJK) characters.
using System;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0
    }

    public struct CharacterInfo
    {
        public int width;
    }

    public class Font : Object
    {
        // Called by Unity when the font's glyph texture is rebuilt; there is no glyph texture here.
        public Action textureRebuildCallback { get; set; }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { width = ch >= '\u2E80' ? size : (size + 1) / 2 };
            return true;
        }
    }
}
