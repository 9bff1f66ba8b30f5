/*
 * Flies a block image from a cannon to its target cell, growing it from 0.1 to full scale on the
 * way, then applies the new block data at that cell. Init sets the target, data, sprite and speed,
 * raises the manager's skill-flying flag, and registers AniOver as the end-of-move callback.
 * Update advances the move and the scale each frame. AniOver places the data, reports the landing
 * to the cannon, clears the flag and destroys the image.
 */
using UnityEngine;
using Spine;

public class SkillBlockFly: MoveAni {

    private bool scaleOver;

    public SpriteRenderer showSprite;
    private Block targetBlock;
    public BlockData targetBlockData;
    private Vector2 targetBlockPos;
    private BlockData targetNewData;
    public BlockManager blockManager;

    private Vector3 scaleSpeed = new Vector3(0,0,0);
    public Vector3 TargetScale = new Vector3(0,0,0);
    private SkillBlockCannon cannon;
    
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        
        Move();

        if(!scaleOver)
            Scale();
    }

    public void InitScale()
    {
        // Rate chosen so that scaling takes speed / 2 seconds. From 0.1 to 1 with speed 0.5, that
        // is 0.9 / 0.25 = 3.6 per second on each axis.
        scaleSpeed = (TargetScale - this.transform.localScale)/(speed / 2f);
    }

    public void Scale(){
        Vector3 currentScale = this.transform.localScale;
        Vector3 length = currentScale - TargetScale;
        Vector3 addScale = scaleSpeed * Time.deltaTime;
        // A step larger than the remaining distance on an axis is set to zero rather than clamped
        // to the target value.
        if(Mathf.Abs(addScale.x) > Mathf.Abs(length.x))
            addScale.x = 0;
        if(Mathf.Abs(addScale.y) > Mathf.Abs(length.y))
            addScale.y = 0;
        if(Mathf.Abs(addScale.z) > Mathf.Abs(length.z))
            addScale.z = 0;
        this.transform.localScale = currentScale + addScale;
        if(this.transform.localScale == TargetScale)
        {
            scaleOver = true;
        }
    }
    
    public void Init(Vector2 targetBlockPos_, Vector3 targetPos_, Block targetBlock_, BlockData data_, SkillBlockCannon cannon_, BlockManager manager_) {
        targetBlock = targetBlock_;
        targetBlockPos = targetBlockPos_;
        cannon = cannon_;
        targetNewData = data_;
        targetNewData.GetBlockImageName(false);
        targetPos = targetPos_;
        TargetScale = new Vector3 (1.0f,1.0f,1.0f);
        speed = 0.5f;
        blockManager = manager_;
		BlockManager.GetBlockManager ().IsBlockSkillFlying = true;

        showSprite.sprite = WelroTro.WelrotroSprite.LoadSprite(targetNewData.imageName, "Blocks");
        this.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        InitScale();
        InitMove();
        delMove = AniOver;
    }

    public void AniOver()
    {
        // An empty target cell gets a new block from the map loader; otherwise the existing block
        // takes the new data and refreshes its images.
        if (targetBlock == null) {
            targetBlock = blockManager.mapLoader.CreateBlockOfPos (blockManager, (int)targetBlockPos.x, (int)targetBlockPos.y, targetNewData);
        } else {
            targetBlock.blockData = targetNewData;
            targetNewData.CheckData(targetBlock, targetBlock.blockManager);
            targetBlock.ShowRootImage();
            targetBlock.ChangeShow();
        }
        // The landing is reported while the flying flag is still set; CannonAttackOver may then
        // start further cannon shots.
        cannon.CannonAttackOver(targetBlock);
		BlockManager.GetBlockManager ().IsBlockSkillFlying = false;            
        GameObject.Destroy(this.gameObject);
    }
}
