/*
 * Sets up one skill icon with ready and finish fill overlays, an optional background sprite,
 * transparency and a screen-to-canvas position. InitSkillNumber must run first: it assigns the
 * sprites and leaves skillBG active only when it holds a sprite. SetSkillDiaphane checks that same
 * sprite before tinting the background.
 */
using UnityEngine;
using WelroTro;
using UnityEngine.UI;
using System;

public class PetSkillNumber : MonoBehaviour {
    public Image skill;
    public Image skillBG;
    public Image readySkill;
    public Image finishSkill;
    [HideInInspector]
    public Transform Canvas;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // 初始化技能的图片显示和数据显示
    public void InitSkillNumber(String sprName)
    {
        Sprite skillSpr;
        
        // Bomb names use the sprite itself with the background disabled. Column or Row names, for
        // example "Red_Column", load "Red_Bomb_BG" as the icon and the full name as the background
        // sprite.
        if (sprName.Contains("Bomb") || sprName.Contains("Column") || sprName.Contains("Row"))
        {
            if (sprName.Contains("Bomb"))
            {
                skillSpr = WelrotroSprite.LoadSprite(sprName, "Blocks");
                skillBG.enabled = false;
            }
            else
            {
                skillBG.enabled = true;
                String[] _tempStr = sprName.Split('_');
                skillSpr = WelrotroSprite.LoadSprite(_tempStr[0] + "_Bomb_BG", "Blocks");
                skillBG.sprite = WelrotroSprite.LoadSprite(sprName, "Blocks");
            }
           
        }
        else
        {
            skillSpr = WelrotroSprite.LoadSprite(sprName, "Blocks");
            skillBG.gameObject.SetActive(false);
            skillBG.sprite = null;
        }
        skill.sprite = skillSpr;
        readySkill.sprite = skillSpr;
        finishSkill.sprite = skillSpr;
        skill.SetNativeSize();
        readySkill.SetNativeSize();
        finishSkill.SetNativeSize();
        if (skillBG.sprite != null)
        {
            skillBG.SetNativeSize();
            skillBG.gameObject.SetActive(true);
        }
        else
        {
            skillBG.gameObject.SetActive(false);
        }
        
        // Both overlays start fully filled; InitShow later sets them to fractions in Unity's 0–1
        // fill range.
        finishSkill.fillAmount = 1;
        readySkill.fillAmount = 1;
        
    }

    public void InitShow(float readyNum, float finishNum)
    {
        readySkill.fillAmount = readyNum;
        finishSkill.fillAmount = finishNum;
    }

    private void OnDisable()
    {
    }

    public void SetSkillDiaphane(float diapNum)
    {
        skill.color = new Color(1, 1, 1, diapNum);
        if (skillBG.sprite != null)
        {
            skillBG.color = new Color(1, 1, 1, diapNum);
        }
    }

    public void InitPosition(Vector3 vec3)
    {
        Canvas = transform.parent.parent;
        Canvas _tempCanvas = Canvas.GetComponent<Canvas>();
        RectTransform recHtran = Canvas.GetComponent<RectTransform>();
        // This is the ratio of canvas units to screen pixels on each axis. For example, a
        // 1080-wide canvas on a 540-pixel display gives 2, and subtracting half the width then
        // moves the origin from the bottom-left corner to the canvas centre.
        Vector2 mCanvasToPixelVector = new Vector2(recHtran.rect.size.x / _tempCanvas.pixelRect.size.x, recHtran.rect.size.y / _tempCanvas.pixelRect.size.y);
        transform.localPosition = new Vector3(vec3.x * mCanvasToPixelVector.x - recHtran.rect.width / 2,
            vec3.y * mCanvasToPixelVector.y - recHtran.rect.height / 2, vec3.z);
        transform.localScale = Vector3.one;

    }
}
