/*
 * Spawns short-lived visual effects (Spine animations, particle bursts and UI markers) for blocks,
 * fences, attachments and fixed battle spots, using prefabs, particle systems and textures
 * assigned in the inspector. Most Create methods follow one pattern: instantiate a prefab, parent
 * it to the target block's parent so it shares the board's local space, copy the block's local
 * position, set a scale, then pass it to PlayOneTimeSkeletionAnimation. ShowBeAttack and
 * ShowBeAttackFence first let BattleSpriteLoader handle the hit, and fall back to picking an
 * effect by matching image or sprite names. The particle-system fields are single shared emitters
 * that are moved to each target before emitting.
 */
using System;
using UnityEngine;

public class BlockParticle : MonoBehaviour
{
    public ParticleSystem blockFly;

    /// <summary>
    /// Prefab spawned by CreateOnceAni for linked-block flights and before each line-bomb effect.
    /// </summary>
    public Transform blockFlyAni;

    public ParticleSystem blockBomb;

    public GameObject blockBroken_box;
    public ParticleSystem blockBroken_line;
    /// <summary>
    /// One shared emitter, not a prefab: ShowBeAttack swaps its texture and moves it to the hit
    /// block before emitting, so back-to-back hits reuse the same system.
    /// </summary>
    public ParticleSystem blockBroken_barrier;
    public GameObject blockBroken_muncher;
    public ParticleSystem blockBroken_attachment;
    /// <summary>
    /// Shared emitter that ShowBeAttack moves onto a marsh block and fires 3 particles from.
    /// </summary>
    public ParticleSystem blockBroken_mersh;

    /// <summary>
    /// Overwritten by every Stump call, so it only ever refers to the most recent Stump instance.
    /// </summary>
    [HideInInspector]
    public GameObject blockmanger_box;

    /// <summary>
    /// Scene objects that ShowBlockRound1-3 move and activate rather than clone, so a second call
    /// moves the same object.
    /// </summary>
    public GameObject roundAni1;
    public GameObject roundAni2;
    public GameObject roundAni3;

    public Texture snow;
    public Texture snow_bar;
    public Texture stump;	
    public Texture stump_bar;
    public Texture cactus;
    public Texture cactus_bar;
    public Texture rock;
    public Texture rock_bar;	
    public Texture attachmentMucus;
    public Texture attachmentLock;
    public Texture spawner;
    public Texture muncher;


    /// <summary>
    /// Default hit-effect prefab used by CreateOnceAni for colour blocks, fog and the image-name
    /// "78" case.
    /// </summary>
    public Transform TreePang;

    public Transform bomPrefab;
    public Transform converLightPrefab;
    public Transform randomBubbleEffectPrefab;
    public Transform colorConvertBomb;
    public Transform comboChangeTransform;
    public Transform hammerTransform;
    public Transform colorConverTransform;
    public Transform refreshTransform;
    public Transform petLayerTransform;

    public Transform bombCenterTransform;
    public Transform xuLiTransform;
    public Transform pepperTransform;
    public Transform pepperTransformin;
    public Transform loveHeartTransform;
    public Transform loveHeartHitEffectTransform;
    public Transform loveHeartAddHp;
    public Transform mengHeiTransform;
    /// <summary>
    /// When left unassigned, CreateBlockUseItemFlag returns null instead of creating a marker.
    /// </summary>
    public Transform itemSelectUIFlag;
    public Transform playerInfoUITransform;
    public Transform newObstaclesAnimationTransform;
    public OneTimeSpineAni Lanzidonghua;
    public Transform BreakShileTransform;

    private Transform refreshTransformClone;

    // Use this for initialization

    void Start()
    {
    }


    /// <summary>
    /// Builds an item marker over a block on the UI layer. It picks an Init variant by column:
    /// blockPosition_X 5 gives Init(2, id) and 3 gives Init(1, id). It then converts the block's
    /// world position from the board camera to the UI camera. Callers must handle the null return
    /// when no prefab is assigned.
    /// </summary>
    public Transform CreateBlockUseItemFlag(Block block,int _itemID)//创建道具使用标记
    {
        int i = block.blockPosition_X;
        if (itemSelectUIFlag == null)
        {
            return null;
        }
        Transform _transform = Instantiate(itemSelectUIFlag) as  Transform;
        PropBattleIcon _propBattleIcon = _transform.GetComponent<PropBattleIcon>();
        if (i >= 4)                               
        {
            _propBattleIcon.Init(2,_itemID);
        }
        else
        {
            _propBattleIcon.Init(1,_itemID);
        }
        Vector3 _block3DPos = new Vector3(block.transform.position.x,block.transform.position.y,block.transform.position.z);
        UGUI3DTo2D _UGUI3DTo2D = new UGUI3DTo2D();
        Vector3 _blockUIPos = _UGUI3DTo2D.DownCamerWorldPosToUICamerPos(_block3DPos);

        // Parent is set before position. Because position is a world value, the converted point
        // holds under any parent. localScale is reset because reparenting keeps the world scale.
        _transform.parent = playerInfoUITransform;
        _transform.localScale = new Vector3(1,1,1);
        _transform.position = _blockUIPos;

        return _transform;

    }


