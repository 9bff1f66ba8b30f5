/*
 * The view for the fortune cat lottery. `Init` creates the mediator once, gives it the activity
 * data, registers the panel's asset name and starts the mediator. The mediator then calls back
 * here to draw reward icons, the help list, button prices and the countdown. Won awards are queued
 * and shown one by one as floating popups, while their amounts are added to the player's data. The
 * cat plays a one-shot run animation per award batch, then returns to its idle loop. `OnDestroy`
 * stops the award coroutine and releases the asset name registered in `Init`.
 */
using System.Collections.Generic;
using System.Linq;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using WelroTro;
using System.Collections;

public class ActivityFortuneCatSmallPanel : MonoBehaviour {
    public ActivityRedTagEvent RedTagEventCallback;
    public delegate void ActivityRedTagEvent(int state);
    //公共引用
    public ActivityFortuneCatMediator mediator;
    public GridLayoutGroup LeftItemList;
    public GridLayoutGroup RightItemList;
    public Button LotteryOnceButton;
    public Text LotteryOnceButtonText;
    public Image LotteryOnceButtonDiamond;
    public Button LotteryTenButton;
    public Text LotteryTenButtonText;
    public Image LotteryTenButtonDiamond;
    public Image GrayOnceBtn;
    public Text GrayOnceBtnTxt;
    public Image GrayTenBtn;
    public Text GrayTenBtnTxt;
    public Text FreeTicket;
    public Text FreeTime;
    public Text FreeText;
    public SkeletonAnimation CatAni;
    public Transform HelpPopup;
    public GridLayoutGroup HelpItemGroup;
    public GameObject HelpItem;
    public Button HelpButton;
    public Button HelpBG;
    public Button HelpTips;

    //内部引用
    public GameObject AwardItem;
    public List<Image> Rewards;
    private string _name;
    /// <summary>
    /// Award queue, filled by `AddAward` and drained from the front by `ShowProp`.
    /// </summary>
    private List<AwardData> awards = new List<AwardData>();
    private Coroutine showPropCoroutine;
    private Coroutine waitSameTimeCoroutine;

    /// <summary>
    /// The mediator is reused on later calls, but its data is replaced each time. `_name`
    /// registered here is removed again in `OnDestroy`.
    /// </summary>
    public void Init(ActivityFortuneCatData data) {
        if (mediator == null) {
            mediator = new ActivityFortuneCatMediator(this);
        }
        mediator.data = data;

        mediator.Init();

        _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.AddAssetName(_name);

        mediator.Run();
    }

    /// <summary>
    /// The coroutine handle is kept so `StopCountDown` can stop it.
    /// </summary>
    public void CountDown(int num, Action once, Action end) {
        FreeTime.gameObject.SetActive(true);
        waitSameTimeCoroutine = StartCoroutine(WaitSameTime(num, once, end));
    }

    public void StopCountDown() {
        StopCoroutine(waitSameTimeCoroutine);
    }

