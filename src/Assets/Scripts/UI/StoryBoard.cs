/*
 * Plays a story made of cells, one at a time, through StoryBoardCell. A tap first completes a line
 * that is still typing, and the next tap shows the next cell. After the last cell it restores the
 * objects that the guide view hid, calls the finish callback and destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StoryBoard : MonoBehaviour,IPointerDownHandler {
	public delegate void StoryOverDelegate(StoryData storyData_);
	public StoryOverDelegate storyOverCallBack;
	/// <summary>
	/// Least time in milliseconds before a tap moves on; zero adds no wait.
	/// </summary>
	public static float CellLiveTimeMin = 0;
	private System.DateTime nowCellLiveTime;
	public StoryBoardCell storyCells;
	private StoryData storyData;
	private int nowStoryIndex = -1;
	void Awake ()
	{
		// Keeps the board alive across scene loads until the story ends.
		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization
	public void InitWithData (StoryData storyData_,StoryOverDelegate storyOverDelegate=null) {
		this.storyData = storyData_;
		this.storyOverCallBack = storyOverDelegate;
		GuideViewManager.instance.HiddenForStoryGuide ();

        // Starting at -1 makes the ToNextIndex call below show cell 0; an empty story completes at
        // once.
        this.nowStoryIndex = -1;
		ToNextIndex ();
	}
	private void ComplepteStory(){
		GuideViewManager.instance.ShowHiddenObjectForStoryGuide ();
		if (this.storyOverCallBack != null) {
			this.storyOverCallBack(storyData);
		}
		Destroy (this.gameObject);
	}
	public void OnPointerDown (PointerEventData eventData)
	{
		if (!storyCells.isStoryOver) {
			storyCells.StoryOver();
			return;
		}
		// Measured from when ToNextIndex showed the current cell.
		double timeSpan=(System.DateTime.Now - nowCellLiveTime).TotalMilliseconds;
		if (timeSpan < CellLiveTimeMin) {
			return;		
		}
		ToNextIndex ();
	}
	public void ToNextIndex(){
        nowStoryIndex++;
		if (nowStoryIndex >= storyData.dataCells.Count) {
			ComplepteStory();
			return;		
		}
		nowCellLiveTime = System.DateTime.Now;
         storyCells.ShowWithDataCell(storyData.dataCells[nowStoryIndex]);
	}
}