    /// <summary>
    /// Adds OneTimeSpineAni to the object if it lacks one. With no name it calls
    /// DestoryOnPlayerOver and leaves the prefab's own animation running; with a name it plays that
    /// animation through PlayerAnimation instead.
    /// </summary>
    public static void PlayOneTimeSkeletionAnimation(Transform animationTran,string animationName=null)
    {
        OneTimeSpineAni skeletionAni = animationTran.GetComponent<OneTimeSpineAni>();

        if(skeletionAni==null)
        {
            skeletionAni = animationTran.gameObject.AddComponent<OneTimeSpineAni>();
        }

        if(animationName == null)
        {
            skeletionAni.DestoryOnPlayerOver();
        }
        else
        {
            skeletionAni.PlayerAnimation(animationName);
        }
    }

    /// <summary>
    /// Offsets are in the board's local units, taken from the block event's blockSize. With a 90x90
    /// block the hammer sits 60 left (90/1.5) and 22.6 up (90/4 + 0.1) from the block centre.
    /// </summary>
    public SkeletonAnimation CreateHammerTransform(Block block)//锤子效果
    {
        Transform _transform = (Instantiate(hammerTransform)) as Transform;
        _transform.parent = block.transform.parent;
        Vector2 _blockSize = block.blockManager.blockEvent.blockSize;
        Vector3 _position = new Vector3(block.transform.localPosition.x - _blockSize.x / 1.5f, block.transform.localPosition.y + _blockSize.y / 4 + 0.1f, block.transform.localPosition.z);
        _transform.localPosition = _position;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    public SkeletonAnimation CreateBombCenterTransform(Block block)//炸弹中心高光
    {
        Transform _transform = (Instantiate(bombCenterTransform)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        // Scaled to 0.7, unlike the 1.0 used by the other block-centred effects.
        _transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    public SkeletonAnimation CreateColorConvertTransform(Block block)//彩虹桥变身特效
    {
        Transform _transform = (Instantiate(colorConverTransform)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    public SkeletonAnimation CreateNewObstaclesTransform(Block block)//释放新障碍
    {
        Transform _transform = (Instantiate(newObstaclesAnimationTransform)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    /// <summary>
    /// Not tied to a block: placed at a fixed point on petLayerTransform with a 150x150 scale. A
    /// UIDepth with isUI false and order 3 is added after the animation is set up.
    /// </summary>
    public SkeletonAnimation CreateRefreshTransform()//洗牌特效
    {
        Transform _transform = (Instantiate(refreshTransform)) as Transform;
        _transform.parent = petLayerTransform;
        _transform.localPosition = new Vector3(0, 75, -19000);
        _transform.localScale = new Vector3(150, 150, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        UIDepth _uiDepth = _transform.gameObject.AddComponent<UIDepth>();
        _uiDepth.isUI = false;
        _uiDepth.order = 3;
        return animation;
    }

    /// <summary>
    /// Reaches the monster's parent through the BlockManager singleton chain, so a missing
    /// battleLogic or battleMoster throws here.
    /// </summary>
    public SkeletonAnimation CreateBreakShieldTransform()//破盾
    {
        Transform _transform = (Instantiate(BreakShileTransform)) as Transform;
        Transform shieldParentTransform = BlockManager.GetBlockManager().battleLogic.battleMoster.transform.parent;
        _transform.parent = shieldParentTransform;
        _transform.localPosition = new Vector3(72.7f, 640, -2);
        _transform.localScale = new Vector3(155, 155, 155);
        // Sibling index 0 moves the effect to the front of its parent's child list.
        _transform.transform.SetSiblingIndex(0);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        // Passing "animation" takes the named-play branch of PlayOneTimeSkeletionAnimation rather
        // than DestoryOnPlayerOver.
        PlayOneTimeSkeletionAnimation(_transform,"animation");
        return animation;
    }

    public SkeletonAnimation ShowConverToBombBlockEffect(Block block)
    {
        return CreateConverToBombEffect(block, randomBubbleEffectPrefab);
    }

    public void ShowLinkBlockFly(Block block)
    {
        CreateOnceAni(block, blockFlyAni);
    }

    public SkeletonAnimation ShowColorConvertBomAnimation(Block block)
    {
        return ColorConvertBomAnimation(block, colorConvertBomb);
    }

    public SkeletonAnimation ShowComboChangeAnimation(Transform block)
    {
        return CreateBomAnimation(block, comboChangeTransform);
    }

    /// <summary>
    /// Spawns two effects at the block: the fly animation and the unrotated line effect from
    /// bomPrefab.
    /// </summary>
    public SkeletonAnimation ShowBomHoriontal(Block block)
    {
        CreateOnceAni(block, blockFlyAni);
        return CreateHorizontalEffect(block, bomPrefab);
    }

    public SkeletonAnimation ShowBomVertiacal(Block block)
    {
        CreateOnceAni(block, blockFlyAni);
        // Same prefab as the horizontal case; CreateVerticalEffect differs only by rotating it.
        return CreateVerticalEffect(block, bomPrefab);
    }

    public void ShowBlockRound1(Vector3 pos)
    {
        roundAni1.transform.localPosition = pos;
        roundAni1.SetActive(true);
    }

    public void ShowBlockRound2(Vector3 pos)
    {
        roundAni2.transform.localPosition = pos;
        roundAni2.SetActive(true);
    }

    public void ShowBlockRound3(Vector3 pos)
    {
        roundAni3.transform.localPosition = pos;
        roundAni3.SetActive(true);
    }

    /// <summary>
    /// Tries BattleSpriteLoader first and stops if it handled the hit. Otherwise it walks an
    /// if/else chain on the block's image name and category, where the first match wins. The two
    /// flags defer particle and TreePang effects until after the chain so that one case can fire
    /// both.
    /// </summary>
    public void ShowBeAttack(Block block)
    {
        if (BattleSpriteLoader.GetInstance().BlockBeAttackAnimation(block))
        {
            return;
        }

        bool useParticleEffect = false;
        bool useCreateAnimation = false;
        // Contains, not equality, so any image name holding "22" takes this branch before any
        // later test.
        if (block.blockData.imageName.Contains("22"))
        {
            Stump(block.transform, "box123");
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Box");
        }
        else if (block.blockData.imageName.Contains("25_1"))
        {
            Stump(block.transform, "stump3");
        }
        else if (block.blockData.imageName.Contains("25_2"))
        {
            Stump(block.transform, "stump3");
        }		
        else if (block.blockData.imageName.Contains("25"))
        {
            Stump(block.transform, "stump12");
        }
        else if (block.blockData.imageName.Contains("51"))
        {
            Stump(block.transform, "branches horizontal1");
        }
        else if (block.blockData.imageName.Contains("78"))
        {
            // Sets both flags, so this case gets the rock-textured barrier burst and the TreePang
            // animation together.
            useCreateAnimation = true;

            blockBroken_barrier.renderer.material.mainTexture = rock;

            useParticleEffect = true;
        }
        else if (block.blockData.category == BlockData.BlockCategory.BlockMarsh && block.muncherAni != null)
        {
            blockBroken_mersh.transform.localPosition = block.transform.localPosition;
            blockBroken_mersh.Emit(3);
            return;
        }
        else if (block.blockData.category == BlockData.BlockCategory.BlockDevour && block.muncherAni != null)
        {
            return;
        }
        else if (block.blockData.imageName == "23")
        {
            CreateNewObstaclesAnimation(block.transform, "lajitong_1");
        }
        else if (block.blockData.imageName == "23_1")
        {
            CreateNewObstaclesAnimation(block.transform, "lajitong_2");
        }
        else if (block.blockData.imageName.Contains("24"))
        {
            CreateNewObstaclesAnimation(block.transform, "paizi_1");
        }
        else
        {
            // Blocks matching none of the names get TreePang only when ColorBlock() is true; all
            // others get no effect.
            if (block.blockData.ColorBlock())
            {
                useCreateAnimation = true;
            }
        }

        if (useParticleEffect == true)
        {
            //使用粒子特效
            blockBroken_barrier.transform.localPosition = block.transform.localPosition;
            blockBroken_barrier.Emit(3);
        }
        if (useCreateAnimation == true)
        {
            //使用动画特效
            CreateOnceAni(block, TreePang);
        }
    }

    /// <summary>
    /// Requires a child named "cat_small(Clone)" with OneTimeSpineAni and SkeletonAnimation.
    /// FindChild yields null otherwise, and the following GetComponent throws. It plays
    /// "cat_xiaochu" on both components and subscribes to the completion event, then calls
    /// DestoryZhaiai1 on the block.
    /// </summary>
    public void blockBroken(Block block)
    {
       OneTimeSpineAni bloceParticleEffect = block.transform.FindChild("cat_small(Clone)").GetComponent<OneTimeSpineAni>();
        SkeletonAnimation catSkeletonAni = bloceParticleEffect.gameObject.GetComponent<SkeletonAnimation>();
        bloceParticleEffect.PlayerAnimation("cat_xiaochu");
		catSkeletonAni.AnimationName = "cat_xiaochu";
		WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Pakman");
        catSkeletonAni.state.Complete += CompleteDelegate;

        Block _block = block.GetComponent<Block>();
        _block.DestoryZhaiai1();
    }

    /// <summary>
    /// Matches the signature of Spine AnimationState's Complete event so blockBroken can subscribe
    /// it.
    /// </summary>
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {

    }

    /// <summary>
    /// Same pattern as blockBroken, but needs a "silt(Clone)" child and plays "silteliminate" with
    /// the bog sound.
    /// </summary>
    public void blockBrokenyuni(Block block)
    {
        OneTimeSpineAni bloceParticleEffect = block.transform.FindChild("silt(Clone)").GetComponent<OneTimeSpineAni>();
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Bog");
        bloceParticleEffect.PlayerAnimation("silteliminate");
        Block _block = block.GetComponent<Block>();
        _block.DestoryZhaiai1();
    }
  
    /// <summary>
    /// Parents the blockBroken_box clone under this component's object while copying the target's
    /// local position unchanged. The two only line up when the target's parent uses the same local
    /// space.
    /// </summary>
    public void Stump(Transform block,string str)
    {
        blockmanger_box = Instantiate(blockBroken_box) as GameObject;
        blockmanger_box.transform.parent = base.gameObject.transform;
        blockmanger_box.transform.localScale = Vector3.one;
        blockmanger_box.transform.localPosition = block.transform.localPosition;
        OneTimeSpineAni oneTimeSpineAni = blockmanger_box.GetComponent<OneTimeSpineAni>();
        oneTimeSpineAni.PlayerAnimation(str);
    }

    /// <summary>
    /// Unlike CreateNewObstaclesTransform, this parents under this component's object and plays a
    /// named animation instead of handing off to DestoryOnPlayerOver.
    /// </summary>
    public void CreateNewObstaclesAnimation(Transform block, string str)
    {
        GameObject _obj = Instantiate(newObstaclesAnimationTransform.gameObject) as GameObject;
        _obj.transform.parent = base.gameObject.transform;
        _obj.transform.localScale = Vector3.one;
        _obj.transform.localPosition = block.transform.localPosition;
        OneTimeSpineAni oneTimeSpineAni = _obj.GetComponent<OneTimeSpineAni>();
        oneTimeSpineAni.PlayerAnimation(str);
    }

    /// <summary>
    /// General form of Stump for any prefab and position. OneTimeSpineAni is added when the prefab
    /// lacks it, so PlayerAnimation always has a target.
    /// </summary>
    public void CreateBattleAnimation(GameObject prefabGameObject,Vector3 animationPosition,string actionStr)
    {
        GameObject _obj = Instantiate(prefabGameObject) as GameObject;
        _obj.transform.parent = base.gameObject.transform;
        _obj.transform.localScale = Vector3.one;
        _obj.transform.localPosition = animationPosition;
        OneTimeSpineAni oneTimeSpineAni = _obj.GetComponent<OneTimeSpineAni>();
        if (oneTimeSpineAni == null)
        {
             oneTimeSpineAni = _obj.AddComponent<OneTimeSpineAni>();
        }
        oneTimeSpineAni.PlayerAnimation(actionStr);
    }

    public void ShowBeAttackFog(Block block)
    {
        CreateOnceAni(block, TreePang);
    }

    public void CreateOnceAnimation(Block block)
    {
        CreateOnceAni(block, TreePang);
    }

    /// <summary>
    /// Always instantiates. If the block or its transform is null, the clone keeps the prefab's
    /// default placement with no parent. No OneTimeSpineAni is attached and nothing here removes
    /// the clone, so its lifetime is left to the prefab.
    /// </summary>
    public void CreateOnceAni(Block block, Transform aniPrefab)//特效初始化
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        if (block != null && block.transform != null)
        {
            _transform.parent = block.transform.parent;
            _transform.localPosition = block.transform.localPosition;
            _transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
        }
    }

    public SkeletonAnimation ColorConvertBomAnimation(Block block, Transform aniPrefab)//炸弹变身-1
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    /// <summary>
    /// Parents directly under the given transform rather than beside it. It sits 10 units toward
    /// the camera in local z at 80x80 scale, sized for that parent's space.
    /// </summary>
    public SkeletonAnimation CreateBomAnimation(Transform block, Transform aniPrefab)//炸弹变身-2
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        _transform.parent = block.transform;
        _transform.localPosition = new Vector3(0, 0, -10);
        _transform.localScale = new Vector3(80, 80, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    /// <summary>
    /// Shares its body with ColorConvertBomAnimation and CreateHorizontalEffect; only the prefab
    /// passed in differs.
    /// </summary>
    public SkeletonAnimation CreateConverToBombEffect(Block block, Transform aniPrefab)
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    public SkeletonAnimation CreateHorizontalEffect(Block block, Transform aniPrefab)
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }

    public SkeletonAnimation CreateVerticalEffect(Block block, Transform aniPrefab)
    {
        Transform _transform = (Instantiate(aniPrefab)) as Transform;
        _transform.parent = block.transform.parent;
        _transform.localPosition = block.transform.localPosition;
        _transform.localScale = new Vector3(1, 1, 1);
        // 270 degrees about z turns the horizontal line effect vertical; the extra 1 gives 271 in
        // total.
        _transform.localRotation = Quaternion.Euler(0, 0, 270 + 1);
        SkeletonAnimation animation = _transform.transform.GetComponent<SkeletonAnimation>();
        PlayOneTimeSkeletionAnimation(_transform);
        return animation;
    }


    /// <summary>
    /// Does nothing unless fence.destory is true, then gives BattleSpriteLoader first chance. The
    /// "51" test is a separate if from the chain starting at "52". Each sprite name equals at most
    /// one listed value, so at most one effect fires per call.
    /// </summary>
    public  void ShowBeAttackFence(Fence fence)//栅栏普通消除特效
    {
        if (!fence.destory)
            return;

        if (BattleSpriteLoader.GetInstance().FenceBeAttackAnimation(fence))
        {
            return;
        }

        if (fence.showSprite.sprite.name == "51")
        {
            Stump(fence.transform, "branches horizontal3");
        }
        if (fence.showSprite.sprite.name == "52")
        {
            Stump(fence.transform, "branches vertical3");
        }
        else if (fence.showSprite.sprite.name == "59" || fence.showSprite.sprite.name == "60")
        {
            CreateNewObstaclesAnimation(fence.transform, "zhuzi_1");
        }
        else if (fence.showSprite.sprite.name == "59_1" || fence.showSprite.sprite.name == "60_1")
        {
            CreateNewObstaclesAnimation(fence.transform, "zhuzi_3");
        }
        else if (fence.showSprite.sprite.name == "59_2" || fence.showSprite.sprite.name == "60_2")
        {
            CreateNewObstaclesAnimation(fence.transform, "zhuzi_2");
        }
        else if (fence.showSprite.sprite.name == "53" || fence.showSprite.sprite.name == "54")
        {
            CreateNewObstaclesAnimation(fence.transform, "kuaizi_1");
        }
        else if (fence.showSprite.sprite.name == "53_1" || fence.showSprite.sprite.name == "54_1")
        {
            CreateNewObstaclesAnimation(fence.transform, "kuaizi_2");
        }
    }

    /// <summary>
    /// For mucus attachments, the exact imageName picks slime1, slime2 or slime3 via Stump, played
    /// at the attachment's block. For lock attachments it only swaps the blockBroken_attachment
    /// emitter's texture to attachmentLock. Other categories produce nothing.
    /// </summary>
    public void ShowBeAttackAttachment(BlockAttachment attackment)
    {
        bool useCreateAnimation = false;
        if (attackment.data.category == BlockAttachmentData.AttachmentCategory.AttachmentMucus)
        {
            if (attackment.imageName == "粘液_1")
            {
                Stump(attackment.block.transform, "slime1");
            }
            if (attackment.imageName == "粘液_2")
            {
                Stump(attackment.block.transform, "slime2");
            }
            if (attackment.imageName == "粘液_3")
            {
                Stump(attackment.block.transform, "slime3");
            }
        }
        else if (attackment.data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
        {
                blockBroken_attachment.renderer.material.mainTexture = attachmentLock;
                useCreateAnimation = true;
        }
    }
}
