/*
 * Drives the battle-side pet row: it spawns one pet per fighting character, sends cleared blocks
 * flying to the matching pet or straight at the monster, and throws pet skills onto the board. The
 * pet list lives in the shared PetSkill singleton as a five-slot list indexed by colour, and
 * almost every method walks or indexes that list. InitBattlePet fills it at Start. Match handlers
 * then call SetPetPREAttack or SetPetStand, SetBlockFly and SetPetAttack or PlayThrowSkill.
 * Update, gated by the static startAttack flag, watches pet flags and closes the attack and skill
 * phases through the block manager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
public class BattlePet : MonoBehaviour
{
    /// <summary>
    /// Owner of the block manager, target manager, monster and pet info panel that this component
    /// reports to.
    /// </summary>
    public BattleLogic battleLogic;
    /// <summary>
    /// Template for the skill icon cloned above each pet at init.
    /// </summary>
    public Transform skillTrans;

    /// <summary>
    /// Template for the skill projectile a pet throws onto the board.
    /// </summary>
    public Transform petSkillFly;
    /// <summary>
    /// Template for the block projectile spawned when a block is cleared.
    /// </summary>
    public Transform blockFly;
    public Transform p1;
    public Transform p2;
    /// <summary>
    /// Indexed by the pet's colour value, so it needs an entry for every colour a fighting pet can
    /// have.
    /// </summary>
    public GameObject[] PrepareAttackEffectsBack;
    public GameObject[] PrepareAttackEffectsFront;
    public BattleMoster battleMoster;
    public Transform attackTrans;
    public Transform beginTrans;
    public Transform endTrans;
    /// <summary>
    /// Set from the block manager's attack index in SetPetAttack. Update compares it with lastNum
    /// so the skill-over coroutine starts at most once per bout.
    /// </summary>
    private int boutNum = -1;
    private int lastNum = -1;
    /// <summary>
    /// Set by both throw methods from their notItem argument.
    /// </summary>
    private bool StartThrow = false;
    /// <summary>
    /// Set once any pet throws in the current skill round. Update needs it true before it can end
    /// the throw phase, and it is cleared again when that phase ends.
    /// </summary>
    private bool hasThrow;
    /// <summary>
    /// Set when a cleared block advances a level target and forced off once all targets are
    /// complete.
    /// </summary>
    public bool cameraMove;
    /// <summary>
    /// Panel position of the pet last placed in InitBattlePet, from its colour branch. Its y is the
    /// icon's y minus 220, so 239.5782 gives 19.5782.
    /// </summary>
    public Vector3 managerVec3;
	public Transform blueTrans;
	public Transform yellowTrans;
	public Transform purpleTrans;
    public Transform greenTrans;
	public Transform redTrans;

	/// <summary>
	/// These corners bound the drop zone over the pets that SkillPropVec checks. Only the top pair
	/// is read in the shown code.
	/// </summary>
	public Transform leftTop;
	public Transform rightTop;
	public Transform leftDown;
	public Transform rightDown;

    public Transform skillParent;
    public Transform DownCamera;
    /// <summary>
    /// Static gate for Update. Nothing there runs until SetPetAttack or PropAttack sets it, and the
    /// end of a throw phase clears it.
    /// </summary>
    public static bool startAttack = false;
    [HideInInspector]
    public IList<PetSkill.PetColorTypeNum> linkBlocksList;

    [HideInInspector]
	public int curAttType = 0;
	[HideInInspector]
	public int lastAttType = 0;

    [HideInInspector]
    public IList<flyStruct> flyList = null;
    /// <summary>
    /// Counts block flights sent to a pet rather than straight at the monster. SetPetAttack only
    /// opens the attack while it is zero or there is no monster.
    /// </summary>
    public int FlyNum = 0;
    [HideInInspector]
    public struct flyStruct
    {
        public BlockData.BlockCategory type;
        public int blockIdx;
        public bool flyEnd;
    };
    private void Awake()
    {  
    }

	void Start ()
    {
        InitBattlePet();
    }
	
	/// <summary>
	/// Polls every frame while startAttack is set. It ends two things: the attack phase, once no
	/// pet has a live attack transform, and the throw phase, once every pet reports isThrow after a
	/// throw happened.
	/// </summary>
	void Update () 
	{
        // The list is fetched before the early return, but it is used only after it.
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        // Starts true and stays true only if no non-null pet still has a non-null entry in its
        // attackList. Destroyed attack objects compare equal to null, so they count as finished.
        bool hasAttack = true;
        // Starts true and becomes false if any pet has not finished throwing or no throw has
        // happened. If every slot is null, the loop never runs and the throw phase closes at once.
        bool oneThrowOver = true;
        if (!startAttack)
        {
            return;
        }
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            if (petList[i].isAttack)
            {
                // A pet flagged as attacking whose animation has left ATTACK is treated as done,
                // so its skill icon is hidden and the flag is cleared.
                if (petList[i].GetPetAnmitionr().state != PetAnmition.PET_STATE.ATTACK)
                {
                    petList[i].skillTrans.gameObject.SetActive(false);
                    petList[i].isAttack = false;
                }
            }
            if (!petList[i].isThrow)
            {
                oneThrowOver = false;
            }
            if (!hasThrow)
            {
                oneThrowOver = false;
            }
            int num = 0;
            foreach (Transform attack in petList[i].attackList)
            {
                if (attack != null)
                {
                    num++;
                }
            }
            if (num > 0)
            {
                hasAttack = false;
            }
        }
        // lastNum catches up to boutNum here, so a bout that stays idle across many frames still
        // starts only one SkillOver coroutine.
        if (hasAttack && lastNum != boutNum)
        {
            lastNum = boutNum;
            StartCoroutine(SkillOver(0.5f));
        }
        // Resets every piece of throw-phase state together, so the next PlayThrowSkill starts from
        // zero flights and no recorded throw.
        if (oneThrowOver)
        {
			battleLogic.blockManager.PetSkillOver();
            startAttack = false;
            FlyNum = 0;
            StartThrow = false;
            hasThrow = false;
        }
	}
    /// <summary>
    /// Waits the given seconds so the last hits can play out. It then tells the block manager the
    /// pet attack is over, returns pets to stand, marks them NOTATTACK and hides the monster's
    /// shield image if a monster remains.
    /// </summary>
    IEnumerator SkillOver(float time)
    {
        yield return new WaitForSeconds(time);
        battleLogic.blockManager.PetAttackOver();
        ReloadOnSkillOver();
        ReloadPetState();
        if (battleLogic.battleMoster.GetBattleMoster() != null)
        {
            battleLogic.battleMoster.GetBattleMoster().GetMosterShield().SetShieldImageActive(false);
        }
    }
	/// <summary>
	/// Builds the pet row from at most the first five fighting characters. Each pet is stored at
	/// petList[colour value], not at its list position, so the slot matches the block colour that
	/// feeds it. Its attack and speed also go into PetSkill's static per-colour tables.
	/// </summary>
	void InitBattlePet()
	{
		// Spacing for five slots across the begin–end span. A span of 4 gives 1 unit per slot, and
		// petTypeNum picks the slot.
		float distance = (beginTrans.localPosition.x - endTrans.localPosition.x) / 4.0f;
		List<PlayerCharacterData> characterDataList = WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getAllIsFightingList();//实际显示用此List
        BattlePetData battlePetData = null;
        PetSkill petSkill = PetSkill.GetInstance();
        // Reset to five null slots on every init, so colours with no fighting pet stay null. Every
        // other loop skips those nulls.
        petSkill.petList = new List<BattlePetData>() { battlePetData,battlePetData,battlePetData,battlePetData,battlePetData};
        int mapID = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;
        // Characters past the fifth are ignored, and missing ones leave the slot null.
        for (int i = 0, maxCount = 5; i < maxCount; i++)
        {
            battlePetData = null;
            if (i >= characterDataList.Count)
            {
                continue;
            }
            PlayerCharacterData playerCharacterData = characterDataList[i];
            //调取数据中的资料部分
            battlePetData = new BattlePetData(playerCharacterData);
            CharacterBasicData characterBasicData = WelroTro.Data.CharacterData.CharacterBasicList.instance.getOneById(characterDataList[i].id);
            CharacterLevelData characterLevelData = WelroTro.Data.CharacterData.CharacterLevelList.instance.getOneByLevel(playerCharacterData.level, true);
            int petTypeNum = (int)characterBasicData.color;
            CharacterAvatarData petAvatarData = WelroTro.Data.CharacterData.CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(playerCharacterData.avatarID);
            GameObject PetPrefabObject = WelroTro.PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(petAvatarData.PetPrefab);
            // The prefab must carry, or is given, a PetAnmitionNew. The preparation effects and
            // the pet data back-reference are set on that component.
            Transform instantiateTrans = Instantiate(PetPrefabObject.transform) as Transform;
            if (instantiateTrans.GetComponent<PetAnmitionNew>() == null)
            {
                instantiateTrans.gameObject.AddComponent<PetAnmitionNew>();
            }
            PetAnmitionNew petAnmitionNew = instantiateTrans.GetComponent<PetAnmitionNew>();
            if (characterBasicData.id == 0)
            {
                petAnmitionNew.yesOrNo = true;
            }

            int petRank = playerCharacterData.level / 5;
            petAnmitionNew.backAniPrefab = PrepareAttackEffectsBack[petTypeNum];
            petAnmitionNew.frontAniPrefab = PrepareAttackEffectsFront[petTypeNum];
            //赋予位置给宠物
            Transform tran = instantiateTrans;
            tran.parent = this.transform;
            tran.localPosition = new Vector3(beginTrans.localPosition.x - distance * petTypeNum, beginTrans.localPosition.y + 0.47f, beginTrans.localPosition.z);
            if (tran.name.Equals("Pet_Prefab_3_3"))
            {
                tran.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            }
            else if (characterBasicData.id == 0)
            {
                tran.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            }
            else if (characterBasicData.id == 4)
            {
                tran.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            }
            else if (characterBasicData.id == 2)
            {
                tran.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            }
            else if (characterBasicData.id == 1)
            {
                tran.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            }
            else if (characterBasicData.id == 3)
            {
                tran.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                tran.localScale = new Vector3(1f, 1f, 1f);
            }
            tran.localScale = new Vector3(0.42f, 0.42f, 0.42f);
            //将其串联至宠物队列
            battlePetData.petTrans = tran;
            CharacterSkillData data = CharacterSkillList.GetInstance().GetPetSkill(characterBasicData.skillType);
            // Each pet gets its own skill icon, parented under skillParent. It starts hidden and
            // is placed at the screen point of a spot 0.4 above the pet's head.
            GameObject skillInstantiate = (GameObject)Instantiate(skillTrans.gameObject);
            Transform ski = skillInstantiate.transform;
            ski.parent = skillParent;
            PetSkillNumber petSkillNumber = ski.GetComponent<PetSkillNumber>();
            petSkillNumber.InitSkillNumber(data.skillIcon);
            Vector3 petHeadVec3 = new Vector3(tran.localPosition.x, tran.localPosition.y + 0.4f, tran.localPosition.z);
            petSkillNumber.InitPosition(TextWorldToScr(petHeadVec3));
            ski.gameObject.SetActive(false);
            battlePetData.skillTrans = ski;
            battlePetData.petColorNum = 0;
            battlePetData.colorInt = (int)characterBasicData.color;
            battlePetData.battleMosterData = battleMoster.GetBattleMoster();
            //推算宠物的攻击力
            PlayerCharacterData playCharaData = WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getOneByID(characterBasicData.id);
            CharacterAllData characterAllData = new CharacterAllData(playCharaData);
            // Fills the static per-colour tables that PetSkill reads. The slot comes from
            // BlockData.GetIndex of the pet's colour, so two pets of one colour would overwrite
            // each other.
            PetSkill.attackForce[BlockData.GetIndex(characterBasicData.color)] = characterAllData.attack;
            PetSkill.attackSpeed[BlockData.GetIndex(characterBasicData.color)] = characterBasicData.skillUseAttackMult;
            CharacterBasicData charcterBasic = WelroTro.Data.CharacterData.CharacterBasicList.instance.getOneById(characterDataList[i].id);
            // Each colour has a fixed icon position and a fixed pet position that replace the
            // computed slot position above. Together they give the left-to-right order purple,
            // green, red, blue, yellow.
            if (characterBasicData.color == BlockColorType.BLOCK_COLOR.RED)
            {
                skillInstantiate.gameObject.transform.localPosition = new Vector3(-0.8f, 239.5782f, -2.000f);
                managerVec3 = new Vector3(-0.8f, ski.transform.localPosition.y - 220f, ski.transform.localPosition.z);
                tran.localPosition = new Vector3(-0.06f, 1.020f, -2.000f);
            }
            if (characterBasicData.color == BlockColorType.BLOCK_COLOR.BLUE)
            {
                skillInstantiate.gameObject.transform.localPosition = new Vector3(222.8f, 239.5782f, -2.000f);
                managerVec3 = new Vector3(222.8f, ski.transform.localPosition.y - 220f, ski.transform.localPosition.z);
                tran.localPosition = new Vector3(1.265f, 1.020f, -2.000f);
            }
            if (characterBasicData.color == BlockColorType.BLOCK_COLOR.YELLOW)
            {
                skillInstantiate.gameObject.transform.localPosition = new Vector3(431f, 239.5782f, -2.000f);
                managerVec3 = new Vector3(431f, ski.transform.localPosition.y - 220f, ski.transform.localPosition.z);
                tran.localPosition = new Vector3(2.520f, 1.020f, -2.000f);
            }
            if (characterBasicData.color == BlockColorType.BLOCK_COLOR.GREEN)
            {
                skillInstantiate.gameObject.transform.localPosition = new Vector3(-216.8f, 239.5782f, -2.000f);
                managerVec3 = new Vector3(-216.8f, ski.transform.localPosition.y - 220f, ski.transform.localPosition.z);
                tran.localPosition = new Vector3(-1.320f, 1.020f, -2.000f);
            }
            if (characterBasicData.color == BlockColorType.BLOCK_COLOR.PURPLE)
            {
                skillInstantiate.gameObject.transform.localPosition = new Vector3(-431.8f, 239.5782f, -2.000f);
                managerVec3 = new Vector3(-431.8f, ski.transform.localPosition.y - 220f, ski.transform.localPosition.z);
                tran.localPosition = new Vector3(-2.627f, 1.020f, -2.000f);
            }
            // Attack shown in the info panel, grown linearly from level 1. Base 100 with 10 per
            // level at level 5 gives 100 + 10 * 4 = 140.
            int atk = charcterBasic.basicAttack + charcterBasic.basicAttackAddPerLevel * (playerCharacterData.level - 1);
            battleLogic.petManagerShow.InitShowManager(battlePetData.colorInt, playerCharacterData.level, charcterBasic.name, atk, managerVec3);
            // Stored after all setup, so a null slot means no pet of that colour exists.
            petSkill.petList[battlePetData.colorInt] = battlePetData;
            battlePetData.GetPetAnmitionr().battlePetData = battlePetData;
        }
        flyList = new List<flyStruct>();
	}
	public void PositionEffect(PetAnmitionNew ani,float y, float scale)
	{
		ani.AcceptPostionData(y, scale);
	}
	/// <summary>
	/// Treats the input as an offset from the lower camera's world position and returns its screen
	/// point under that camera. Used to place UI icons above pets.
	/// </summary>
	public Vector3 TextWorldToScr(Vector3 vector3)
	{
		Vector3 DCamerVec3 = this.DownCamera.position;
		Vector3 worldVec = vector3;
		Camera cam = this.DownCamera.GetComponent<Camera>();
		Vector3 screenVec3 = cam.WorldToScreenPoint(worldVec + DCamerVec3);
		return screenVec3;
	}
    /// <summary>
    /// 宠物小伙伴们残影变化和准备攻击状态
    /// </summary>
    /// <param name="list"></param>
    public void SetPetPREAttack(BlockColorType blockColorType, IList<PetSkill.PetColorTypeNum> list, int allAttack = 0)
    {
        // Kept so later code can read the current chain's per-colour counts.
        linkBlocksList = list;
        battleMoster.ReadyAttackHP(allAttack, blockColorType.toBlockCategory());
        PetAnmition ani = GetPetAnmition((int)blockColorType.color);
        if (ani == null)
        {
            return;
        }
        // Only starts the pre-attack animation when the pet is not already in it, so repeated
        // chain updates don't restart it.
        if (ani.state != PetAnmition.PET_STATE.PREATTACK)
        {
            ani.PlayPREAttackAnimation();
        }
        ReloadColorNum(list);
    }
	/// <summary>
	/// 宠物小伙伴们立正状态
	/// </summary>
	public void SetPetStand(BlockColorType blockColorType)
	{
        // Passes -1 instead of a total to the monster's preview, then refreshes its HP display
        // before the pet stands.
        battleMoster.ReadyAttackHP(-1, blockColorType.toBlockCategory());
		battleMoster.ReloadHPShow();
        PetAnmition ani = GetPetAnmition((int)blockColorType.color);
        if (ani == null)
        {
            return;
        }
        ani.PlayStandAnimation();
        // Also zeroes every pet's ready count and hides every skill icon, not only this colour's.
        SetAllSkillNumActive();
    }
    /// <summary>
    /// 宠物小伙伴们释放技能
    /// </summary>
    /// <param name="color"></param>
    public void SetPetThrowSkill(int color)
    {
        // A colour with no pet, or the -1 index, gives no animation and nothing is thrown.
        PetAnmition ani = GetPetAnmition(color);
        if (ani == null)
        {
            return;
        }
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
            ani.PlayThrowAnimation();
    }
    /// <summary>
    /// 宠物主角发起攻击
    /// </summary>
    public void SetPetAttack()
    {
        // Recorded before the gate check so Update can tell a new bout from one it has already
        // finished.
        boutNum = battleLogic.blockManager.attackIndex;

        Debuger.LogWarning("SetPetAttack 11");

        // Opens Update's attack watch only when no block flights to pets are pending or the
        // monster is gone. Otherwise startAttack is left as it is here.
        if (FlyNum <= 0 || battleLogic.battleMoster.GetBattleMoster()  == null)
        { 
           Debuger.LogWarning("SetPetAttack 33");
           startAttack = true; 
        }

        Debuger.LogWarning("SetPetAttack 22");
    }
	/// <summary>
	/// 道具为了怪的攻击为了击杀最后一个怪发起一波强制攻击
	/// </summary>
	public void PropAttack()
	{
		startAttack = true;
	}

	/// <summary>
	/// Closes the watch and clears the pet-flight count, but leaves the throw flags alone.
	/// </summary>
	public void  PropAttackOver()
	{
		startAttack = false;
		FlyNum = 0;
	}
    /// <summary>
    /// 宠物开始跳舞
    /// </summary>
    public void SetPetWin()
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            PetAnmition ani = petList[i].GetPetAnmitionr();
            ani.PlayWinAnimation();
        }
    }
    /// <summary>
    /// 方块攻击
    /// </summary>
    /// <param name="block"></param>
    public void SetBlockFly(Block block, int type)
    {
		if (block == null)
		{
			return;
		}
		// Makes type 3 sticky: once set, later calls cannot lower curAttType.
		if (curAttType == 3)
		{
			curAttType = 3;
		}
		else
		{
			curAttType = type;
		}
        // Runs before the no-monster, no-pet return, so cleared blocks count toward level targets
        // even when nothing flies.
        AddTargetNumber(block);
        BlockColorType blockColorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
        BattlePetData petData = PetSkill.GetInstance().GetBattlePetForColor(blockColorType);

        //没怪并且没宠物则不攻击了
        if (battleMoster.GetBattleMoster() == null && petData == null)
        {
            return;
        }

        GameObject flyInstantiate = (GameObject)Instantiate(blockFly.gameObject);
        Transform fly = flyInstantiate.transform;
        fly.parent = this.transform;
        fly.localScale = new Vector3(1f, 1f, 1f);
        int x = block.blockPosition_X;
        int y = block.blockPosition_Y;
        Vector2 tempPos = new Vector2(x, y);
        tempPos = block.blockManager.blockEvent.GetPositionOfBlockPosition(tempPos);
        // The firecracker item starts the projectile 1.2 below the block instead of 0.8. Both are
        // offset by the blocks parent's height and set at z 3.
        if (BattleItemLogic.GetInstance().IsUsingFireCracker)
        {
            fly.localPosition = new Vector3(tempPos.x, tempPos.y + block.blockManager.blocksParent.localPosition.y - 1.2f, 3f);
        }
        else
        {
            fly.localPosition = new Vector3(tempPos.x, tempPos.y + block.blockManager.blocksParent.localPosition.y - 0.8f, 3f);
        }

        BlockData.BlockCategory category = block.blockData.category;

        BlockFlyAni flyAni = fly.GetComponent<BlockFlyAni>();
        flyAni.p1 = p1;
        flyAni.p2 = p2;


        BlockFlyScale flyScale = fly.GetComponent<BlockFlyScale>();

        flyScale.StaticScale();

        bool withLabel = false;

        // 玩家没有宠物颜色数据
        if (petData == null)
            withLabel = true;

        flyAni.InitFlySpr(block.SelectShow, block.blockData.category, withLabel);

        flyAni.battlePetData = petData;

        flyAni.setBlockProperty(block.blockData.category, block.AttackValue, block.blockPosition_Y);
        flyAni.battlePet = this;

        flyAni.flyState = BlockFlyAni.FLY_STATE.WAIT;

        Transform targetT;
        if (petData == null)
        {
            // 没有宠物情况下攻击，方块直接飞向攻击点
            targetT = attackTrans;
            flyAni.flyState = BlockFlyAni.FLY_STATE.ATTACK;
            flyAni.targetPos = new Vector3(0f, 3.15f, 0);
            // When the monster defends against this block's category, Random.Range(0, 2) returns 0
            // or 1 and the block veers LEFT or RIGHT instead of hitting.
            if (battleMoster.GetDefenseType() == block.blockData.category)
            {
                int rnd = UnityEngine.Random.Range(0, 2);
                if (rnd == 0)
                {
                    flyAni.flyState = BlockFlyAni.FLY_STATE.LEFT;
                }
                else
                {
                    flyAni.flyState = BlockFlyAni.FLY_STATE.RIGHT;
                }
            }
        }
        else
        {
            targetT = petData.petTrans;
            Vector3 targetvec = new Vector3(targetT.localPosition.x, targetT.localPosition.y + 0.3f, targetT.localPosition.z);
            flyAni.targetPos = new Vector3(targetT.localPosition.x, targetT.localPosition.y + 0.3f, 0f);									//宠物攻击
            // Blocks sent to a pet that is not attacking, or while no monster is alive, are set to
            // DELE instead of the default WAIT.
            if (petData.petState == BattlePetData.PETBATTLE_STATE.NOTATTACK)
            {
                flyAni.flyState = BlockFlyAni.FLY_STATE.DELE;
            }
            if (battleMoster.GetBattleMoster() == null)
            {
                flyAni.flyState = BlockFlyAni.FLY_STATE.DELE;
            }
            // Incremented for every pet-bound flight, including DELE ones. SetPetAttack waits for
            // this count to reach zero.
            FlyNum++;
        }
        flyAni.speed = LinesDefine.BLOCK_FLYTIME_TOCHARACTER;

        if (petData != null)
        {
            // Moves one unit from the pet's preview count to its charged count, then refreshes the
            // number shown on the pet.
            petData.petColorNum++;
            petData.readyColorNum--;
			petData.ShowPetSkillNumber();

        }
    }

    /// <summary>
    /// 处理关卡目标达成统计
    /// </summary>
    /// <param name="block"></param>
    private void AddTargetNumber(Block block)
    {
        Boolean scareted = false;
        if (block.blockData.category == BlockData.BlockCategory.BlockBlue)
        {
			scareted = battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBlue, 1);
        }
        if (block.blockData.category == BlockData.BlockCategory.BlockRed)
        {
			scareted = battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetRed, 1);
			AxhievementBiaoDan.GetInstance().AddCompontRed();
        }
        if (block.blockData.category == BlockData.BlockCategory.BlockYellow)
        {
			scareted = battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetYellow, 1);
        }
        if (block.blockData.category == BlockData.BlockCategory.BlockPurple)
        {
			scareted = battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetPurple, 1);
        }
        if (block.blockData.category == BlockData.BlockCategory.BlockGreen)
        {
			scareted = battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetGreen, 1);
        }
        // cameraMove turns on when the target manager reports true, but the completion check below
        // overrides that to false.
        if (scareted)
        {
            cameraMove = true;
        }
        if (battleLogic.targetComplete)
        {
            cameraMove = false;
        }
    }
    /// <summary>
    /// 宠物技能数字的重载
    /// </summary>
    /// <param name="list"></param>
    private void ReloadColorNum(IList<PetSkill.PetColorTypeNum> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PetSkill.PetColorTypeNum petColorNumData = list[i];
            BattlePetData petData = PetSkill.GetInstance().GetBattlePetForColor(petColorNumData.colorType);
            if (petData == null || petColorNumData.colorNum < 0)
            {
                continue;
            }
            else
            {
                petData.readyColorNum = petColorNumData.colorNum;
                petData.ShowPetSkillNumber();
            }
        }
    }
    /// <summary>
    /// 宠物放技能随机方块位置
    /// </summary>
    public void PlayThrowSkill(bool notItem = true)
    {
		// true for the normal match flow; the item and drop paths pass false.
		StartThrow = notItem;
		int MAP_SIZE_X = BattleLogic.MAP_SIZE_X;
        // Candidates come from line index MAP_SIZE_X - 1. While the list is empty, indices down to
        // MAP_SIZE_X - 7 are tried in turn. If MAP_SIZE_X were 7, that checks 6, then 5, and so on
        // down to 0.
        IList<Block> colorList = GetColorArray(MAP_SIZE_X - 1);
        for (int i = 0; i < PetSkill.GetInstance().petList.Count; i++)
        {
            BattlePetData petData = PetSkill.GetInstance().petList[i];
            if (petData == null)
            {
                continue;
            }
            if (petData.GetPetSkill())
            {
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 2);
                }
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 3);
                }
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 4);
                }
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 5);
                }
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 6);
                }
                if (colorList.Count <= 0)
                {
                    colorList = GetColorArray(MAP_SIZE_X - 7);
                }
                // With an empty list, Random.Range(0, 0) returns 0, and the check below catches
                // that case before indexing.
                int random = UnityEngine.Random.Range(0, colorList.Count);
                BlockData blockData = PetSkill.GetInstance().GetSkillBlockData(petData.colorInt);
                // If no block or no skill block data is found, the whole skill phase ends at once
                // and later pets in the list don't throw.
                if (blockData == null || colorList.Count <= 0)
                {
                    battleLogic.blockManager.PetSkillOver();
                    startAttack = false;
                    FlyNum = 0;
                    return;
                }
                PetSkill.GetInstance().ReloadData(petData.colorInt);
                SetPetThrowSkill(petData.colorInt);
                CreatFlySkill(colorList[random], petData, blockData.imageName, blockData);
                // isThrow is set false so Update keeps waiting until this pet reports its throw
                // done. Pets with no ready skill are marked done at once.
                petData.isThrow = false;
                colorList.RemoveAt(random);
                hasThrow = true;
                petData.GetPetSkillNumber().InitShow(1f, 1f);
            }
            else
            {
                petData.isThrow = true;
            }
        }
        // If no pet threw, the skill phase is closed here because Update would never see hasThrow.
        if (!hasThrow)
        {
            WelrotroLog.Debug("hasThrow");
            battleLogic.blockManager.PetSkillOver();
            startAttack = false;
            FlyNum = 0;
        }
        LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type6);
    }

	//换为使用千里传音
	public void PlayThrowSkillByItem(bool notItem = true)
	{
		StartThrow = notItem;
		int MAP_SIZE_X = BattleLogic.MAP_SIZE_X;
		for (int i = 0; i < PetSkill.GetInstance().petList.Count; i++)
		{
			BattlePetData petData = PetSkill.GetInstance().petList[i];
			if (petData == null)
			{
				continue;
			}
			if (petData.GetPetSkill())
			{
				Block block = BlockManager.GetBlockManager().GetRandomSkillBlock();
				BlockData blockData = PetSkill.GetInstance().GetSkillBlockData(petData.colorInt);
				if (blockData == null)
				{
					continue;
				}

				PetSkill.GetInstance().ReloadData(petData.colorInt);
				SetPetThrowSkill(petData.colorInt);
				CreatFlySkill(block, petData, blockData.imageName, blockData);
				petData.isThrow = false;
				hasThrow = true;
				petData.GetPetSkillNumber().InitShow(1f, 1f);
			}
			else
			{
				petData.isThrow = true;
			}
		}
		if (!hasThrow)
		{
			WelrotroLog.Debug("hasThrow");
			battleLogic.blockManager.PetSkillOver();
			startAttack = false;
			FlyNum = 0;
		}
		LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type6);
	}

    /// <summary>
    /// 创建方块飞行特效
    /// </summary>
    /// <param name="block"></param>
    /// <param name="battlePetData"></param>
    private void CreatFlySkill(Block block, BattlePetData battlePetData, string sprName, BlockData blockData)
    {
        GameObject flyInstantiate = (GameObject)Instantiate(petSkillFly.gameObject);
        Transform fly = flyInstantiate.transform;
        fly.parent = this.transform.parent;
        fly.localScale = new Vector3(1f, 1f, 1f);
        fly.localPosition = new Vector3(battlePetData.petTrans.localPosition.x, battlePetData.petTrans.localPosition.y, 0f);
        PetFlyAni flyAni = fly.GetComponent<PetFlyAni>();
		flyAni.battlePetData = battlePetData;
        flyAni.InitFlySpr(sprName);

        int x = block.blockPosition_X;
        int y = block.blockPosition_Y;
        Vector2 tempPos = new Vector2(x, y);
        tempPos = block.blockManager.blockEvent.GetPositionOfBlockPosition(tempPos);
        flyAni.blockPos = new Vector3(tempPos.x, tempPos.y + block.blockManager.blocksParent.localPosition.y - this.transform.parent.localPosition.y, 0f);
        flyAni.block = block;
        flyAni.blockData = blockData;
    }
    /// <summary>
    /// Returns the plain coloured blocks found at the given index for every y from 0 to MAP_SIZE_Y
    /// - 1. It leaves out empty cells, non-colour categories, blocks with attachments and special
    /// blocks.
    /// </summary>
    IList<Block> GetColorArray(int index)
    {
        IList<Block> list = new List<Block>();
        int MAP_SIZE_Y = BattleLogic.MAP_SIZE_Y;
        for (int i = 0; i < MAP_SIZE_Y; i++)
        {
            Block block = battleLogic.blockManager.GetBlockOfPos(i, index);
            if (block == null)
            {
                continue;
            }
            BlockColorType blockColorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
            if (blockColorType == null)
            {
                continue;
            }
            if (block.attachments != null && block.attachments.Count > 0)
            {
                continue;
            }
            if (block.blockData.special != null)
            {
                continue;
            }
            list.Add(block);
        }
        return list;
    }
    /// <summary>
    /// 当技能选中完成是动画
    /// </summary>
    public void ReloadOnSkillOver()
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            PetAnmition ani = petList[i].GetPetAnmitionr();
			if (ani.state != PetAnmition.PET_STATE.STAND && ani.state != PetAnmition.PET_STATE.THROW)
            {
                ani.PlayStandAnimation();
            }
            petList[i].skillTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides every existing pet's skill icon together.
    /// </summary>
    public void SetAllSkillShow(bool isShow)
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            PetAnmition ani = petList[i].GetPetAnmitionr();
            if (ani.state != PetAnmition.PET_STATE.STAND)
            {
            }
            petList[i].skillTrans.gameObject.SetActive(isShow);
        }
    }
    /// <summary>
    /// 重载宠物状态
    /// </summary>
    public void ReloadPetState()
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        if (petList == null)
        {
            return;
        }
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            petList[i].petState = BattlePetData.PETBATTLE_STATE.NOTATTACK;
            petList[i].battleMosterData = battleMoster.GetBattleMoster();
        }
    }
    /// <summary>
    /// 技能掉落在宠物头同
    /// </summary>
    /// <param name="vec2"></param>
    /// <returns></returns>
    public bool SkillPropVec(Vector2 vec2,PublicPopUpBoxOneBtn.Sure sureCallBack_)
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        if (vec2.x > leftTop.localPosition.x)
        {
            if (vec2.x < rightTop.localPosition.x)
            {
                if (vec2.y < 3)
                {
                    if (vec2.y > 1.4f)
                            {
                                // Band width is disX / 5. With leftTop.x -3 and rightTop.x 3, disX
                                // is 6 and a band is 1.2. So x = 0.5 is above -0.6 and below 0.6,
                                // which selects petList[2].
                                float disX = rightTop.localPosition.x - leftTop.localPosition.x;
                                BattlePetData playdata = null;
                                if (vec2.x > leftTop.localPosition.x + disX / 5 * 4)
                                {
                                    playdata = petList[4];

                                }
                                if (vec2.x > leftTop.localPosition.x + disX / 5 * 3)
                                {
                                    if (vec2.x < leftTop.localPosition.x + disX / 5 * 4)
                                    {
                                        playdata = petList[3];
                                    }
                                }
                                if (vec2.x > leftTop.localPosition.x + disX / 5 * 2)
                                {
                                    if (vec2.x < leftTop.localPosition.x + disX / 5 * 3)
                                    {
                                        playdata = petList[2];
                                    }
                                }
                                if (vec2.x > leftTop.localPosition.x + disX / 5 * 1)
                                {
                                    if (vec2.x < leftTop.localPosition.x + disX / 5 * 2)
                                    {
                                        playdata = petList[1];
                                    }
                                }
                                if (vec2.x < leftTop.localPosition.x + disX / 5 * 1)
                                {
                                    playdata = petList[0];
                                }
                                // A point exactly on a band edge, or a band with no pet, leaves
                                // playdata null and shows the no-pet popup.
                                if (playdata != null)
                                {
                                    // Sets the charge to the character's full requirement so
                                    // GetPetSkill reports ready in PlayThrowSkill.
                                    playdata.petColorNum = playdata.characterAllData.playerCharacterData.curShowNeedNum;

                                    PlayThrowSkill(false);

                                    return true;
                                }
                                else
                                {
                                    SystemPopUpBox.GetInstance().ShowOneBtn("无该颜色宠物",sureCallBack_);
                                }
                                return false;
                            }
                        }
                    }
                }
            // Reached when the drop lies outside the pet zone. The popup asks the player to drag
            // onto a pet.
            SystemPopUpBox.GetInstance().ShowOneBtn("请拖拽至宠物身上",sureCallBack_);
        return false;
    }
    /// <summary>
    /// 宠物攻击怪物受到的伤害
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="category"></param>
    public void AttackMostor(int attack,BlockData.BlockCategory category, bool deleMyself = false)
    {
        if (battleLogic.blockManager.battleItem.damgeDouble > 0)
        {
            attack *= 2;
        }
        battleMoster.AttackHP(attack, category, deleMyself);
    }

    /// <summary>
    /// Clears every pet's ready count, refreshes its number and hides its skill icon if shown.
    /// </summary>
    void SetAllSkillNumActive()
    {
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            petList[i].readyColorNum = 0;
            petList[i].ShowPetSkillNumber();
            if (petList[i].skillTrans.gameObject.activeSelf)
            {
                petList[i].skillTrans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获得某个颜色宠物的动画
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    PetAnmition GetPetAnmition(int index)
    {
        if (index == -1)
        {
            return null;
        }
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        if (petList[index] == null)
        {
            return null;
        }
        PetAnmition ani = petList[index].petTrans.GetComponent<PetAnmition>();
        if (ani == null)
        {
            ani = petList[index].petTrans.GetChild(0).GetComponent<PetAnmition>();
        }
        return ani;
    }
	public Transform GetLightForColor(PetAnmition.PET_LIGHT light)
	{
		Transform instance;
		Transform selectTrans = blueTrans;
		instance = Instantiate(selectTrans) as Transform;
		return instance;
	}
    /// <summary>
    /// Plays the skill sound, fully charges one random existing pet, then runs the normal throw.
    /// Any other pets that were already charged throw as well.
    /// </summary>
    public void RandomPetReleaseSkill()
    {
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Makeskill");

        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        List<BattlePetData> canReleasePetList = new List<BattlePetData>();
        foreach(BattlePetData data in petList)
        {
            if (data != null)
            {
                canReleasePetList.Add(data);
            }
        }
        int index = UnityEngine.Random.Range(0, canReleasePetList.Count);
        BattlePetData oneCanReleasePet = canReleasePetList[index];
        // Only the full-charge step needs these checks, so the throw still runs if the pet's data
        // is incomplete.
        if (oneCanReleasePet != null && oneCanReleasePet.characterAllData != null && oneCanReleasePet.characterAllData.basicData != null)
        {
            oneCanReleasePet.petColorNum = oneCanReleasePet.characterAllData.playerCharacterData.curShowNeedNum;
        }

        // 宠物释放技能
        PlayThrowSkill(false);
    }

	//默认释放技能 为其他颜色的怪攻击
	public void RandomPetReleaseSkillByItem()
	{
		WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Makeskill");

		List<BattlePetData> petList = PetSkill.GetInstance().petList;
		List<BattlePetData> canReleasePetList = new List<BattlePetData>();
		foreach(BattlePetData data in petList)
		{
			if (data != null)
			{
				canReleasePetList.Add(data);
			}
		}
		int index = UnityEngine.Random.Range(0, canReleasePetList.Count);
		BattlePetData oneCanReleasePet = canReleasePetList[index];
		if (oneCanReleasePet != null && oneCanReleasePet.characterAllData != null && oneCanReleasePet.characterAllData.basicData != null)
		{
			oneCanReleasePet.petColorNum = oneCanReleasePet.characterAllData.playerCharacterData.curShowNeedNum;
		}
		
		// 宠物释放技能
		PlayThrowSkillByItem(false);
	}
}
