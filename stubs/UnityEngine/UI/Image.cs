// Stand-in for UnityEngine.UI.Image (Unity's UI image component): keeps its sprite, colour and fill.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        Sprite overrideSpriteValue;
        float fillAmountValue = 1f;

        public Sprite sprite { get; set; }

        // The sprite shown: the override when one is set, else the sprite.
        public Sprite overrideSprite
        {
            get { return overrideSpriteValue != null ? overrideSpriteValue : sprite; }
            set { overrideSpriteValue = value; }
        }

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = System.Math.Clamp(value, 0f, 1f); }
        }

        // The shown sprite's width in pixels (a blank placeholder sprite has none).
        public float preferredWidth
        {
            get { return overrideSprite != null ? overrideSprite.rect.width : 0f; }
        }

        // Sizes the rect to the shown sprite's pixels; a blank placeholder sprite has none, so the rect stays.
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            if (shown != null && shown.rect.width > 0f && shown.rect.height > 0f)
            {
                rectTransform.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
            }
        }
    }
}
