/*
 * Slides a page strip horizontally. The left and right buttons change nowIndex, MoveToIndex sets a
 * target x, and Update eases the transform toward it every frame. The buttons also tell ActiveUI
 * which reward card to reposition.
 */
using UnityEngine;

public class ActivePatch :MonoBehaviour{


    public ActiveUI activeui;
    public float Changescreen;
    float smooth = 6f;
    public int nowIndex = 1;
    public bool moveOver = true;
     public Vector3 nowTargetPos = new Vector3(170,0,0);

	void Start () {
	
	}
	
	void Update () {


        UpDatePostion();
	}

    void UpDatePostion()
    {
        if (moveOver)
        {
            return;
        }
      // The lerp factor deltaTime * 6 closes about a tenth of the remaining gap per frame at 60
      // fps, so the strip approaches the target without overshooting.
      transform.localPosition=Vector3.Lerp(transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
    }

    public void MoveToIndex(int newIndex)
    {
        if (nowIndex == newIndex)
        {
            return;
        }
        nowIndex = newIndex;
        
        // Each page is 160 units; for example, index 0 targets x = 170 and index 2 targets x =
        // -150.
        nowTargetPos = new Vector3(170- 160* nowIndex, 0, 0);
       
        moveOver = false;
    }

    public void ClickLeftPageButton()
    {
        MoveToIndex(nowIndex - 1);
        // nowIndex has already been updated by MoveToIndex, so these calls use the new page.
        activeui.ActiveRewardAnimatior( nowIndex+1, true);
        activeui.ActiveRewardAnimatior( nowIndex + 2, false);

        activeui.ActiveTransformreward(nowIndex, false);
     
    }


    public void ClickRightPageButton()
    {
        MoveToIndex(nowIndex + 1);
        activeui.ActiveRewardAnimatior( nowIndex + 1, true);
        activeui.ActiveRewardAnimatior(nowIndex , false);

      activeui.ActiveTransformreward(nowIndex , true);


    }
}
