using UnityEngine;

public class POISON : MonoBehaviour 
{
	public NewCheckpointDialog  newcheckpositions;		//关卡目标窗口
	public GameObject ShousiParent;  //手势引导
	private void Start ()  // Use this for initialization
	{
		
	}
	
	void Update ()   // Update is called once per frame
	{
	
	}


    /// <summary>
    /// Starting from the target window also hides the gesture guide.
    /// </summary>
    public void StartGame()  //目标窗口的开始游戏
    {
	    newcheckpositions.StartAnimation();
            ShousiParent.gameObject.SetActive(false);
    }

}
