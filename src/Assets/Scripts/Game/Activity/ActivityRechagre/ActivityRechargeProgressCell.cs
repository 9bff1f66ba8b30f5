/*
 * Drives one tier cell of a recharge activity: a progress bar, text labels with value
 * placeholders, a three-state claim button and a row of reward icons. SetProgressPercent clamps
 * the progress, fills the labels and bar, then picks the button state. ShowReward instantiates one
 * ActivityRechargeRewardCell per reward. Clicks are passed to clickCallBack with this cell, so the
 * owner decides what a claim does.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActivityRechargeProgressCell : MonoBehaviour {
    public delegate void ProgressCellClick(ActivityRechargeProgressCell clickCell);

    public ProgressCellClick clickCallBack;

    public GameObject rewardCellPrefabs;
    public RectTransform rewardCellParent;
    public Vector3 cellPositionRoot;
    public Vector3 cellPositionAdd;

    public Button clickButton;
    /// <summary>
    /// Each button state activates its True array and deactivates its False array. The arrays of
    /// the other states are left as they are.
    /// </summary>
    public GameObject[] activityTrueOnStatue0;
    public GameObject[] activityFalseOnStatue0;
    public GameObject[] activityTrueOnStatue1;
    public GameObject[] activityFalseOnStatue1;
    public GameObject[] activityTrueOnStatue2;
    public GameObject[] activityFalseOnStatue2;


    public float progressBarRootX;
    public float progressBarMaxX;
    public RectTransform progressBar;
    public RectTransform progressAnimation;


    public Text[] progressLabels;
    /// <summary>
    /// Parallel to progressLabels and at least as long. The words NowValue, MaxValue and LessValue
    /// are replaced with numbers.
    /// </summary>
    public string[] LabelString;

    public int CellID;
    

    public void SetProgressPercent(int now,int max,int state) {
        now = Mathf.Min(now, max);
        //change the label;
        for (int i = 0; i < progressLabels.Length; i++) {
            if (progressLabels[i] != null && LabelString[i] != null) {
                string rep = LabelString[i].Replace("NowValue", now.ToString());
                rep = rep.Replace("MaxValue", max.ToString());
                rep = rep.Replace("LessValue", (max-now).ToString());
                progressLabels[i].text = rep;
            }
        }
        //change the bar.

        float progressPercent = (float)now / (float)max;
        // Example: now 30, max 100, root 0 and max x 400 place the bar at 120. With max 0 the
        // float division yields a value that is not a finite number.
        float fillerProgress = progressBarRootX + (progressBarMaxX - progressBarRootX) * progressPercent;
        if (progressBar != null) {
            Vector3 barPosition = progressBar.localPosition;
            barPosition.x = fillerProgress;
            progressBar.localPosition = barPosition;
        }

        // State 1 means the tier is open. Below 100% it shows button state 0 and at full it shows
        // state 1. Any other state disables the button with state 2.
        if (state == 1) {
            if (progressPercent < 1.0f) {
                ChangeButtonState(0);
            } else {
                ChangeButtonState(1);
            }
        } else {
            ChangeButtonState(2);
        }
    }

    public void ChangeButtonState(int state) {
        if (state < 0 && state > 2) {
            return;
        }
        if (state == 0) {
            SetGameObjectsActive(activityTrueOnStatue0, activityFalseOnStatue0,true);
            clickButton.interactable = true;
        } else if (state == 1) {
            SetGameObjectsActive(activityTrueOnStatue1, activityFalseOnStatue1, true);
            clickButton.interactable = true;
        } else if (state == 2) {
            SetGameObjectsActive(activityTrueOnStatue2, activityFalseOnStatue2, true);
            clickButton.interactable = false;
        }
    }

    private void SetGameObjectsActive(GameObject[] setObjects, GameObject[] reverseObjects , bool isActive) {
        for (int i = 0; i < setObjects.Length; i++) {
            if (setObjects[i] != null) {
                setObjects[i].SetActive(isActive);
            }
        }

        for (int i = 0; i < reverseObjects.Length; i++) {
            if (reverseObjects[i] != null) {
                reverseObjects[i].SetActive(!isActive);
            }
        }
    }

    public void OnClick() {
        if (clickCallBack != null) {
            clickCallBack(this);
        }
    }

    public void ShowReward(List<RewardData> rewardDatas) {
        if (rewardDatas == null) {
            return;
        }
        for (int i = 0;i< rewardDatas.Count; i++) {
            CreateCell(rewardDatas[i].PropID, rewardDatas[i].PropNum, i);
        }
    }

    public void CreateCell(int PropID,int PropNum,int index) {
        // Cells already under rewardCellParent are kept, so a second ShowReward adds another row
        // at the same positions.
        GameObject tmp = Instantiate(rewardCellPrefabs) as GameObject;
        tmp.transform.SetParent(rewardCellParent);
        // Example: index 2 places the cell at cellPositionRoot + 2 * cellPositionAdd.
        tmp.transform.localPosition = cellPositionRoot + cellPositionAdd * index;
        ActivityRechargeRewardCell cell = tmp.GetComponent<ActivityRechargeRewardCell>();
        cell.Init(PropID, PropNum);
    }
}
