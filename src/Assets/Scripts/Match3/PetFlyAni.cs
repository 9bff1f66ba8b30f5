/*
 * Animates a block sprite that rises and then flies onto a board Block. StartBigger lifts it 1.5
 * units with speed 0.45. StartFly sends it to blockPos with speed 0.2, and on arrival FlyOver
 * writes blockData into the Block, refreshes its image, sets the pet's isThrow flag and destroys
 * this object. Move steps by moveX and moveY per second, as set by InitMove, and keeps z at -3.
 */
using UnityEngine;

public class PetFlyAni : MoveAni
{
    public SpriteRenderer flySpr;
    public SpriteRenderer flyBGSpr;
    public Vector3 blockPos;

    private bool isfly;
    /// <summary>
    /// Set only by StartFly, so a StartBigger rise ends without FlyOver.
    /// </summary>
    private bool isLastFly;
    public Block block;

    public BlockData blockData;

    public BlockScale blockscale;
    public BlockBlackMask blackMask;
    public float countTime;

    public BattlePetData battlePetData;
    void Start()
    {

    }

    void Update()
    {
        if (isfly)
        {
            Move();
        }
    }

    public void BlockMangers()
    {

    }
    public void InitFlySpr(string name)
    {
        SpriteRenderer anotherSpr = flySpr.GetComponent<SpriteRenderer>();
        SpriteRenderer anotherBGSpr = flyBGSpr.GetComponent<SpriteRenderer>();

        Debuger.Log(name + "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        // Only these three names get fixed sorting orders for the front and background sprites.
        if (name == "Red_Column")
        {
            anotherSpr.sortingOrder = 9;
            anotherBGSpr.sortingOrder = 10;
        }
        else if (name == "Blue_Column")
        {
            anotherSpr.sortingOrder = 3;
            anotherBGSpr.sortingOrder = 4;
        }
        else if (name == "Green_Row")
        {
            anotherSpr.sortingOrder = 5;
            anotherBGSpr.sortingOrder = 6;
        }

        // For Bomb names only the background gets name plus "_Sel". For Column and Row names the
        // front gets the colour prefix plus "_Bomb_BG_Sel" and the background gets the name
        // itself, so "Red_Column" loads "Red_Bomb_BG_Sel" and "Red_Column".
        if (name.Contains("Bomb") || name.Contains("Column") || name.Contains("Row"))
        {
            if (name.Contains("Bomb"))
            {
                flyBGSpr.sprite = WelroTro.WelrotroSprite.LoadSprite(name + "_Sel", "Blocks");
            }else{
                string[] ss = name.Split('_');
                flySpr.sprite = WelroTro.WelrotroSprite.LoadSprite(ss[0] + "_Bomb_BG_Sel", "Blocks");
                flyBGSpr.sprite = WelroTro.WelrotroSprite.LoadSprite(name, "Blocks");
            }
        }
        else
        {
            // Any other name uses its "_Sel" sprite in front with sorting order 0.
            flySpr.sprite = WelroTro.WelrotroSprite.LoadSprite(name + "_Sel", "Blocks");
            anotherSpr.sortingOrder = 0;
        }
    }

    public void StartFly()
    {
        countTime = 0;
        targetPos = blockPos;
        speed = 0.2f;
        InitMove();
        isfly = true;
        isLastFly = true;
    }

    public void StartBigger()
    {
        countTime = 0;
        //变身为炸弹的方块开始变大
        targetPos = Vector3.zero;
        // The rise target is 1.5 units above the current local position at z 0.
        targetPos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 1.5f, 0);
        speed = 0.45f;
        InitMove();
        isfly = true;
    }

    public virtual void Move()
    {
		float delTime = Time.deltaTime;
        countTime += delTime;
		
		Vector3 postion = this.transform.localPosition;
		float changX = postion.x - targetPos.x;
		float changY = postion.y - targetPos.y;

        // Arrival triggers when either axis's next step would pass the target, and then both axes
        // snap to it at once.
        if (Mathf.Abs(delTime * moveX) > Mathf.Abs(changX) || Mathf.Abs(delTime * moveY) > Mathf.Abs(changY))
        {
            transform.localPosition = new Vector3(targetPos.x, targetPos.y,-3);
            isfly = false;
        	if(isLastFly)
            {
                FlyOver();
        	}
        }
        else
        {
			transform.localPosition = new Vector3(postion.x+moveX * delTime,postion.y+moveY*delTime,-3);
		}
    }
    public void FlyOver()
    {
        InitMove();
        // The Block takes this blockData before CheckData matches it against the block and its
        // manager.
        block.blockData = blockData;//需要匹配方块上面的isbig，isnumber等值
        blockData.CheckData(block, block.blockManager);//需要匹配方块上面的isbig，isnumber等值

        //取出图片名字
        blockData.GetBlockImageName(false);
        block.ShowRootImage();
        // Sets the pet's isThrow flag back to true and the static flag on BattleItemLogic before
        // this object is destroyed.
        battlePetData.isThrow = true;
        BattleItemLogic.IsPetFlyAni = true;

        GameObject.Destroy(transform.gameObject);
    }

}
