/*
 * One leaderboard row. Init fills in the rank, name and formatted score, shows a cup instead of
 * the number for ranks 1 to 3, and sets the divider. It then starts a coroutine that downloads the
 * avatar from its URL, falling back to HeadIcon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class RankItem : MonoBehaviour 
{
    public Image Icon;
    public Text Num;
    public Text Name;
    public Text Score;
    public Image Award;
    public GameObject Line;
    public Sprite HeadIcon;

    /// <summary>
    /// Indexed by rank minus one: rank 2 loads "SilverCup".
    /// </summary>
    private string[] CupFileName = new string[] { "GoldCup", "SilverCup", "CopperCup" };

	// Use this for initialization
	void Start () 
    {

	}

    public void Init(bool isShowLine, int index, int score, string name, string url)
    {
        // Ranks 1 to 3 get a cup; 0, negative values and 4 or more show the number.
        if (index > 0 && index < 4)
        {
            //奖杯
            Num.transform.parent.gameObject.SetActive(false);
            Award.gameObject.SetActive(true);
            Award.sprite = WelrotroSprite.LoadSprite("Texture/Friend/" + CupFileName[index - 1], null);
        }
        else
        {
            //正常名次
            Num.transform.parent.gameObject.SetActive(true);
            Award.gameObject.SetActive(false);
        }

        Num.text = index.ToString();

        // Moves the number 4 units left when its digits contain a 1, for example 1, 12 or 31;
        // otherwise it is centred at 0.
        if (index.ToString().Contains("1"))
        {
            Num.transform.localPosition = new Vector3(-4, Num.transform.localPosition.y, Num.transform.localPosition.z);
        }
        else
        {
            Num.transform.localPosition = new Vector3(0, Num.transform.localPosition.y, Num.transform.localPosition.z);
        }

        Name.text = name;
        // "#,###" turns 12345 into "12,345" but turns 0 into an empty string, which the check
        // below replaces with "0".
        Score.text = score.ToString("#,###");

        if (Score.text == string.Empty)
        {
            Score.text = "0";
        }

        Line.SetActive(isShowLine);

        // StartCoroutine needs an active object, so an inactive row keeps its prefab icon.
        if (gameObject.activeSelf)
        {
            StartCoroutine(ConvertTextureToSprite(url));
        }
    }

    IEnumerator ConvertTextureToSprite(string url)
    {
        Debuger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null)
        {
            Texture2D texture2D = w.texture;

            // A download error, a missing texture or a width under 30 px gives the default
            // HeadIcon. Downloaded sprites use a bottom-left pivot.
            if (texture2D == null || texture2D.width < 30)
            {
                Icon.sprite = HeadIcon;
            }
            else
            {
                Sprite tempSp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                Icon.sprite = tempSp;
            }
        }
        else
        {
            Icon.sprite = HeadIcon;
        }

        yield return null;
    }
}
