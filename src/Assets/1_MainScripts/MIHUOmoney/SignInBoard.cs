/*
 * Runs the daily sign-in panel. On Start, SignInBoard draws from the SignDataManager singleton's
 * current data, subscribes to its refresh, change, cumulative and reward events, and asks it for
 * fresh data; OnDestroy removes those subscriptions. Day cells and cumulative reward cells are
 * pooled SignInCell objects: the pools only grow, and cells are reused or hidden as the lists
 * change. Each cell sends clicks back to the board, which either signs the day at once or opens
 * SignRepairBoard. That board checks the diamond cost and calls back through its sureRepair
 * delegate, wired in Start, to ask the manager for the repair.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using System.Collections.Generic;

public class SignInBoard : MonoBehaviour
{
	
	
	//date
	public ArrayList list; //预留物品
	/// <summary>
	/// Pooled day cells, matched by index to playerData.dataList; the pool never shrinks, and
	/// surplus cells are only hidden.
	/// </summary>
	IList<SignInCell> signCells; //签到格子们
	/// <summary>
	/// Pooled cumulative reward cells, matched by index to the list returned by
	/// cumulativeData.GetDataParse, with the same grow-and-hide rule.
	/// </summary>
	IList<SignInCell> cumulativeCells; //累计奖励格子们

	
	//sign
	public GameObject signCellPrefab; //格子预设
	public Transform cellParent; //格子父级物体
	public Button cumulativeButton; //累计按钮
	public Text cumulativeButtonText; //累计按钮文字描述
	public Text cumulativeButtonText1; //累计按钮文字描述
	public Transform cumulativeRewardCellParent; //累计奖励格子父级物体
	/// <summary>
	/// Indexed by the integer value of a cell's SignState in SignInCell.ChangeState, so it needs
	/// entries at the repair and enable state values.
	/// </summary>
	public Sprite[] signInnerSprite; //签到物体内部背景
	public GridLayoutGroup layoutGroup; //格子布局的布局组件
	public Text cardRepairLabel; //卡片补签显示字符
	public Text cardRepairTimesLabel; //卡片补签次数显示字符
	/// <summary>
	/// Indexed by playerData.playerCardType, so it needs an entry for every card type; NowValue and
	/// MaxValue in each entry are replaced with used and allowed repair counts.
	/// </summary>
	public	string[] cardRepairLabelString; //卡片补签显示字符总长
	public string[] cardRepairLabelTimesString;
	public Image monthTenPlace; //月份的十位数标志 
	public Image monthUnitsPlace; //月份的个位数标志
	public Image monthDesclabel; //月份的描述标志
	/// <summary>
	/// Indexed by one decimal digit of the month, so it needs entries 0 through 9 (month 10 uses
	/// digit 0 for its units place).
	/// </summary>
	public Sprite[] monthNumber; //月份的数字标志
	
	//other
	public RectTransform tipsBoard; //说明界面
	public Text cumulativeLabel; //累计文字Label
	/// <summary>
	/// Template in which NowValue becomes completeSignDay and MaxValue becomes NeedSignDay.
	/// </summary>
	public string cumulativeLabelString;//累计显示字符
	public SignRepairBoard repairBoard; //补签板
	/// <summary>
	/// Applied only to newly created cumulative cells, so they draw at 80% of a day cell's size.
	/// </summary>
	private static Vector3 CumulativeCellScale = new Vector3(0.8f,0.8f,1);

	void Awake()
	{
		//数据初始化
		signCells = new List<SignInCell>();
		cumulativeCells = new List<SignInCell>();
	}
	
	/// <summary>
	/// The repair callback is set before anything can open the repair board. The first draw uses
	/// whatever data the manager already holds. The subscriptions come before GetSignData so that
	/// the manager's reply, if raised through these events, reaches this board.
	/// </summary>
	void Start()
	{

		//键盘注册
		KeyManager.GetInstance().PushEscapeDelegate(Over);

		//注册补签板信任回调
		repairBoard.sureRepair = SureRepair;
		
		
		//数据初始化刷新
		SignDataRefresh (SignDataManager.GetInstance ());
		SignCumulativeRewardChage (SignDataManager.GetInstance ());
		
		//数据变化回调函数注册
		SignDataManager.GetInstance ().dataRefresh += SignDataRefresh;
		SignDataManager.GetInstance ().dataChange += SignDataChage;
		SignDataManager.GetInstance ().cumulativeSignRefresh += SignCumulativeRewardChage;
		SignDataManager.GetInstance ().onReward += OnReward;
		
		//获取签到数据
		SignDataManager.GetInstance().GetSignData();
		TalkDataManager.getInstance ().EventWithLevelAndRole(TalkDataManager.ShowSign);
	}
	
	
	/// <summary>
	/// Used as the Escape handler and as a close action; Destroy triggers OnDestroy, which removes
	/// every registration made in Start.
	/// </summary>
	public void Over()
	{
		MainMap_Change.changeInstance.bigmapminyesorno = false;
		TalkDataManager.getInstance ().EventWithLevel (TalkDataManager.ShowSignClose);
		Destroy(gameObject);
		AssetResources.instance.RemoveUseAsseteName ("common/SignInPrefab");
	}
	
	/// <summary>
	/// Mirrors Start; without it the long-lived manager singleton and KeyManager would keep
	/// delegates pointing at this destroyed board.
	/// </summary>
	void OnDestroy()
	{
		//数据变化回调函数注销
		SignDataManager.GetInstance ().dataRefresh -= SignDataRefresh;
		SignDataManager.GetInstance ().dataChange -= SignDataChage;
		SignDataManager.GetInstance ().cumulativeSignRefresh -=  SignCumulativeRewardChage;
		SignDataManager.GetInstance ().onReward -= OnReward;
		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide,(int)GuideObjectTag.Mibao_Stamina_CloseSign);
		//键盘注销
		KeyManager.GetInstance().PopEscapeDelegate(Over);
		WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(null,false);
	}
	
	
	//刷新签到数据
	public void SignDataRefresh(GameDataManagerBase dataManager)
	{
		// Walks up to the larger of the data count and the pool size. For example, with 31 entries
		// and 28 pooled cells, indices 0–27 are re-initialised and 28–30 are created; a later list
		// of 30 hides index 30.
		int playerCellCount = SignDataManager.GetInstance().playerData.dataList.Count;

		int uiCellCount = signCells.Count;
		for (int i = 0; i < Mathf.Max(SignDataManager.GetInstance().playerData.dataList.Count, signCells.Count); i++) {
			//更新UI格子数
			if (i >= playerCellCount){
				signCells[i].gameObject.SetActive(false);
				continue;
			}
			if (i >= uiCellCount){
				// CreateSignCell already calls Init, so new cells need no second Init here.
				SignInCell cell = CreateSignCell(SignDataManager.GetInstance().playerData.dataList[i],cellParent);
				signCells.Add(cell);
				cell.gameObject.SetActive(true);
				continue;
			}
			//更新显示的数据
			signCells[i].Init(SignDataManager.GetInstance().playerData.dataList[i],signInnerSprite);
			signCells[i].gameObject.SetActive(true);
		}
		// Runs after the cell loop, so the grid height, repair text and month badge always match
		// the list just drawn.
		SetLayoutGroupSize ();
		SetRepairtlLabelString ();

		SetMonthLabelString ();
	}
	
	//接收到数据变化后的调用函数
	public void SignDataChage(GameDataManagerBase dataManager, object[] changeValue)
	{
		//全部查找签到天数，然后进行初始化
		for (int i = 0; i < signCells.Count; i++) 
		{
			// changeValue[0] must be a SignPlayerDataCell; every pooled cell whose Day matches it
			// is re-initialised, including hidden ones.
			if (signCells[i].GetData().dataCell.Day == ((SignPlayerDataCell)changeValue[0]).dataCell.Day)
			{
				signCells[i].Init((SignPlayerDataCell)changeValue[0],signInnerSprite);
			}
		}
	}
	
	//刷新累计奖励的显示
	public void SignCumulativeRewardChage(SignDataManager dataManager)
	{
		// With no rewards, the existing cumulative cells are only made visible, with their old
		// data; the button and label below keep their previous state.
		if (SignDataManager.GetInstance ().playerData.cumulativeData.rewards == null)
		{
			for (int i = 0; i <  cumulativeCells.Count; i++) 
			{
				cumulativeCells[i].gameObject.SetActive(true);
			}
			return;
		}
		List<SignPlayerDataCell> cells = SignDataManager.GetInstance ().playerData.cumulativeData.GetDataParse ();

		// Same grow, reuse and hide walk as in SignDataRefresh, applied to the cumulative list.
		for (int i = 0; i < Mathf.Max(cells.Count, cumulativeCells.Count); i++) 
		{
			//更新UI格子数
			if (i >= cells.Count){
				cumulativeCells[i].gameObject.SetActive(false);
				continue;
			}

			if (i >= cumulativeCells.Count){
				SignInCell cell = CreateSignCell(cells[i],cumulativeRewardCellParent);
				cell.transform.localScale = CumulativeCellScale;
				cumulativeCells.Add(cell);
				cell.gameObject.SetActive(true);
				continue;
			}
			
			//更新显示的数据
			cumulativeCells[i].Init(cells[i],signInnerSprite);
			cumulativeCells[i].gameObject.SetActive(true);
		}
		//是否有领取按钮啊~~~
		if (SignDataManager.GetInstance ().playerData.cumulativeData.completeSignDay
		    >= SignDataManager.GetInstance ().playerData.cumulativeData.NeedSignDay)
		{
			//可领取奖励
			cumulativeButton.interactable = true;
			// Reached when completeSignDay is at least NeedSignDay, for example 7 of 7;
			// cumulativeButtonText shows while claiming is possible, and cumulativeButtonText1
			// shows otherwise.
			cumulativeButtonText.gameObject.SetActive(true);
			cumulativeButtonText1.gameObject.SetActive(false);
		}
		else
		{
			cumulativeButton.interactable = false;
			cumulativeButtonText.gameObject.SetActive(false);
			cumulativeButtonText1.gameObject.SetActive(true);
		}
		//替换字符
		string str = cumulativeLabelString.Replace ("NowValue", SignDataManager.GetInstance ().playerData.cumulativeData.completeSignDay.ToString ());
		str = str.Replace ("MaxValue", SignDataManager.GetInstance ().playerData.cumulativeData.NeedSignDay.ToString ());
		cumulativeLabel.text = str;
	}

	//设置格子布局器的大小
	public void SetLayoutGroupSize()
	{
		//大小的设置是和格子的行数有关，view的RectTransform的大小是和UI格子的数量有关
		int line = (int)System.Math.Ceiling((double)SignDataManager.GetInstance().playerData.dataList.Count/(double)layoutGroup.constraintCount);
		// Rows = ceil(count / constraintCount). For example, 31 days with 7 columns gives 5 rows,
		// so height = 5 × (cellSize.y + spacing.y) + top and bottom padding.
		float sizeHeight = line * (layoutGroup.cellSize.y + layoutGroup.spacing.y) + layoutGroup.padding.top + layoutGroup.padding.bottom;
		
		// Only the vertical size is set, relative to the current anchors; the width is left to the
		// existing layout.
		layoutGroup.transform.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, sizeHeight);

	}

	//根据数据初始化补签按钮显示字符串
	public void SetRepairtlLabelString()
	{
		int type = SignDataManager.GetInstance ().playerData.playerCardType;
		int nowTimes = SignDataManager.GetInstance ().playerData.playerRepairTimes;
		// The allowed repair count comes from config for the player's card type, while nowTimes is
		// the count already used.
		int maxTimes = SignDataManager.GetInstance ().configData.GetCardRepairTimes (type);
		// type is used directly as an array index for both label arrays, so a card type outside
		// their length throws.
		string labelStr = cardRepairLabelString [type];
		labelStr = labelStr.Replace ("NowValue", nowTimes.ToString());
		labelStr = labelStr.Replace ("MaxValue", maxTimes.ToString());
		cardRepairLabel.text = labelStr;
		
		string repairTimeslabelStr = cardRepairLabelTimesString [type];
		repairTimeslabelStr = repairTimeslabelStr.Replace ("NowValue", nowTimes.ToString());
		repairTimeslabelStr = repairTimeslabelStr.Replace ("MaxValue", maxTimes.ToString());
		cardRepairTimesLabel.text = repairTimeslabelStr;
	}

	//初始化月份标志
	public void SetMonthLabelString()
	{
		//日期初始化
		System.DateTime nowDate = SignDataManager.GetInstance ().playerData.nowDate;
		// Months 10–12 use two digit sprites, for example 11 gives monthNumber[1] twice; months
		// 1–9 hide the tens image and use one digit.
		if (nowDate.Month >= 10) {
			//10 - 12 两位数月份
			monthTenPlace.gameObject.SetActive(true);
			monthTenPlace.sprite = monthNumber[nowDate.Month / 10];
			monthUnitsPlace.sprite = monthNumber[nowDate.Month % 10];
			
			monthTenPlace.SetNativeSize ();
			monthUnitsPlace.SetNativeSize ();
			
			// TM is the combined preferred width of the digits and the description. The first
			// piece starts at −TM/2, and each following piece is placed at the previous x plus its
			// width.
			float TM = monthTenPlace.preferredWidth + monthUnitsPlace.preferredWidth
				+ monthDesclabel.preferredWidth;
			monthTenPlace.rectTransform.localPosition = new Vector3 (TM * -0.5f, monthTenPlace.rectTransform.localPosition.y,
			                                                         monthTenPlace.rectTransform.localPosition.z);
			monthUnitsPlace.rectTransform.localPosition = new Vector3 (monthTenPlace.rectTransform.localPosition.x + monthTenPlace.preferredWidth, monthUnitsPlace.rectTransform.localPosition.y,
			                                                           monthUnitsPlace.rectTransform.localPosition.z);
		} else {
			//一位数月份
			monthTenPlace.gameObject.SetActive(false);
			monthUnitsPlace.sprite = monthNumber[nowDate.Month % 10];
			monthUnitsPlace.SetNativeSize ();
			
			float TM = monthUnitsPlace.preferredWidth
				+ monthDesclabel.preferredWidth;
			monthUnitsPlace.rectTransform.localPosition = new Vector3 (TM * -0.5f, monthTenPlace.rectTransform.localPosition.y,
			                                                         monthTenPlace.rectTransform.localPosition.z);
		}
		// In both branches the description sits immediately after the units digit.
		monthDesclabel.rectTransform.localPosition = new Vector3 (monthUnitsPlace.rectTransform.localPosition.x + monthUnitsPlace.preferredWidth, monthDesclabel.rectTransform.localPosition.y,
		                                                           monthDesclabel.rectTransform.localPosition.z);
	}

	
	//创建格子的函数
	public SignInCell CreateSignCell(SignPlayerDataCell dataCell, Transform cellParent_)
	{
		//生成预设
		GameObject cellPrefab = (GameObject)Instantiate(signCellPrefab);
		// The position and scale are reset after parenting so that each new cell starts at unit
		// scale and zero local offset under its parent.
		cellPrefab.transform.SetParent (cellParent_);
		cellPrefab.transform.localScale = Vector3.one;
		cellPrefab.transform.localPosition = Vector3.zero;
		SignInCell cell = cellPrefab.GetComponent<SignInCell>();
		cell.Init(dataCell,signInnerSprite);
		//添加点击后的事件
		cell.onCilckCallback = OnClickCell;
		return cell;
	}
	
	public void OnClickCell(SignInCell cell)
	{
		SignPlayerDataCell playerDataCell = cell.GetData ();
		// Cells with no data ignore clicks; only repair and enable states lead to any action.
		if (playerDataCell == null)	return;

		//只有可以点击的才能点击
		if (playerDataCell.state != SignPlayerDataCell.SignState.SignStateRepair
		    && playerDataCell.state != SignPlayerDataCell.SignState.SignStateEnable) {
			return;
		}

		//点了之后显示补签的板
		if (playerDataCell.state == SignPlayerDataCell.SignState.SignStateRepair) {
			// A repairable day sends nothing yet; the request is sent only after the repair board
			// confirms through SureRepair.
			ShowRepairBoard(playerDataCell);
		} else if (playerDataCell.state == SignPlayerDataCell.SignState.SignStateEnable) {
			//发送点击签到的消息
			SignDataManager.GetInstance().SignOneDay(playerDataCell.dataCell.Day);
		}
	}
	
	//签到操作,点击补签按钮
	public void ShowRepairBoard(SignPlayerDataCell dataCell)
	{
		repairBoard.ShowWithDataCell (dataCell);
	}
	
	//补签签到操作操作
	public void SureRepair(SignPlayerDataCell dataCell)
	{
		//发送点击补签操作
		SignDataManager.GetInstance ().SignBeforeOneDay (dataCell.dataCell.Day);
	}
	
	//弹出说明界面
	public void ShowTipsBoard()
	{
		tipsBoard.gameObject.SetActive (true);
	}
	
	//弹出vip月卡购买界面
	public void ShowMonthBuy()
	{
		// The parent object's name is passed to the shop as the caller's name.
		VipShopMain.OpenShopPanel (transform.parent.gameObject.name, WelroTro.Data.Shop.ShopType.Type_Monthly);
	}

	//点击领取操作后弹出领取的内容
	public void OnReward(List<AwardData> awardList)
	{
		// The award display is shown under this board's transform.
		AwardManager.GetInstance ().ShowAward (awardList,transform);
	}
	
	//限定奖励的领取
	public void GetCumulativeReward()
	{
		// This call sends only the request; the board updates only through the events subscribed
		// in Start.
		SignDataManager.GetInstance ().GetCumulativeReward ();
	}
}

/// <summary>
/// 签到单元格格子类
/// </summary>
public class SignInCell : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Set only by Init. ChangeWithData and ChangeState read it without a null check, so Init must
	/// run before either.
	/// </summary>
	private SignPlayerDataCell data;
	public ActivityRechargeRewardCell showIconCell;
	
	//background圆月亮1， InnerBackground方月亮2
	public Image background;
	public Image InnerBackground;
	private Sprite[] innerBgSprites;
	
	public GameObject signBeofreEnableMark; //签到空缺的标记物体
	public GameObject signCompleteMark; //已镜完成的标记
	public SignInCellOnClick onCilckCallback;
	/// <summary>
	/// Extra background width passed to the reward icon cell before each of its Init calls.
	/// </summary>
	private static float numberBackGroundAddWidth = 36;
	/// <summary>
	/// Grey tint for completed or time-expired days.
	/// </summary>
	private static Color completeColor = new Color(0.55f, 0.55f, 0.55f, 1f);
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (onCilckCallback != null) {
			//点击这个显示签到按钮和详细数据..
			onCilckCallback(this);
		}
	}
	
	//初始化UI内容
	public void Init(SignPlayerDataCell data_, Sprite[] innerBgSprites_)
	{
		// The sprite array is kept because ChangeState indexes it by state.
		innerBgSprites = innerBgSprites_;
		//ui初始化
		data = data_;
		//直接刷新显示
		ChangeWithData ();
	}
	
	//返回内容
	public SignPlayerDataCell GetData()
	{
		return data;
	}
	
	//数据变化的刷新数据
	public void ChangeWithData()
	{
		//刷新数据
		showIconCell.backGroundWidthAdd = numberBackGroundAddWidth; //背景熬制
		// Shows the reward icon and count for the day, then ChangeState applies the marks and
		// tint.
		showIconCell.Init (data.dataCell.rewardPropID, data.dataCell.rewardPropNumber);
		ChangeState ();
	}

	//数据变化的刷新状态
	public void ChangeState(){
		//背景
		//特殊签到的背景（候补签到，待签到）
		if (data.state == SignPlayerDataCell.SignState.SignStateRepair
		    || data.state == SignPlayerDataCell.SignState.SignStateEnable) {
			InnerBackground.gameObject.SetActive(true);
			// The state's integer value picks the inner background sprite; only the repair and
			// enable states reach this line.
			InnerBackground.sprite = innerBgSprites[(int)data.state];
		} else {
			InnerBackground.gameObject.SetActive(false);
		}
		//补签空缺的标记
		if (data.state==SignPlayerDataCell.SignState.SignStateRepair) {
			signBeofreEnableMark.gameObject.SetActive(true);
		}
		else {
			signBeofreEnableMark.gameObject.SetActive(false);
		}
		
		//完成签到的标记
		if (data.state == SignPlayerDataCell.SignState.SignStateComplete) {
			signCompleteMark.gameObject.SetActive(true);
		}
		else{
			signCompleteMark.gameObject.SetActive(false);
		}
		
		//不是可点击的时候。。把颜色全部变灰
		if (data.state == SignPlayerDataCell.SignState.SignStateComplete
		    || data.state == SignPlayerDataCell.SignState.SignStateTimeUnable){
			// Background, icon and inner background are tinted together, so a state change always
			// resets all three.
			background.color = completeColor;
			showIconCell.Icon.color = completeColor;
			InnerBackground.color = completeColor;
		}else{
			background.color = Color.white;
			showIconCell.Icon.color = Color.white;
			InnerBackground.color = Color.white;
		}

	}

	//点击的代理事件
	public delegate void SignInCellOnClick(SignInCell cell);
}

/// <summary>
/// 补签板的
/// </summary>
public class SignRepairBoard : MonoBehaviour
{
	public ActivityRechargeRewardCell showIconCell;
	public Text repairTimesLabel;
	public string repairTimesLabelString;
	public Text repairDiamondsLabel;
	public string repairDiamondsLabelString;
	/// <summary>
	/// Set by SignInBoard.Start to SignInBoard.SureRepair; called with the stored data cell when a
	/// repair is confirmed.
	/// </summary>
	public SignRepair sureRepair;

	private SignPlayerDataCell dataCell;
	
	//根据数节点来设置界面
	public void ShowWithDataCell(SignPlayerDataCell dataCell_)
	{
		dataCell = dataCell_;
		gameObject.SetActive (true);
		//刷新补签显示奖励的界面
		showIconCell.backGroundWidthAdd = 36;
		showIconCell.Init (dataCell.dataCell.rewardPropID, dataCell.dataCell.rewardPropNumber);
		
		//刷新补签次数，补签钻石数量的显示
		ShowRepairInfo ();
	}

	//	设置当前卡片可补签次数，补签需要支付的钻石数量
	public void ShowRepairInfo(){
		//补签时不刷新次数，只有成功补签才能刷新
		int repairNowTimes = SignDataManager.GetInstance ().playerData.playerRepairTimes;
		int repairMaxTimes = SignDataManager.GetInstance ().configData.GetCardRepairTimes (SignDataManager.GetInstance ().playerData.playerCardType);
		
		// The price is for the next repair: with 2 repairs already used, it looks up the cost of
		// the 3rd.
		int repairDiamonds = SignDataManager.GetInstance ().configData.GetCardRepairDiamond (SignDataManager.GetInstance ().playerData.playerCardType, repairNowTimes+1);
		
		string timesLabelStr = repairTimesLabelString.Replace ("NowValue", repairNowTimes.ToString ());
		timesLabelStr = timesLabelStr.Replace ("MaxValue", repairMaxTimes.ToString ());
		repairTimesLabel.text = timesLabelStr;
		
		string diamondsLabelString = repairDiamondsLabelString.Replace ("NowValue", repairDiamonds.ToString ());
		repairDiamondsLabel.text = diamondsLabelString;
	}
	
	public void ClickClose()
	{
		gameObject.SetActive (false);
	}
	
	//检查补签条件
	public void CheckRepair(){
		int repairNowTimes = SignDataManager.GetInstance ().playerData.playerRepairTimes;
		int repairDiamonds = SignDataManager.GetInstance ().configData.GetCardRepairDiamond (SignDataManager.GetInstance ().playerData.playerCardType, repairNowTimes+1);

		//检查钻石
		if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds < repairDiamonds) {
			//弹出购买钻石的界面
			VipShopMain.OpenShopPanel (transform.parent.parent.gameObject.name, WelroTro.Data.Shop.ShopType.Type_Diamond);
			// When diamonds are short, the diamond shop opens and the board stays open; no repair
			// request is sent.
			return;
		}

		CallSureRepair ();
	}

	//确定补签
	public void CallSureRepair()
	{
		if (sureRepair != null) {
			sureRepair (dataCell);
		}
		
		// The board hides after confirming, whether or not a callback was set.
		gameObject.SetActive (false);
	}

	//补签签到的代理
	public delegate void SignRepair(SignPlayerDataCell dataCell);
}
