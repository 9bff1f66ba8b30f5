/*
 * Shows one story line beside a character image and types the text out one character at a time.
 * ShowWithDataCell resets the typing state, places and flips the image, then measures the text to
 * choose the label's position. Update reveals a character each time labelOutTimeInterval seconds
 * have built up. StoryOver shows the full line at once and sets isStoryOver, which StoryBoard
 * reads to decide whether a tap skips typing or moves on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryBoardCell : MonoBehaviour {
	public static float labelOutTimeInterval = 0.1f;
	public static Vector3 defultStoryImagePositionLeft=new Vector3(-393.14f,0,0);
	public static Vector3 defultStoryImagePositionRight=new Vector3(393.14f,0,0);
	public static float defultTextPositionLeftX=-95;
	public static float defultTextPositionRightX=-350;
	public static Vector2 defaultTextSize=new Vector2(452,300);
	public static float line1LabelPositionY = 22;
	public static float line2LabelPositionY = 46;
	public static float line3LabelPositionY = 70;
	public Text messageLabel;
	public Image storyImage;
	private StoryDataCell dataCell;
	private int messageNowIndex = 0;
	[HideInInspector] public bool isStoryOver=false;
	private float labelOutTime = 0f;
	private Sprite GetStorySprite(string imageName){
		return Resources.Load<Sprite>("UI/GuideImage/"+imageName);
	}
	public void ShowWithDataCell (StoryDataCell dataCell_)
	{
		this.isStoryOver = false;
		this.dataCell = dataCell_;
		CheckImageShowStatue();
		this.messageNowIndex = 0;
		this.labelOutTime = 0;
		// A cell with no text counts as finished at once.
		if (dataCell.storyText.Length == 0) {
			StoryOver();		
		}
		CheckTextSize();
	}
	public void CheckTextSize(){
		Vector2 textSize=defaultTextSize;
		// A nonzero storyTextFixPositionX widens the text box by that amount.
		if(dataCell.storyTextFixPositionX!=0){
			textSize+=new Vector2(dataCell.storyTextFixPositionX,0);
		}
		// Full text is set only to measure preferredWidth, then cleared so typing starts from
		// empty.
		messageLabel.text=dataCell.storyText;
		float fItWidth=messageLabel.preferredWidth;
		messageLabel.text=string.Empty;
		float textPositionX=defultTextPositionLeftX;

		if(dataCell.imageSide==StoryDataCell.StoryImageSide.StoryImageSideLeft){
			 // On the left the box moves by the same fix offset that widened it.
			 textPositionX = defultTextPositionLeftX-dataCell.storyTextFixPositionX;
		}else{
			 textPositionX = defultTextPositionRightX;
		}
		// Estimated line count from the measured width: 600 in a 452 wide box gives 2 lines.
		int lineNum=(int)System.Math.Ceiling((double)(fItWidth/textSize.x));
		if(lineNum==1){
			// A single line is centred in the box: left side, no fix and width 200 give -95 + 226
			// - 100 = 31.
			messageLabel.transform.localPosition=new Vector3(textPositionX+textSize.x*0.5f-fItWidth*0.5f,line1LabelPositionY,0);
		}else if(lineNum==2){
			messageLabel.transform.localPosition=new Vector3(textPositionX,line2LabelPositionY,0);
		}else{
			// Three or more lines share the highest position; more than three only log a warning.
			messageLabel.transform.localPosition=new Vector3(textPositionX,line3LabelPositionY,0);
			if(lineNum>3){
				Debuger.LogWarning("剧情文字过长");
			}
		}
		messageLabel.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, textSize.x);
	}

	private void CheckImageShowStatue(){
		storyImage.sprite = GetStorySprite (dataCell.storyImage);
		storyImage.SetNativeSize ();
		if (dataCell.imageSide == StoryDataCell.StoryImageSide.StoryImageSideLeft) {
			// Pivot is the bottom corner picked by side and by whether imageScaleX is 1.
			if(dataCell.imageScaleX==1){
				storyImage.rectTransform.pivot=new Vector2(0,0);
			}else{
				storyImage.rectTransform.pivot=new Vector2(1,0);
			}
			// The side's default spot, shifted by the cell's fix offset and dropped 93 units.
			storyImage.transform.localPosition = defultStoryImagePositionLeft+new Vector3(dataCell.storyImageFixPositionX,-93,0);
		} else {
			if(dataCell.imageScaleX==1){
				storyImage.rectTransform.pivot=new Vector2(1,0);
			}else{
				storyImage.rectTransform.pivot=new Vector2(0,0);
			}
			storyImage.transform.localPosition = defultStoryImagePositionRight+new Vector3(dataCell.storyImageFixPositionX,-93,0);
		}
		// imageScaleX also scales the image horizontally.
		storyImage.transform.localScale=new Vector3(dataCell.imageScaleX,1,1);
	}

	public void StoryOver(){
		if (messageLabel != null) {
			messageLabel.text = dataCell.storyText;
		}
		isStoryOver = true;
	}
	void Update ()
	{
		if (isStoryOver == false) {
			//剧情语句播放完毕
			if (messageNowIndex >= dataCell.storyText.Length) {
				// After the last character the line counts as finished, which lets a tap move on.
				StoryOver();
				return;
			}
			//开始计时
			labelOutTime += Time.deltaTime;
			//间隔是否达到标准
			if (labelOutTime >= labelOutTimeInterval) {
				// Subtracting the interval keeps any leftover time, and one character is added per
				// frame at most, so 20 characters take about 2 seconds.
				labelOutTime -= labelOutTimeInterval;
				messageNowIndex++;
				messageLabel.text = dataCell.storyText.Substring (0, messageNowIndex);
			}
		}
	}
}
