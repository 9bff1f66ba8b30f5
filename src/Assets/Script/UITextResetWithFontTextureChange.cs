/*
 * Applies FontManager's shared UI font to the listed Text components and hooks their font rebuild
 * callback. The component registers with FontManager on Awake and unregisters in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextResetWithFontTextureChange : MonoBehaviour {
	
	public Text[] allText;
	
	void Awake () {
		ResetTextFont();
		FontManager.GeInstance().AddFontTextureChange(this);
	}
	
	void OnDestroy()
	{
		FontManager.GeInstance().RemoveFontTextureChange(this);
	}
	
	public void ResetTextFont()
	{
		Text nowText;
		for (int i = 0; i < allText.Length; i++) {
			nowText = allText[i];
			if (nowText != null) {
				// Only Text with no font, or with a font of the same name as the UI font, is
				// changed; other fonts are left alone.
				if (nowText.font == null || nowText.font.name == FontManager.GetUIFont().name) { 
					nowText.font = FontManager.GetUIFont();
					nowText.font.textureRebuildCallback +=  nowText.FontTextureChanged;
					nowText.FontTextureChanged();
				}
			}
		}
	}
	
	public void ResetText()
	{
		ResetTextFont();
	}
	
	public void FontTextureChanged()
	{
		Text nowText;
		for (int i = 0; i < allText.Length; i++) {
			nowText = allText[i];
			// Only entries whose font is null are refreshed here.
			if (nowText != null && nowText.font == null) {
				nowText.FontTextureChanged();
			}
		}
	}
}
