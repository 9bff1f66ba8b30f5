/*
 * Keeps one shared UI font and forwards its texture-rebuild callback to registered listeners,
 * which add and remove themselves. It also measures text width by summing the widths of the font's
 * glyphs.
 */
using UnityEngine;
using System.Collections.Generic;

public class FontManager : MonoBehaviour
{
    public Font UIFont;

    static FontManager instance;

    IList<UITextResetWithFontTextureChange> textureList;

    public static Font GetUIFont()
    {
        if(instance == null)
        {
            return null;
        }
        return instance.UIFont;
    }

    public static FontManager GeInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        textureList = new List<UITextResetWithFontTextureChange>();
        // UIFont must be assigned before Awake, because the rebuild callback is attached to it
        // here.
        UIFont.textureRebuildCallback = ReBuildCallBack;
    }

    public void AddFontTextureChange(UITextResetWithFontTextureChange textureChange)
    {
        textureList.Add(textureChange);
    }

	public void RemoveFontTextureChange(UITextResetWithFontTextureChange textureChange)
    {
        textureList.Remove(textureChange);
    }

    public void ReBuildCallBack()
    {
        for(int i = 0; i < textureList.Count; i++)
        {
            // Null entries are skipped but stay in the list; only RemoveFontTextureChange takes
            // entries out.
            if(textureList[i] != null)
            {
                textureList[i].FontTextureChanged();
            }
        }
    }

    /// <summary>
    /// Needs an Awake-ed FontManager, because the font comes from the static instance.
    /// </summary>
    public static float GetUITextWidth(string text, int fontSize, FontStyle fontStype = FontStyle.Normal)
    {
        Font font = GetUIFont();
        // Glyphs are requested at this size and style first so that GetCharacterInfo finds each
        // character in the font texture.
        font.RequestCharactersInTexture(text, fontSize, fontStype);
        UnityEngine.CharacterInfo info;
        float fontWidth = 0;
        for( int i = 0; i < text.Length; i++)
        {
            font.GetCharacterInfo(text[i], out info, fontSize, fontStype);
            fontWidth += info.width;
        }
        return fontWidth;
    }
}
