/*
 * Presents a list of rewards one at a time, alternating between two cells while two Spine light
 * animations play in, loop and fade out. InitWithData must run before Start, because Start calls
 * NextAward at once and NextAward reads dataList. Each NextAward advances the index. Once it
 * passes the end, CloseBoard sets the animator's state to 1, and RemoveThisBoard later destroys
 * the board.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class AwardTipAnimation : MonoBehaviour
{
	public SkeletonAnimation lightBg;
	public SkeletonAnimation lightAdd;
	public AwardTipAnimationCell[] awardCells;
	public Animator animator;
	/// <summary>
	/// Starts at -1 so the first NextAward moves it to 0.
	/// </summary>
	private int NowAwardIndex = -1;
	private int NowShowAwardCell;
    private List<AwardData> dataList;

    public void InitWithData(List<AwardData> list)
    {
        dataList = list;
        NowAwardIndex = -1;
    }

    // Use this for initialization
    void Start ()
	{
		
		lightBg.AnimationName = "light_in";
		lightBg.state.Complete += CompleteBackGroundDelegate;
		
		lightAdd.AnimationName = "light_in";
		lightAdd.state.Complete += CompleteAwardCellDelegate;
		
		NextAward();
    }

    public void CompleteBackGroundDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
		if (state.ToString().Equals("light_in"))
		{
			lightBg.AnimationName = "light_stop";
		}
    }

    public void CompleteAwardCellDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {

		if (state.ToString().Equals("light_in"))
		{
			lightAdd.AnimationName = "light_stop";
		}
    }
	
	//作为奖品隐藏动画事件
	public void LightAddHidden()
	{
		
		lightAdd.AnimationName = "light_xiaoshi";
		lightAdd.Reset();
		if(NowAwardIndex == dataList.Count -1)
		{
			lightBg.AnimationName = "light_xiaoshi";
		}
	} 
	
	//作为奖品入场动画事件
	public void NextAward()
	{
		NowAwardIndex++;
		if(NowAwardIndex>=dataList.Count)
		{
			CloseBoard();
			return;
		}
		
		// Flips between cell 0 and cell 1; since this starts at 0, the first reward goes to cell
		// 1.
		NowShowAwardCell = NowShowAwardCell ==1 ? 0:1;
        AwardData data = dataList[NowAwardIndex];
		awardCells[NowShowAwardCell].ShowWithData(data,this);

		
		lightAdd.AnimationName = "light_in";
		lightAdd.Reset();
    }

	public void CloseBoard()
	{
		animator.SetInteger("state",1);
	}
	
	public void RemoveThisBoard()
	{
		Destroy(gameObject);

        GuideTriggerManager.instance.CheckListTrigger();
    }
}
