/*
 * Shows a month card welcome panel. The static AddNewMonthCardBoard loads and spawns the prefab,
 * then InitWithCardIndex picks the title and card sprites and stores the inherited confirm
 * callback; ClickSure runs the base handling and then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMonthCardBoard : NewFunctionPanel {
	public Image titleImage;
	public Image cardImage;
	public Sprite[] titleSprites;
	public Sprite[] cardSprites;
	private int cardIndex = -1;
	public static void AddNewMonthCardBoard(int cardIndex_,GuidePanelClickSure clickSureCallBack_){
		GameObject obj0 = Resources.Load("Prefabs/MonthCard/NewMonthCard") as GameObject;
		// Spawned without a parent, so the local values set next are world values.
		GameObject obj1 = (GameObject)GameObject.Instantiate(obj0);
		obj1.transform.localScale = Vector3.one;
		obj1.transform.localPosition = Vector3.zero;
		obj1.transform.localEulerAngles = Vector3.zero;
		obj1.GetComponent<NewMonthCardBoard>().InitWithCardIndex(cardIndex_,clickSureCallBack_);
	}
	public void InitWithCardIndex(int cardIndex_,GuidePanelClickSure clickSureCallBack_){
		clickSureCallBack = clickSureCallBack_;
		this.cardIndex = cardIndex_;
		// cardIndex is 1-based: card 1 uses element 0 of each sprite array.
		titleImage.sprite = titleSprites [cardIndex - 1];
		cardImage.sprite = cardSprites [cardIndex - 1];
		// Raises the card image by one unit on each call.
		cardImage.rectTransform.localPosition = cardImage.rectTransform.localPosition + new Vector3 (0, 1f, 0);
	}
	public override void ClickSure ()
	{
		base.ClickSure ();
		Destroy(gameObject);
	}
}
