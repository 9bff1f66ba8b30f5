/*
 * Shows a reward icon chosen by type, plus the amount drawn as one digit sprite per decimal digit.
 * Each frame it copies numSprite's colour to every sibling sprite so all the digits fade together.
 * Init picks the icon and then builds the digits, and DestroyFly removes the whole object.
 */
using UnityEngine;
using WelroTro;

public class RewardFly : MonoBehaviour 
{
    public SpriteRenderer showSprite;
    public SpriteRenderer numSprite;

    private int rewardNum;
    public enum RewardType
    {
        RewardDiamonds,
        RewardGerms,
        RewardVirus,
        RewardKeys,
        RewardMoves
    }
    public static Vector3 posOfDis = new Vector3(0.48f, 0, 0);
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < numSprite.transform.parent.childCount;i++)
        {
            // Iterates all children of numSprite's parent, including numSprite itself and the
            // digit clones made by InitNum.
            Transform iiTrans = numSprite.transform.parent.GetChild(i);
            if (iiTrans.GetComponent<SpriteRenderer>() != null)
            {
                iiTrans.GetComponent<SpriteRenderer>().color = numSprite.color;
            }
        }
	}

    public void Init(RewardType type, int num)
    {
        this.rewardNum = num;
        if (type == RewardType.RewardDiamonds)
        {
            showSprite.sprite = WelrotroSprite.LoadSprite("21_Sel", "Blocks");
            showSprite.gameObject.transform.localScale = Vector3.one;
        }
        if (type == RewardType.RewardGerms)
        {
            showSprite.sprite = WelrotroSprite.LoadSprite("Germ_Top", "PublicTexture");
        }
        if (type == RewardType.RewardVirus)
        {
            showSprite.sprite = WelrotroSprite.LoadSprite("Viru_Top", "PublicTexture");
        }
        if (type == RewardType.RewardKeys)
        {
            showSprite.sprite = WelrotroSprite.LoadSprite("26", "Blocks");
        }
        if (type == RewardType.RewardMoves)
        {
            showSprite.sprite = WelrotroSprite.LoadSprite("26", "Blocks");
        }
        InitNum();
    }
    public void DestroyFly()
    {
        GameObject.Destroy(this.gameObject);
    }
    public void InitNum()
    {
        // numSprite shows the first digit, and clones are laid out 0.48 units apart to its right.
        // For example, 305 keeps "3" on numSprite and adds clones for "0" and "5" at offsets 0.48
        // and 0.96.
        char[] numChar = rewardNum.ToString().ToCharArray();

        for (int i = 1; i < numChar.Length; i++)
        {
            GameObject go = GameObject.Instantiate(this.numSprite.gameObject) as GameObject;
            go.transform.SetParent(this.numSprite.transform.parent);
            go.name = "number_index_" + i;
            // Subtracting the character '0' turns a digit character into its value, giving sprite
            // names such as num_5.
            go.GetComponent<SpriteRenderer>().sprite = WelrotroSprite.LoadSprite("num_" + (numChar[i] - '0'), "PublicTexture");
            go.transform.localPosition = i * posOfDis + numSprite.transform.localPosition;
        }
        numSprite.GetComponent<SpriteRenderer>().sprite = WelrotroSprite.LoadSprite("num_" + (numChar[0] - '0'), "PublicTexture");
    }
}
