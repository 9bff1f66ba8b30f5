/*
 * Runs the monster side of a battle that is driven by the block board. InitData builds a
 * BattleMosterData for each monster in the level, spawns its model and HP bar, and fills
 * mosterList, while mosterIndex points at the current target that GetBattleMoster returns. Board
 * hits go through ReadyAttackHP for a preview and then AttackHP for real damage. A kill triggers
 * scoring, rewards, a delayed camera move (DelayMoveCam, MoveCamare, CameraMoveOver,
 * MoveCamareOver) and the switch to the next monster. Between rounds, MonsterUnderAttackOver,
 * BattleMosterSkill, MosterStartSkill and MonsterSkillOver let the current monster launch skill
 * objects at board blocks, and ResetMosterState counts down its skill timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using WelroTro;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
    public class BattleMoster : MonoBehaviour
    {
        /// <summary>
        /// One entry per level monster, in level order; filled only by InitData, and every
        /// index-based lookup in this class reads it.
        /// </summary>
        public List<BattleMosterData> mosterList;
        public BattleLogic battleLogic;
        public AttackHPAnimationManager attackHPAnimationManager;
        public GameObject missObject;
        public ShieldAnimation shieldobj;
        public GameObject shieldObj;
        public Transform blockAttachmentPrefabs;
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        public int LastReadyAttack;
        /// <summary>
        /// Index of the current target in mosterList. GetBattleMoster moves it forward past a dead
        /// entry and sets it to -1 once the list is used up, after which every lookup returns null.
        /// </summary>
        private int mosterIndex = 0;

        [HideInInspector]
        public int deadMoster = 0;
        [HideInInspector]
        public int totalDead = 0;
        public Transform flyTrans;
        /// <summary>
        /// Number of camera steps still pending. AttackHP and SetCameraMove add one, and each
        /// MoveCamare call uses one before starting the next move.
        /// </summary>
        public int moveCamera = 0;
        public Transform rewardTrans;
        public Transform ShowHpTrans;
        public Transform showMosterTrans;
        public bool skillOver = false;
        public MapLevelWin mapLevelWin;
        public int mosterSkillNum;
        /// <summary>
        /// Index of the monster the camera is framing. AttackHP increments it on each kill;
        /// CameraMoveOver reads it and may step it back by one.
        /// </summary>
        public int camerMosterIndex = 0;
        public Transform beAttackedParticle;
        public bool playUnderAttack = false;
        public Transform dieSmoke;
        /// <summary>
        /// Guards the one-time creation in InitMosterData, so a second call only reruns StartGame.
        /// </summary>
        private bool stat = true;
        [HideInInspector]
        public bool camareMoveing = false;
        [HideInInspector]
        public BlockManager manager;
        [HideInInspector]
        private bool willMoveCamare = false;
        public bool isPlayPurple = false;
        public bool isPlayRed = false;
        public bool isPlayGreen = false;
        public bool isPlayBlue = false;
        public bool isPlayYellow = false;
        [HideInInspector]
        public bool haveDieMonster = false;
        [HideInInspector]
        public bool roundMonsterDie = false;
        private int attackNum = 0;
        [HideInInspector]
        public bool canMonsterSkill = false;
        /// <summary>
        /// Latch so MonsterSkillOver notifies the block manager only once until something resets it
        /// to false.
        /// </summary>
        public bool mosterSkillOver_ = false;
        void Start()
        {
        }

        /// <summary>
        /// Waits two seconds and then runs the normal init path.
        /// </summary>
        IEnumerator DelayInitMonsterData()
        {
            yield return new WaitForSeconds(2.0f);
            InitMosterData();
        }

        void Update()
        {

        }

        /// <summary>
        /// Starts InitData once. The first statement of InitData, which replaces mosterList, runs
        /// before the coroutine first yields, so the list already exists when StartGame runs.
        /// Entries behind a bundle wait may not have been added yet.
        /// </summary>
        public void InitMosterData()
        {
            if (stat)
            {
                Transform[] objs = battleLogic.mainCameras.monster;
                StartCoroutine(InitData(objs));
                stat = false;
            }
            StartGame();
        }

        /// <summary>
        /// 怪物数据 and show
        /// </summary>
        public IEnumerator InitData(Transform[] trans)
        {
            // A new list on each run, so earlier entries are dropped.
            mosterList = new List<BattleMosterData>();
            IList<MosterData> mosterlevel = CustomsDataList.GetInstance().levelData.levelMoster;
            // With no monster list for the level, an empty list is used, the creation loop below
            // runs zero times, and the stone display is hidden.
            if (mosterlevel == null)
            {
                mosterlevel = new List<MosterData>();
                battleLogic.mainCameras.HiddenSton();
                for (int i = 0; i < mosterlevel.Count; i++)
                {
                    battleLogic.mainCameras.yinying[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < mosterlevel.Count; i++)
            {
                BattleMosterData battleMosterData = new BattleMosterData();
                battleMosterData.mosterData = mosterlevel[i];
                battleMosterData.mosterHP = mosterlevel[i].HP;
                battleMosterData.mosterTrans = transform;

                battleMosterData.readyHP = mosterlevel[i].HP;
                battleMosterData.mosterSurv = BattleMosterData.MOSTER_TYPE.SURVIVAL;
                battleMosterData.mosterShowData = WelroTro.Data.Level.MosterShowDataList.GetInstance().GetMosterForID(battleMosterData.mosterData.mosterIcon.ToString());
                GameObject mosterPrefabs = null;

                // View version A loads the model from the "common/" bundle named by the icon id
                // and falls back to the default model when the request is not done at once. The
                // other version always loads one built-in prefab from Resources.
                if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonA)
                {
                    string _monsterName = "common/" + mosterlevel[i].mosterIcon;
                    AssetResources.instance.LoadAssetBundleByName(_monsterName);
                    if (!AssetResources.instance.IsRequestDone(_monsterName))
                    {
                        _monsterName = LinesDefine.DefaultLoadMosterIcon;
                    }
                    mosterPrefabs = AssetResources.instance.GetContentsByMainAssete<GameObject>(_monsterName, "common");
                }
                else
                {
                    mosterPrefabs = Resources.Load("Prefabs/Monster_prefabs/monster_B") as GameObject;
                }
                // Last resort when nothing loaded: the default bundle is requested and the
                // coroutine yields one frame at a time until it is done. Only this path makes
                // InitData span several frames.
                if (mosterPrefabs == null)
                {
                    string _monsterName = LinesDefine.DefaultLoadMosterIcon;
                    AssetResources.instance.LoadAssetBundleByName(_monsterName);
                    while (!AssetResources.instance.IsRequestDone(_monsterName))
                    {
                        yield return 0;
                    }
                    mosterPrefabs = AssetResources.instance.GetContentsByMainAssete<GameObject>(_monsterName, "common");
                }
                showMosterTrans = mosterPrefabs.transform;
                Transform mosterTrans = Instantiate(showMosterTrans) as Transform;
                // trans[i] is the camera's anchor for the i-th monster, so the anchor array needs
                // at least as many entries as the level has monsters.
                mosterTrans.parent = trans[i];
                // Scale picked from the icon id: ids 1, 2, 3, 4, 6 and 7 use 1; ids 100 to 199 use
                // 0.42 (an icon of 150 is drawn at 0.42); ids above 2000 use 1.2; everything else
                // uses 1.
                if (mosterlevel[i].mosterIcon == 2
                    || mosterlevel[i].mosterIcon == 4
                    || mosterlevel[i].mosterIcon == 1
                    || mosterlevel[i].mosterIcon == 3
                    || mosterlevel[i].mosterIcon == 7
                    || mosterlevel[i].mosterIcon == 6
                )
                {

                    mosterTrans.transform.localScale = new Vector3(1, 1, 1);
                }
                else if (mosterlevel[i].mosterIcon >= 100 && mosterlevel[i].mosterIcon < 200)
                {
                    mosterTrans.transform.localScale = new Vector3(0.42f, 0.42f, 0.42f);
                }
                else if (mosterlevel[i].mosterIcon > 2000)
                {
                    mosterTrans.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                }
                else
                {
                    mosterTrans.localScale = new Vector3(1, 1, 1);
                }
                mosterTrans.localPosition = new Vector3(0, 6.28f, -1);
                mosterTrans.localEulerAngles = new Vector3(0, 0, 0);
                battleMosterData.mosterTrans = mosterTrans;
                BoxCollider2D box = mosterTrans.GetComponent<BoxCollider2D>();
                // The model needs a BoxCollider2D. Its height, padded by 10 percent, places the HP
                // bar above the model; SetBattleMosterHpHeight later recomputes it without the
                // padding.
                battleMosterData.mosterHeight = box.bounds.size.y * 1.1f;
                MonsterShow monsterShow = mosterTrans.GetComponent<MonsterAnimationNew>();
                // Models without MonsterAnimationNew get one added, so later
                // GetComponent<MonsterAnimationNew> calls on the model find a component.
                if (monsterShow == null)
                {
                    mosterTrans.gameObject.AddComponent<MonsterAnimationNew>();
                    monsterShow = mosterTrans.GetComponent<MonsterAnimationNew>();
                }
                monsterShow.particleTrans = beAttackedParticle;
                monsterShow.battleMoster = this;
                Transform showHPTrans = Instantiate(ShowHpTrans) as Transform;
                showHPTrans.parent = transform.parent;
                // The bar first gets a fixed local position under this object's parent and is then
                // moved to the screen point above the model.
                showHPTrans.localPosition = new Vector3(0, 377, 0);// 这个是定点的 
                showHPTrans.localScale = new Vector3(1, 1, 1);

                // World point straight above the model's pivot at the padded height; WorldGetUIPos
                // converts it to a UI position for the bar.
                Vector3 MosterWorldPos = new Vector3(mosterTrans.position.x, mosterTrans.position.y + battleMosterData.mosterHeight, mosterTrans.position.z);

                UGUI3DTo2D PosConvert = new UGUI3DTo2D();

                Vector3 UIPos = PosConvert.WorldGetUIPos(MosterWorldPos);

                showHPTrans.transform.position = UIPos;

                //小怪物也要调位置。暂时写个固定值
                showHPTrans.transform.localPosition = new Vector3(showHPTrans.transform.localPosition.x, showHPTrans.transform.localPosition.y + 6.0f, showHPTrans.transform.localPosition.z);


                Vector3 vec3 = showHPTrans.transform.localPosition;

                battleMosterData.showHPTrans = showHPTrans;

                // Only the first monster's bar is shown at start. Its local y is pulled to 719
                // when it lands below 170 or above 900. For example, a computed y of 950 becomes
                // 719, while 400 is kept.
                if (i != 0)
                    battleMosterData.showHPTrans.gameObject.SetActive(false);
                else
                {
                    battleMosterData.showHPTrans.gameObject.SetActive(true);
                    if (showHPTrans.transform.localPosition.y < (170.0f) || showHPTrans.transform.localPosition.y > (900.0f))
                    {
                        showHPTrans.transform.localPosition = new Vector3(showHPTrans.transform.localPosition.x, 719.0f, showHPTrans.transform.localPosition.z);
                    }
                }
                // Sets up the skill countdown and skill type for this monster before it joins the
                // list.
                battleMosterData.ReloadSkillMove();
                battleMosterData.CreateSkillType();
                mosterList.Add(battleMosterData);

                // Turns on the shadow object that matches this monster slot; DelayMoveCam and
                // AttackHP turn it off again on death.
                battleLogic.mainCameras.yinying[i].gameObject.SetActive(true);
            }

        }

        /// <summary>
        /// 获得本关卡先的怪物；
        /// </summary>
        public BattleMosterData GetBattleMoster()
        {
            // Lazy init when nothing has been built yet; InitMosterData replaces mosterList before
            // returning.
            if (mosterList == null)
            {
                InitMosterData();
            }
            // A negative index means the list was used up earlier, so the result stays null from
            // then on.
            if (mosterIndex < 0 || mosterList.Count <= 0)
            {
                mosterIndex = -1;
                return null;
            }
            // Moves forward at most one slot per call. With three monsters and index 0 dead, index
            // 1 is returned, and it is not itself checked for survival. Stepping past the last
            // entry sets -1 and returns null.
            if (mosterList[mosterIndex].mosterSurv != BattleMosterData.MOSTER_TYPE.SURVIVAL)
            {
                mosterIndex++;
                WelrotroLog.Debug("mosterList [mosterIndex]:" + mosterIndex);
                if (mosterIndex >= mosterList.Count)
                {
                    mosterIndex = -1;
                    return null;
                }
            }
            return mosterList[mosterIndex];
        }

        /// <summary>
        /// Ends a camera move: clears the move flags, sets the map scene to currentMonsterIndex /
        /// 2, shows that scene and the next one, and hides the one before. For example, index 4
        /// gives scene 2, so scenes 2 and 3 are shown and scene 1 is hidden.
        /// </summary>
        public void MoveCamareOver()
        {
            camareMoveing = false;
            willMoveCamare = false;
            battleLogic.mainCameras.curMapScene = battleLogic.mainCameras.currentMonsterIndex / 2;
            battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene - 1, false);
            battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene, true);
            battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
            // When playerLightProtect is 2 the block manager reapplies its move-over data;
            // otherwise the block colours are reset.
            if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerLightProtect == 2)
                battleLogic.blockManager.SetDataWithCamereMoveOver();
            else
                battleLogic.blockManager.ResetBlockShowcolos();
        }

        /// <summary>
        /// Uses one pending camera step and hands the block mask to the camera to start the move,
        /// or finishes the move when no step is pending.
        /// </summary>
        public void MoveCamare()
        {
            if (moveCamera > 0)
            {
                moveCamera--;
                battleLogic.mainCameras.currentMonsterIndex++;
                battleLogic.mainCameras.changeScene = true;
                // Two monsters per map scene, counted from the already incremented index: going
                // from index 2 to 3 gives (3 - 1) / 2 = 1. When that differs from curMapScene, the
                // scenes around it are switched; otherwise only the next scene is shown in
                // advance.
                int nextScene = (battleLogic.mainCameras.currentMonsterIndex - 1) / 2;
                if (nextScene != battleLogic.mainCameras.curMapScene)
                {
                    battleLogic.mainCameras.curMapScene = nextScene;
                    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene - 1, false);
                    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene, true);
                    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
                }
                else
                {
                    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
                }
                // Runs only if changeScene reads false here, after being set true a few lines
                // above.
                if (battleLogic.mainCameras.changeScene == false)
                {
                    battleLogic.mainCameras.Map_ID++;
                    battleLogic.mainCameras.Map_State = true;
                }
                manager = battleLogic.blockManager;
                BlockBlackMask mask = battleLogic.blockManager.blackMask;
                // The same playerLightProtect == 2 switch as in MoveCamareOver: mask mode shows
                // the black mask, otherwise the other colour reset is used.
                if (PlayerInfo.instance.playerData.playerLightProtect == 2)
                    mask.ChangeShowHidden(true);
                else
                    battleLogic.blockManager.ResetBlockShowcolos1();
                battleLogic.mainCameras.ButtonOnClick(mask);
            }
            else
            {
                MoveCamareOver();
            }
        }

        /// <summary>
        /// 准备攻击扣血
        /// </summary>
        public void ReadyAttackHP(int attackHP, BlockData.BlockCategory blockCategory = BlockData.BlockCategory.BlockNone)
        {
            // Preview of the damage about to land, without changing monster HP. While the
            // double-damage item is active the value is doubled, so a preview of 30 becomes 60.
            if (BattleItemLogic.GetInstance().damgeDouble > 0)
                attackHP *= 2;
            BattleMosterData battleMosterData = GetBattleMoster();
            if (battleMosterData == null)
                return;
            // A hit of the monster's defense colour does no damage. A value of -1 hides the shield
            // and miss marker; any other value shows them and runs the shield's show step. After
            // this branch the value is 0 either way.
            if (blockCategory == battleMosterData.GetDefenseType() && blockCategory != BlockData.BlockCategory.BlockNone)
            {
                if (attackHP == -1)
                {
                    battleMosterData.GetMosterShield().SetShieldImageActive(false);
                    missObject.SetActive(false);
                }
                else
                {
                    battleMosterData.GetMosterShield().SetShieldImageActive(true);
                    missObject.SetActive(true);
                    battleMosterData.GetMosterShield().ChangeShowShield();
                }
                attackHP = 0;
            }
            // A value of -1 previews as zero damage.
            if (attackHP == -1)
            {
                attackHP = 0;
            }
            MosterTextHp _mtp = battleMosterData.GetMosterTextHp();
            if (!_mtp.gameObject.activeSelf)
            {
                _mtp.gameObject.SetActive(true);
                if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonB)
                {
                    _mtp.gameObject.SetActive(true);
                }
            }
            // The text shows the total damage if this hit lands, out of max HP. With HP 100,
            // current 60 and a preview of 30, it shows 70 of 100.
            _mtp.ChangeShowText(attackHP + (battleMosterData.mosterData.HP - battleMosterData.mosterHP), battleMosterData.mosterData.HP);
            MosterHpShow showHP =battleMosterData.GetMosterHPShow();
            // Remaining share after the preview, clamped to 0. In the same example this is 1 - 70
            // / 100 = 0.3; a preview of 80 would give -0.2, which is clamped to 0.
            float showRate = 1.0f - ((float)(attackHP + battleMosterData.mosterData.HP - battleMosterData.mosterHP)) / (float)battleMosterData.mosterData.HP;
            showRate = Mathf.Max(showRate, 0);
            showHP.ShowreadyHP(showRate, 0);
            // Marks whether this preview would kill the monster; a kill also hides the miss
            // marker.
            if (battleMosterData.mosterHP <= attackHP)
            {
                roundMonsterDie = true;
                missObject.SetActive(false);
            }
            else
            {
                roundMonsterDie = false;
            }
        }

        /// <summary>
        /// Syncs both bars with the actual HP, with no pending damage. The first rate simplifies to
        /// mosterHP / HP as well, so with 60 of 100 both bars show 0.6.
        /// </summary>
        public void ReloadHPShow()
        {
            BattleMosterData battleMosterData = GetBattleMoster();
            if (battleMosterData == null)
                return;
            battleMosterData.ReloadMosterText();
            MosterHpShow showHP = battleMosterData.GetMosterHPShow();
            float showRate = 1.0f - ((float)(battleMosterData.mosterData.HP - battleMosterData.mosterHP)) / (float)battleMosterData.mosterData.HP;

            showRate = Mathf.Max(showRate, 0);
            showHP.ShowreadyHP(showRate, 0);
            showRate = (float)battleMosterData.mosterHP / (float)battleMosterData.mosterData.HP;
            showRate = Mathf.Max(showRate, 0);
            showHP.ShowHP(showRate);
        }

        /// <summary>
        /// Applies real damage to the current monster. A hit of its defense colour plays the shield
        /// feedback and deals no damage unless deleMyself is set.
        /// </summary>
        public void AttackHP(int attack, BlockData.BlockCategory category, bool deleMyself = false)
        {
            BattleMosterData battleMosterData = GetBattleMoster();
            if (battleMosterData == null)
                return;
            // Shield feedback: the miss marker, the shield animation and sound, a floating label
            // with no damage, and the ready bar redrawn at the current HP ratio.
            if (category == battleMosterData.GetDefenseType() && category != BlockData.BlockCategory.BlockNone
                && deleMyself == false)
            {
                battleMosterData.GetMosterShield().ChangeShowShieldAttack();
                MosterHpShow showHPData = battleMosterData.GetMosterHPShow();

                showHPData._missobj = missObject;
                showHPData.Miss(category);
                shieldobj.SkeletionAnimationPlayerAnimation();
                WelrotroAudioSource.GetInstance().PlaySoundOnName("Moster_Shield");
                attackHPAnimationManager.ShowAttackHP("免", 0, false);

                MosterHpShow showHP = battleMosterData.GetMosterHPShow();
                float showRate = (float)battleMosterData.mosterHP / (float)battleMosterData.mosterData.HP;
                showRate = Mathf.Max(showRate, 0);
                showHP.ShowreadyHP(showRate, attack);
            }
            // Any category equal to the defense type stops here without damage, whatever
            // deleMyself is. When the monster has no defense type, this includes BlockNone.
            if (battleMosterData.GetDefenseType() == category)
                return;
            Text text = battleMosterData.mosterTrans.GetComponent<UnityEngine.UI.Text>();
            battleMosterData.mosterHP -= attack;
            attackNum++;
            // The damage number is shown with the combo step, one-based, and flagged when double
            // damage is active.
            attackHPAnimationManager.ShowAttackHP(attack.ToString(), battleLogic.blockManager.comboUI.NowShowIndex + 1,
                BattleItemLogic.GetInstance().damgeDouble > 0);

            MosterHpShow hpShow = battleMosterData.GetMosterHPShow();

            // Both bars are set to the new HP ratio, clamped to 0, so the pending preview section
            // disappears. Example: 60 - 25 = 35 of 100 gives 0.35.
            float hpRate = (float)battleMosterData.mosterHP / (float)battleMosterData.mosterData.HP;
            hpRate = Mathf.Max(hpRate, 0);
            hpShow.ShowHP(hpRate);
            hpShow.ShowreadyHP(hpRate, attack);
            hpShow.ShowNormalHpAdd();
            // Death path: the monster is marked DIE (GetBattleMoster moves past it on the next
            // call), counters are bumped, score is awarded, a camera move may be queued, and
            // rewards are started.
            if (battleMosterData.mosterHP <= 0)
            {
                battleMosterData.mosterSurv = BattleMosterData.MOSTER_TYPE.DIE;
                roundMonsterDie = true;
                camerMosterIndex++;
                deadMoster++;
                totalDead++;
                int _score = battleMosterData.mosterData.baseScore;

                // A baseScore of zero or less counts as 1000. The award is multiplied by the
                // running kill count, so a base of 500 on the third kill adds 1500.
                _score = _score > 0 ? _score : 1000;

                Debuger.Log("怪物死亡得分::::::_score" + battleMosterData.mosterData.baseScore + "；；；怪物编号:" + totalDead);

                LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type9);

                battleLogic.AddSocre(_score * totalDead, 1);

                // A camera step is queued only when a later monster exists; killing the last one
                // queues nothing.
                if (mosterIndex < mosterList.Count - 1 && mosterIndex >= 0)
                {
                    moveCamera++;
                }

                // If a monster already died this round, the dead model is hidden now instead of
                // waiting for DeathMosterShowDead.
                if (haveDieMonster == true)
                {
                    battleMosterData.mosterTrans.gameObject.SetActive(false);
                }
                GiveMosterReward(battleMosterData);

                battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetMonster, 1);
                // roundMonsterDie was set true above, so on each kill the show component is
                // flagged with del and haveDieMonster is set.
                if (roundMonsterDie)
                {
                    battleMosterData.GetMosterShow().del = true;
                    haveDieMonster = true;
                    roundMonsterDie = false;
                }
                // A kill opens the skill gate, so the next MonsterUnderAttackOver call goes
                // straight to BattleMosterSkill.
                canMonsterSkill = true;
                camareMoveing = true;
                // mosterIndex is valid here because GetBattleMoster returned an entry for it.
                battleLogic.mainCameras.yinying[mosterIndex].gameObject.SetActive(false);
                // Only the first kill before a camera move schedules DelayMoveCam. Later kills
                // only add to moveCamera, and MoveCamare uses those steps one at a time.
                if (!willMoveCamare)
                {
                    willMoveCamare = true;
                    StartCoroutine(DelayMoveCam(2.0f));
                }

                WelrotroLog.Debug("mosterindex:" + mosterIndex + "死亡");
            }

            // The hit animation for the block colour runs on every damaging hit; the base hurt
            // animation plays once, until ResetMosterState clears playUnderAttack.
            battleMosterData.GetMosterShow().PlayBlockLoveHearAnimation(category);
            if (!playUnderAttack)
            {
                //播放基础动画 受伤
                battleMosterData.GetMosterShow().PlayUnderAttackBaseLayer();
                playUnderAttack = true;
            }
            // Plays the hurt sound 0.05 seconds later.
            StartCoroutine(MoveToPos(0.05f));
        }

        public IEnumerator MoveToPos(float time)
        {
            yield return new WaitForSeconds(time);
            WelrotroAudioSource.GetInstance().PlaySoundOnName("Monster_Hurt");
        }

        /// <summary>
        /// Hides the HP bar of every entry whose HP is zero or below, whether or not it has been
        /// marked dead.
        /// </summary>
        public void HideZeroHpTransform()
        {
            foreach (BattleMosterData battleMosterData in mosterList)
            {
                if (battleMosterData != null)
                {
                    if (battleMosterData.mosterHP <= 0)
                    {
                        battleMosterData.showHPTrans.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// After the delay, the dead monsters' death animations play, and the camera moves only
        /// while fewer monsters are dead than the level holds. Killing the last monster plays the
        /// animation but does not move the camera.
        /// </summary>
        public IEnumerator DelayMoveCam(float time)
        {
            yield return new WaitForSeconds(time);
            DeathMosterShowDead();
            IList<MosterData> levelMonster_ = CustomsDataList.GetInstance().levelData.levelMoster;
            if (levelMonster_ == null)
            {
                yield break;
            }
            int count = levelMonster_.Count;
            if (totalDead < count)
            {
                MoveCamare();
            }
        }

        /// <summary>
        /// Runs in two passes. The first call (virus true) may spawn a virus reward and then
        /// schedules itself with virus false. That second call may spawn a germ reward and
        /// schedules nothing, so the chain stops there.
        /// </summary>
        void GiveMosterReward(BattleMosterData battleMosterData, bool virus = true)
        {
            // Germ pass: only when the monster grants germs and the level id is above 5. The popup
            // spawns at this object's local position, and the amount is added to the battle total.
            if (battleMosterData.mosterData.rewardGerms > 0 && !virus && CustomsDataList.GetInstance().levelData.levelManager.levelID > 5)
            {
                Transform rewardDestroy = Instantiate(rewardTrans) as Transform;
                rewardDestroy.parent = transform.parent;
                rewardDestroy.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                rewardDestroy.localPosition = transform.localPosition;
                MosterReward mosterReward = rewardDestroy.GetComponent<MosterReward>();
                mosterReward.rewardType = MosterReward.REWARD_TYPE.GERM;
                mosterReward.rewardNum = battleMosterData.mosterData.rewardGerms;
                mosterReward.InitReward();
                battleLogic.battleRewardGerms += battleMosterData.mosterData.rewardGerms;
            }

            bool virusOr = false;
            // Virus pass: the popup and total also need level id above 5, but virusOr is set
            // whenever the monster grants any virus, so the germ pass is delayed 0.3 seconds
            // instead of 0.01 even on low levels.
            if (battleMosterData.mosterData.rewardVirus > 0 && virus)
            {
                if (CustomsDataList.GetInstance().levelData.levelManager.levelID > 5)
                {
                    Transform rewardDestroy = Instantiate(rewardTrans) as Transform;
                    rewardDestroy.parent = transform.parent;
                    rewardDestroy.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    rewardDestroy.localPosition = transform.localPosition;
                    MosterReward mosterReward = rewardDestroy.GetComponent<MosterReward>();
                    mosterReward.rewardType = MosterReward.REWARD_TYPE.VIRUS;
                    mosterReward.rewardNum = battleMosterData.mosterData.rewardVirus;
                    mosterReward.InitReward();
                    battleLogic.battleRewardVirus += battleMosterData.mosterData.rewardVirus;
                }
                virusOr = true;
            }
            if (virus)
            {
                if (virusOr)
                    StartCoroutine(RewardMosterGrem(battleMosterData, 0.3f));
                else
                    StartCoroutine(RewardMosterGrem(battleMosterData, 0.01f));
            }
        }

        private IEnumerator RewardMosterGrem(BattleMosterData battleMosterData, float time)
        {
            yield return new WaitForSeconds(time);
            GiveMosterReward(battleMosterData, false);
        }

        /// <summary>
        /// Returns BlockNone when there is no current monster.
        /// </summary>
        public BlockData.BlockCategory GetDefenseType()
        {
            if (GetBattleMoster() == null) {
                return BlockData.BlockCategory.BlockNone;
            }
            return GetBattleMoster().GetDefenseType();
        }

        /// <summary>
        /// 怪兽受伤播放动画完成
        /// </summary>
        public bool MonsterUnderAttackOver()
        {
            WelrotroLog.Debug("MonsterUnderAttackOver");
            if (canMonsterSkill)
            {
                bool isSkillOver = BattleMosterSkill();
                return isSkillOver;
            }
            else
            {
                canMonsterSkill = true;
                return false;
            }
        }

        /// <summary>
        /// 怪物死亡后
        /// </summary>
        public void DeathMosterShowDead()
        {
            foreach (BattleMosterData mosterData in mosterList)
            {
                if (mosterData != null)
                {
                    if (mosterData.mosterSurv != BattleMosterData.MOSTER_TYPE.SURVIVAL)
                    {
                        if (mosterData.mosterTrans != null)
                        {
                            if (mosterData.mosterTrans.gameObject.activeSelf)
                            {
                                //怪物死亡播放动画
                                MonsterShow showM = mosterData.mosterTrans.GetComponent<MonsterAnimationNew>();
                                showM.MosterDel();
                            }
                            mosterData.showHPTrans.gameObject.SetActive(false);
                        }
                    }
                }
            }
            HideZeroHpTransform();
        }
        /// <summary>
        /// Hides the HP bar of every entry, dead or alive; ShowWin uses it before the win screen.
        /// </summary>
        public void HiddenAllHp()
        {
            foreach (BattleMosterData mosterData in mosterList)
            {
                if (mosterData != null)
                {
                    if (mosterData.showHPTrans != null)
                    {
                        mosterData.showHPTrans.gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// 怪兽技能启动（恢复后)
        /// </summary>
        public bool BattleMosterSkill()
        {
            BattleMosterData mosterData = GetBattleMoster();
            if (mosterData == null)
            {
                MonsterSkillOver();
                return false;
            }
            if (mosterData.mosterSurv == BattleMosterData.MOSTER_TYPE.DIE)
            {
                MonsterSkillOver();
                return false;
            }
            // skillMove -1 or type NONE means no skill. The latch is cleared first so
            // MonsterSkillOver can notify the block manager again.
            if (mosterData.skillMove == -1 || mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.NONE)
            {
                mosterSkillOver_ = false;
                MonsterSkillOver();
                mosterData.ReloadMosterText();
                WelrotroLog.Debug("return2");
                return false;
            }
            if (mosterData.skillMove == 0)
            {
                // PAKAN alone adds a launch sound before the attack animation.
                if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN)
                {
                    WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");
                }

                // The show component is given this entry before the attack animation starts.
                mosterData.GetMosterShow().battleMosterData = mosterData;
                mosterData.GetMosterShow().PlayAttackBaseLayer();
                return true;
            }
            else
            {
                MonsterSkillOver();
                mosterData.ReloadMosterText();
                return false;
            }
        }

        /// <summary>
        /// 怪物技能结束
        /// </summary>
        public void MonsterSkillOver()
        {
            if (!mosterSkillOver_ && battleLogic.propsBattlesMgr.itemUseState==0)
            {
                mosterSkillOver_ = true;
                battleLogic.blockManager.MonsterSkillOver();
            }
        }

        /// <summary>
        /// Launches skillNumber fly objects from the monster toward distinct board blocks. PAKAN
        /// and HEAL fly new block data onto colour blocks; MUCUS flies a mucus attachment. The
        /// skill countdown is reloaded at the end.
        /// </summary>
        public void MosterStartSkill(BattleMosterData mosterData)
        {
            skillOver = true;
            List<Block> lBlocks = GetSkillBlock(mosterData.skillType);
            if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN || mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.HEAL)
            {
                // Each pick removes its block from lBlocks, so a block is never targeted twice.
                // When the candidates run out, the phase ends early and the method returns before
                // ReloadSkillMove.
                for (int i = 0; i < mosterData.mosterData.skillNumber; i++)
                {
                    if (lBlocks.Count <= 0)
                    {
                        mosterSkillOver_ = false;
                        MonsterSkillOver();
                        return;
                    }
                    mosterSkillNum++;
                    int _num = UnityEngine.Random.Range(0, lBlocks.Count);
                    List<Block> BlockCatrgory = new List<Block>();
                    // Easy mode narrows the pick to blocks that are not special and for which
                    // CheckLinkEnable returns false. If none qualify, the random pick from the
                    // full list stands.
                    if (LinesDefine.isEasyModal)
                    {
                        foreach (Block blockT in lBlocks)
                        {
                            bool blockIs = blockT.blockData.IsBlockSpecialCategory;
                            bool linkEnable = BlockManager.GetBlockManager().blockShuffle.CheckLinkEnable(blockT);
                            if (!(blockIs) && !(linkEnable))
                            {
                                BlockCatrgory.Add(blockT);
                            }
                        }
                        if (BlockCatrgory.Count > 0)
                        {
                            _num = lBlocks.IndexOf(BlockCatrgory[UnityEngine.Random.Range(0, BlockCatrgory.Count)]);
                        }
                    }

                    BlockData blockData = mosterData.GetSkillNewBlockData();
                    if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN)
                    {
                        // PAKAN blocks are flagged as newly created for the muncher settings.
                        blockData.muncherSettings.isNewCreate = true;
                    }
                    Transform flyTransT = Instantiate(flyTrans) as Transform;
                    flyTransT.parent = battleLogic.battlePet.transform;
                    flyTransT.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Vector3 worldVec3 = mosterData.GetMosterSkillVec3();
                    // The monster's skill point goes from the main camera to the screen, then into
                    // the lower camera's world relative to that camera. The next line then
                    // replaces this with the fixed local start (-1, 3.2, 0).
                    Vector2 screenPos = (Vector2)battleLogic.mainCameras.nowCamera.GetComponent<Camera>().WorldToScreenPoint(worldVec3);
                    screenPos = (Vector2)battleLogic.downCamera.ScreenToWorldPoint(screenPos);
                    screenPos = new Vector2(screenPos.x - battleLogic.downCamera.transform.position.x, screenPos.y - battleLogic.downCamera.transform.position.y);
                    flyTransT.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
                    flyTransT.localPosition = new Vector3(-1, 3.2f, 0);
                    WelrotroAudioSource.GetInstance().PlaySoundOnName("Create_Monster_Tooth");
                    MosterFlyAni mosterFlyAni = flyTransT.GetComponent<MosterFlyAni>();
                    mosterFlyAni.block = lBlocks[_num];
                    mosterFlyAni.flyType = MosterFlyAni.MOSTER_FLY_TYPE.BLOCK;

                    mosterFlyAni.blockData = blockData;
                    mosterFlyAni.battleMoster = this;
                    mosterFlyAni.speed = 0.15f;
                    mosterFlyAni.InitFlySpr(blockData.imageName);
                    mosterFlyAni.battleMosterData = mosterData;
                    int blockPosition_X = lBlocks[_num].blockPosition_X;

                    int blockPosition_Y = lBlocks[_num].blockPosition_Y;
                    Vector2 v = new Vector2(blockPosition_X, blockPosition_Y);
                    v = lBlocks[_num].blockManager.blockEvent.GetPositionOfBlockPosition(v);
                    // Target is the block's board-grid position converted to local space, raised
                    // by the block parent's local y offset.
                    mosterFlyAni.targetPos = new Vector3(v.x, v.y + lBlocks[_num].blockManager.blocksParent.localPosition.y, 0);

                    lBlocks.RemoveAt(_num);
                }
            }
            // Mucus targets come from the MUCUS filter in GetSkillBlock, and the flight starts
            // from the fixed local point (-1, 2.5, 0).
            if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.MUCUS)
            {
                for (int i = 0; i < mosterData.mosterData.skillNumber; i++)
                {
                    if (lBlocks.Count <= 0)
                    {
                        mosterSkillOver_ = false;
                        MonsterSkillOver();
                        return;
                    }
                    mosterSkillNum++;
                    int _num = UnityEngine.Random.Range(0, lBlocks.Count);
                    BlockAttachmentData blockData = mosterData.GetSkillNewAttachmentData();
                    Transform flyTransT = Instantiate(flyTrans) as Transform;
                    flyTransT.parent = battleLogic.battlePet.transform;
                    flyTransT.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Vector3 worldVec3 = mosterData.GetMosterSkillVec3();
                    Vector2 screenPos = (Vector2)battleLogic.mainCameras.nowCamera.GetComponent<Camera>().WorldToScreenPoint(worldVec3);
                    screenPos = (Vector2)battleLogic.downCamera.ScreenToWorldPoint(screenPos);
                    screenPos = new Vector2(screenPos.x - battleLogic.downCamera.transform.position.x, screenPos.y - battleLogic.downCamera.transform.position.y);
                    flyTransT.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
                    flyTransT.localPosition = new Vector3(-1, 2.5f, 0);
                    MosterFlyAni mosterFlyAni = flyTransT.GetComponent<MosterFlyAni>();
                    WelrotroAudioSource.GetInstance().PlaySoundOnName("Create_Monster_Mucus");
                    mosterFlyAni.block = lBlocks[_num];
                    mosterFlyAni.blockAttachmentData = blockData;
                    mosterFlyAni.blockAttachmentPrefabs = blockAttachmentPrefabs;
                    mosterFlyAni.flyType = MosterFlyAni.MOSTER_FLY_TYPE.ATTACHMENT;
                    mosterFlyAni.battleMoster = this;
                    mosterFlyAni.speed = 0.15f;
                    // The fly sprite name is a fixed prefix followed by the attachment's
                    // healthValue.
                    mosterFlyAni.InitFlySpr("粘液_" + blockData.healthValue);
                    mosterFlyAni.battleMosterData = mosterData;

                    int blockPosition_X = lBlocks[_num].blockPosition_X;

                    int blockPosition_Y = lBlocks[_num].blockPosition_Y;
                    Vector2 v = new Vector2(blockPosition_X, blockPosition_Y);
                    v = lBlocks[_num].blockManager.blockEvent.GetPositionOfBlockPosition(v);
                    mosterFlyAni.targetPos = new Vector3(v.x, v.y + lBlocks[_num].blockManager.blocksParent.localPosition.y, 0);

                    lBlocks.RemoveAt(_num);
                }
            }
            mosterData.ReloadSkillMove();
        }

        /// <summary>
        /// Collects candidate blocks for a skill type from every column and from rows 0 to
        /// MAP_SIZE_Y - 2; the last row is never scanned. For example, with MAP_SIZE_Y 9, rows 0 to
        /// 7 are scanned.
        /// </summary>
        public List<Block> GetSkillBlock(BattleMosterData.MOSTERSKILL_TYPE type)
        {
            List<Block> blocks = new List<Block>();
            for (int i = BattleLogic.MAP_SIZE_Y, y = 0; y < i - 1; ++y)
            {
                for (int x = 0; x < BattleLogic.MAP_SIZE_X; ++x)
                {
                    Block block = battleLogic.blockManager.GetBlockOfPos(x, y);
                    if (block == null)
                    {
                        continue;
                    }
                    // PAKAN and HEAL need a block that maps to a colour type, carries no
                    // attachment of any kind and is not a colour key.
                    if (type == BattleMosterData.MOSTERSKILL_TYPE.PAKAN || type == BattleMosterData.MOSTERSKILL_TYPE.HEAL)
                    {
                        //只有 BLOCK 颜色块 可以产生种子；
                        BlockColorType blockColorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
                        if (blockColorType == null)
                            continue;
                        if (block.attachments != null)
                        {
                            if (block.attachments.Count > 0)
                                continue;
                        }
                        if (block.blockData.isColorKey)
                            continue;
                        blocks.Add(block);
                    }
                    // MUCUS skips several special categories, needs a colour type, and accepts
                    // blocks whose attachments include no mucus, so a block with other attachments
                    // can still be chosen.
                    if (type == BattleMosterData.MOSTERSKILL_TYPE.MUCUS)
                    {
                        if (block.blockData.category == BlockData.BlockCategory.BlockMarsh || block.blockData.category == BlockData.BlockCategory.BlockNone || block.blockData.category == BlockData.BlockCategory.BlockCannonball || block.blockData.category == BlockData.BlockCategory.BlockDevour || block.blockData.category == BlockData.BlockCategory.BlockDevour)
                            continue;
                        //只有 BLOCK 颜色块 可以产生种子；
                        BlockColorType blockColorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
                        if (blockColorType == null)
                            continue;
                        if (block.attachments != null)
                        {
                            if (block.attachments.Count > 0)
                            {
                                bool isMarch = false;
                                for (int j = 0; j < block.attachments.Count; j++)
                                {
                                    if (block.attachments[j].data.category == BlockAttachmentData.AttachmentCategory.AttachmentMucus)
                                        isMarch = true;
                                }
                                if (isMarch)
                                    continue;
                            }
                        }
                        blocks.Add(block);
                    }

                }
            }
            return blocks;
        }
        /// <summary>
        /// 战斗完成所有  怪物数据恢复到最初状态
        /// </summary>
        public void ResetMosterState()
        {
            playUnderAttack = false;
            haveDieMonster = false;
            canMonsterSkill = false;
            attackNum = 0;
            mosterSkillOver_ = false;

            BattleMosterData mosterData = GetBattleMoster();
            if (mosterData == null)
                return;
            if (mosterData.skillMove > 0)
            {
                mosterData.skillMove--;
            }
        }
        /// <summary>
        /// Queues a camera step only when there are no monsters at all.
        /// </summary>
        public void SetCameraMove()
        {
            if (mosterList.Count <= 0)
            {
                moveCamera++;
            }
        }
        /// <summary>
        /// Runs after a camera step. If the monster before camerMosterIndex is still alive and that
        /// index is at least 2, the index steps back and the move ends. Otherwise the framed
        /// monster's HP bar is placed and its HP and shield refreshed, and MoveCamare continues
        /// with any pending steps.
        /// </summary>
        public void CameraMoveOver()
        {
            BattleMosterData battleMosterData = null;
            if (camerMosterIndex < mosterList.Count)
            {
                if (camerMosterIndex - 1 > 0 && mosterList[camerMosterIndex - 1].mosterSurv == BattleMosterData.MOSTER_TYPE.SURVIVAL)
                {
                    camerMosterIndex--;
                    MoveCamareOver();
                    return;
                }
                battleMosterData = mosterList[camerMosterIndex];
            }
            // Past the end of the list there is nothing to frame, so the move just ends.
            if (battleMosterData == null)
            {
                MoveCamareOver();
                return;
            }
            SetBattleMosterHpHeight(battleMosterData);
            battleMosterData.ReloadMosterHP();
            battleMosterData.ReloadMosterShield();

            MoveCamare();
        }

        /// <summary>
        /// Places the first monster's HP bar; does nothing when the list is empty.
        /// </summary>
        public void SetFirstBattleMosterHpBar()
        {
            BattleMosterData battleMosterData = null;
            if (mosterList.Count == 0)
            {
                return;
            }
            battleMosterData = mosterList[0];
            SetBattleMosterHpHeight(battleMosterData);
        }
        /// <summary>
        /// Places the HP bar of a living monster above its collider top, here without the 10
        /// percent padding used in InitData, and shifts it by the shared MosterHPPositionHeight
        /// offset. Dead monsters are left untouched.
        /// </summary>
        public void SetBattleMosterHpHeight(BattleMosterData battleMosterData)
        {
            if (battleMosterData == null || battleMosterData.showHPTrans == null)
            {
                return;
            }
            //计算血条的位置
            if (battleMosterData != null && battleMosterData.mosterSurv == BattleMosterData.MOSTER_TYPE.SURVIVAL)
            {
                battleMosterData.showHPTrans.gameObject.SetActive(true);

                BoxCollider2D box = battleMosterData.mosterTrans.GetComponent<BoxCollider2D>();
                battleMosterData.mosterHeight = box.bounds.size.y * 1.0f;
                Vector3 MosterWorldPos = new Vector3(battleMosterData.mosterTrans.position.x, battleMosterData.mosterTrans.position.y + battleMosterData.mosterHeight, battleMosterData.mosterTrans.position.z);


                UGUI3DTo2D PosConvert = new UGUI3DTo2D();

                Vector3 UIPos = PosConvert.WorldGetUIPos(MosterWorldPos);
                battleMosterData.showHPTrans.transform.position = UIPos;
                battleMosterData.showHPTrans.transform.localPosition = battleMosterData.showHPTrans.transform.localPosition + MosterHpShow.MosterHPPositionHeight;

                // The face icon is anchored at the collider's top-left: the pivot x minus half the
                // width, plus the height.
                Vector3 bloodMosterTipWorldPosition = battleMosterData.mosterTrans.position;    
                //怪物中间的坐标是怪物宽度的一半
                bloodMosterTipWorldPosition.x -= box.bounds.size.x*0.5f;
                bloodMosterTipWorldPosition.y += battleMosterData.mosterHeight;
                Vector3 bloodMosterTipUIPos = PosConvert.WorldGetUIPos(bloodMosterTipWorldPosition);
                battleMosterData.showHPTrans.GetComponent<MosterHpShow>().SetFacePosition(bloodMosterTipUIPos);

                // Icons above 2000 show the boss title and shift 5 units left. Others shift 5 left
                // and 6 up, and setSpecialMonsterHpPos then lowers ids 100 to 2000 by 15, for a
                // net 9 down.
                if (battleMosterData.mosterData.mosterIcon > 2000)
                {
                    MosterHpShow _hpshow = battleMosterData.showHPTrans.GetComponent<MosterHpShow>();
                    _hpshow.BOSSTittle.gameObject.SetActive(true);
                    battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y,
                        battleMosterData.showHPTrans.transform.localPosition.z);
                }
                else
                {
                    battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y + 6.0f, battleMosterData.showHPTrans.transform.localPosition.z);
                    //之前的特殊怪UI坐标有问题，单独写一个方法修正坐标
                    setSpecialMonsterHpPos(battleMosterData);
                }

                // A bar that ends below local y 170 is hidden rather than drawn at that height.
                if (battleMosterData.showHPTrans.transform.localPosition.y < (170.0f))
                {
                    battleMosterData.showHPTrans.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Waits two end-of-frame points before placing the bar, so it is set after positions
        /// change over those frames.
        /// </summary>
        IEnumerator DelaySetHpBarHeight()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();//需要两个周期
            CameraMoveOver();
        }

        /// <summary>
        /// Resets the first monster's display: its HP bar is hidden and its HP and shield views are
        /// reloaded. Returns early while mosterList is still empty.
        /// </summary>
        public void StartGame()
        {
            BattleMosterData battleMosterData = null;
            if (mosterList.Count == 0)
            {
                return;
            }
            battleMosterData = mosterList[0];
            if (battleMosterData != null && battleMosterData.showHPTrans != null)
            {
                battleMosterData.showHPTrans.gameObject.SetActive(false);
            }
            battleMosterData.ReloadMosterHP();
            battleMosterData.ReloadMosterShield();
        }

        /// <summary>
        /// 特殊怪的　血条坐标调整方法；
        /// </summary>
        private void setSpecialMonsterHpPos(BattleMosterData battleMosterData)
        {
            if (battleMosterData.mosterData.mosterIcon >= 100 && battleMosterData.mosterData.mosterIcon<=2000)
            {

                   float yy = battleMosterData.showHPTrans.transform.localPosition.y - 15f;
                    battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x, yy,
                         battleMosterData.showHPTrans.transform.localPosition.z);
            }

        }

        /// <summary>
        /// Stops player input and pet clicks, drops the remaining blocks, and then picks the win
        /// flow from the level's type: copy level, timed level, or the normal win screen after one
        /// second.
        /// </summary>
        public void LevelOver()
        {
            battleLogic.mainCameras.WinGame();
            battleLogic.blockManager.PlayerEventEnable_UI = false;
            battleLogic.petManagerShow.clickShow = false;
            battleLogic.blockManager.DropBlocks();            
            BlockManager blockManager = BlockManager.GetBlockManager();
            LevelData ld = blockManager.battleLogic.currentLevelData;

            // The current level id looks up its score-and-drops record, which must exist for the
            // levelType check below.
            LevelScoreAndDropsData _ldata = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(ld.levelManager.levelID);
            if (_ldata.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
            {
                StartCoroutine(Duplicatewin(1.0f));
            }

            else if (_ldata.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
            {
                StartCoroutine(TimeBattleWin(1.0f));
            }
            else
            {
                StartCoroutine(ShowWin(1.0f));
            }
        }

        IEnumerator TimeBattleWin(float time)
        {
            yield return new WaitForSeconds(time);
            battleLogic.TimeBattleWin();
        }

        IEnumerator Duplicatewin(float time)
        {
            yield return new WaitForSeconds(time);
            battleLogic.InstanceWin();
        }

        /// <summary>
        /// Polls every 0.1 seconds until the block drop finishes. It then hides all HP bars, plays
        /// the success music, waits the given time, and loads the Win prefab from its bundle,
        /// yielding each frame until the load is done, before creating it.
        /// </summary>
        IEnumerator ShowWin(float time)
        {
            //等待掉落 动画全部执行完
            while (battleLogic.blockManager.DropingBlocks)
            {
                yield return new WaitForSeconds(0.1f);
            }
            battleLogic.battleMoster.HiddenAllHp();
            WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Success");
            yield return new WaitForSeconds(time);
            AssetResources.instance.AddAssetName("common/Win");
            AssetResources.instance.LoadAssetBundleByName("common/Win");
            while (!AssetResources.instance.IsRequestDone("common/Win"))
            {
                yield return 0;
            }
            GameObject _obj = AssetResources.instance.GetContentsByMainAssete<GameObject>("common/Win", "common");

            Transform _loadTransform = _obj.transform;
            Transform _winTransform = Instantiate(_loadTransform) as Transform;
            _winTransform.localScale = Vector3.one;
        }

        /// <summary>
        /// Emits 15 smoke particles and plays the removal sound, but only when the smoke object and
        /// its particle child exist.
        /// </summary>
        public void ShowDieSmoke()
        {
            if (dieSmoke != null && dieSmoke.FindChild("particleSmoke") != null)
            {
                ParticleSystem particleSystem = dieSmoke.FindChild("particleSmoke").GetComponent<ParticleSystem>();
                particleSystem.Emit(15);
                WelrotroAudioSource.GetInstance().PlaySoundOnName("Moster_Del");
            }
        }

        /// <summary>
        /// Clears the current monster's skill and hides the shield icon on its HP bar, if that
        /// child exists.
        /// </summary>
        public void ClearMonsterSkill()
        {
            BattleMosterData battleMosterData= GetBattleMoster();
            if (battleMosterData == null)
            {
                return;
            }
            battleMosterData.ClearMonsterSkill();
            MosterHpShow mosterHpShow = battleMosterData.GetMosterHPShow();
            Transform transShield = mosterHpShow.transform.FindChild("MosterShield");
            if (transShield != null)
            {
                transShield.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same shape as ClearMonsterSkill, but clears the defense skill, after which the shield
        /// icon is hidden.
        /// </summary>
        public void ClearMonsterDefSkill()
        {
            BattleMosterData battleMosterData = GetBattleMoster();
            if (battleMosterData == null)
            {
                return;
            }
            battleMosterData.ClearMonsterDefSkill();
            MosterHpShow mosterHpShow = battleMosterData.GetMosterHPShow();
            Transform transShield = mosterHpShow.transform.FindChild("MosterShield");
            if (transShield != null)
            {
                transShield.gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Resets the five per-colour effect flags together.
        /// </summary>
        public void ClearPlayEffectState()
        {
            isPlayPurple = false;
            isPlayRed = false;
            isPlayGreen = false;
            isPlayBlue = false;
            isPlayYellow = false;
        }
    }
