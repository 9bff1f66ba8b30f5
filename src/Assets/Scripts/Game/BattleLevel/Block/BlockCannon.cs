using UnityEngine;
using WelroTro;

/// <summary>
/// The cannon shown on a cannon block: it plays its animations and fires the block its skill sends out.
/// </summary>
public class BlockCannon : MonoBehaviour
{
    // set by the block the cannon stands on
    public Block block { get; set; }
    public SkeletonAnimation skeleton;

    private Vector2 targetBlockPos;
    private Vector3 targetPos;
    private Block targetBlock;
    private BlockData flyData;
    private SkillBlockCannon skillCannon;

    public BlockCannonball cannonball
    {
        get
        {
            if (block == null || block.blockData == null)
            {
                return null;
            }
            return block.blockData.cannonball;
        }
    }

    /// <summary>
    /// Remembers where the next shot goes and what it turns the target into.
    /// </summary>
    public void SetSkillBlockFlyDatas(Vector2 targetBlockPos_, Vector3 targetPos_, Block targetBlock_, BlockData data_, SkillBlockCannon cannon_, BlockCannonball targetCannonball_)
    {
        targetBlockPos = targetBlockPos_;
        targetPos = targetPos_;
        targetBlock = targetBlock_;
        flyData = data_;
        skillCannon = cannon_;
    }

    public void ShowAttack_left()
    {
        PlayAnimation("attack_left", false);
        BlockManager blockManager = block.blockManager;
        Transform fly = Instantiate(blockManager.mapLoader.skillFlyPrefabs) as Transform;
        fly.parent = blockManager.blocksParent;
        fly.localPosition = block.transform.localPosition;
        fly.GetComponent<SkillBlockFly>().Init(targetBlockPos, targetPos, targetBlock, flyData, skillCannon, blockManager);
    }

    public void ShowNormaState()
    {
        PlayAnimation("normal", true);
    }

    void PlayAnimation(string animationName, bool loop)
    {
        if (skeleton == null)
        {
            skeleton = GetComponentInChildren<SkeletonAnimation>();
        }
        if (skeleton == null)
        {
            return;
        }
        skeleton.loop = loop;
        skeleton.AnimationName = animationName;
    }
}