    /// <summary>
    /// With free draws left, `FreeTime` shows "本次免费" and `FreeText` is hidden; otherwise `FreeTime`
    /// is hidden.
    /// </summary>
    public void TimeOver() {
        ChangeOnceButton(true, (mediator.data.sysFreeNum - mediator.data.alreadyFreeNum) > 0, mediator.data.singlePayDiamondsNum);

        if (mediator.data.sysFreeNum - mediator.data.alreadyFreeNum > 0) {
            FreeTime.text = "本次免费";
            FreeText.gameObject.SetActive(false);
        }
        else {
            FreeTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, decrements its local copy and calls `once`, then calls `end` when the copy
    /// reaches 0. For example, num 3 gives three ticks and then `end` after about 3 s. A num of 0
    /// or less calls `end` at once. The mediator's `once` decrements `data.countdown` separately;
    /// both start from the same value.
    /// </summary>
    public IEnumerator WaitSameTime(int num, Action once, Action end) {
        while (num > 0) {
            yield return new WaitForSeconds(1);
            num -= 1;
            once();
        }
        end();
    }

    public void ChangerFreeTicketTxt(string value) {
        FreeTicket.text = "x" + value;
    }

    /// <summary>
    /// Shows `FreeText` again on every call, undoing the hide done in `TimeOver`.
    /// </summary>
    public void ChangeFreeTimeTxt(string value) {
        FreeTime.text = value;
        FreeText.gameObject.SetActive(true);
    }

    /// <summary>
    /// When inactive, only the `Button` component is disabled; the label and diamond icon keep
    /// their last state. When free, the diamond icon is hidden.
    /// </summary>
    public void ChangeOnceButton(bool isActivate, bool isFree, int price) {
        if (!isActivate) {
            LotteryOnceButton.enabled = false;
        }
        else {
            LotteryOnceButton.enabled = true;

            if (isFree) {
                LotteryOnceButtonDiamond.gameObject.SetActive(false);
                LotteryOnceButtonText.text = "(免费)";
            }
            else {
                LotteryOnceButtonDiamond.gameObject.SetActive(true);
                LotteryOnceButtonText.text = price.ToString();
            }
        }
    }

    public void ChangeTenButton(bool isActivate, bool isFree, int price) {
        if (!isActivate) {
            LotteryTenButton.enabled = false;
        }
        else {
            LotteryTenButton.enabled = true;

            if (isFree) {
                LotteryTenButtonDiamond.gameObject.SetActive(false);
                LotteryTenButtonText.text = "(免费)";
            }
            else {
                LotteryTenButtonDiamond.gameObject.SetActive(true);
                LotteryTenButtonText.text = price.ToString();
            }
        }
    }

    /// <summary>
    /// Fills the `Rewards` slots in order. If there are fewer rewards than slots, the spare slots
    /// keep their previous sprite; rewards beyond the slot count are ignored.
    /// </summary>
    public void ChangeRewardList(List<int> reward) {
        int iCount = 0;
        PropData data;

        for (int i = 0; i < Rewards.Count; i++) {
            if (iCount < reward.Count) {
                data = PropDataList.GetInstance().GetPropdata(reward[iCount++]);

                string path = "Texture/PropIcon/" + data.Item_IconFileName;
                Rewards[i].overrideSprite = Resources.Load<Sprite>(path);
            }
        }
    }

    /// <summary>
    /// `DestroyImmediate` is used so `childCount` drops inside the loop; a deferred destroy would
    /// leave the count unchanged and the loop would not end. Each help item needs a child named
    /// "Icon" with an `Image`.
    /// </summary>
    public void ChangeHelpItemList(List<int> reward) {
        while (HelpItemGroup.transform.childCount > reward.Count) {
            DestroyImmediate(HelpItemGroup.transform.GetChild(0).gameObject);
        }
        while (reward.Count > HelpItemGroup.transform.childCount) {
            GameObject tmppop = Instantiate(HelpItem.gameObject) as GameObject;
            // Setting `parent` keeps the world transform, so the local position and scale are
            // reset afterwards.
            tmppop.transform.parent = HelpItemGroup.transform;
            tmppop.transform.localPosition = Vector3.zero;
            tmppop.transform.localScale = Vector3.one;
        }

        PropData data;
        Transform icon;
        Image iconImg;
        for (int i = 0; i < reward.Count; i++) {
            data = PropDataList.GetInstance().GetPropdata(reward[i]);

            string path = "Texture/PropIcon/" + data.Item_IconFileName;
            icon = HelpItemGroup.transform.GetChild(i).Find("Icon");
            iconImg = icon.GetComponent<Image>();
            iconImg.overrideSprite = Resources.Load<Sprite>(path);
            HelpItemGroup.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Null awards are skipped when queuing. `ShowProp` is restarted even if it is already running.
    /// Items still in `awards` are kept, because each is removed only after it is shown.
    /// </summary>
    public void AddAward(AwardData[] props) {

        AnimPlay();

        for (int i = 0; i < props.Length; i++) {
            if (props[i] != null) {
                awards.Add(props[i]);
            }
        }

        if (showPropCoroutine == null) {
            showPropCoroutine = StartCoroutine(ShowProp());
        }
        else {
            StopCoroutine(showPropCoroutine);
            showPropCoroutine = StartCoroutine(ShowProp());
        }

    }

    /// <summary>
    /// The gray overlays stay shown while the queue drains. Each item spawns a popup, adds its
    /// amount to the gold, diamond, germ or virus counter for IDs 11, 12, 14 or 15 (other IDs only
    /// show the popup), then waits 0.5 s. Ten awards therefore keep the overlays up for about 5 s.
    /// </summary>
    public IEnumerator ShowProp() {
        GrayOnceBtn.gameObject.SetActive(true);
        GrayTenBtn.gameObject.SetActive(true);
        while (awards.Count > 0) {
            if (awards[0] != null) {
                AddAwardStand(awards[0].ItemId, awards[0].Num);

                switch (awards[0].ItemId) {
                    case 11:
                        PlayerInfo.instance.playerData.playerGolds += awards[0].Num;
                        break;
                    case 12:
                        PlayerInfo.instance.playerData.playerDiamonds += awards[0].Num;
                        break;
                    case 14:
                        PlayerInfo.instance.playerData.playerGerms += awards[0].Num;
                        break;
                    case 15:
                        PlayerInfo.instance.playerData.playerVirus += awards[0].Num;
                        break;
                }

                awards.RemoveAt(0);

                yield return new WaitForSeconds(0.5f);
            }
        }
        GrayOnceBtn.gameObject.SetActive(false);
        GrayTenBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// The popup is parented to the canvas found by the name "PlayerInfoUICanvas". Zeroing the
    /// horizontal offsets puts its left and right edges on its anchors, while the vertical offsets
    /// are kept.
    /// </summary>
    public void AddAwardStand(int propsID, int propsNum) {
        GameObject propObj = Instantiate(AwardItem) as GameObject;
        propObj.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        propObj.transform.localPosition = Vector3.zero;
        propObj.transform.localScale = Vector3.one;

        RectTransform rect = propObj.GetComponent<RectTransform>();
        rect.offsetMax = new Vector2(0, rect.offsetMax.y);
        rect.offsetMin = new Vector2(0, rect.offsetMin.y);

        PropStand propStand = propObj.GetComponent<PropStand>();
        propStand.SetData(propsID, propsNum);
    }

    public void AnimNormal() {
        CatAni.loop = true;
        CatAni.AnimationName = "zhaocaimao_stop";
    }

    /// <summary>
    /// The run animation plays once. `CompleteCallBack` unsubscribes itself and switches back to
    /// the looping idle animation.
    /// </summary>
    public void AnimPlay() {
        CatAni.loop = false;
        CatAni.AnimationName = "zhaocaimao_run";
        CatAni.state.Complete += CompleteCallBack;
    }

    public void CompleteCallBack(Spine.AnimationState state, int trackIndex, int loopCount) {
        CatAni.state.Complete -= CompleteCallBack;
        AnimNormal();
    }
    /// <summary>
    /// Releases the asset name registered in `Init`.
    /// </summary>
    void OnDestroy() {
        if (showPropCoroutine != null) {
            StopCoroutine(showPropCoroutine);
        }
        StopCoroutine("WaitOneFrame");
        StopCoroutine("WaitSameTime");
        AssetResources.instance.RemoveUseAsseteName(_name);
    }
}
