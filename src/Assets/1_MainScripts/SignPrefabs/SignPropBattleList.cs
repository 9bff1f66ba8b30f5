/*
 * Loads prop rows for sign-in from Propstable.csv into a lazily created singleton. It looks them
 * up by ID and adds to a per-prop count. Each parsed line becomes a SignPropbattle whose fields
 * come from ';'-separated columns; PropSum is not read from the file and starts at 0.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 签到类
/// </summary>
public class SignPropbattle {
	//物品Id
	public int PropId;
	//物品的名称
	public string PropName;
	//物品的属性
	public int PropSystem;
	public int PropLimit;
	public int PropStyle;
	//物品的图片
	public string PropIcon;
	//物品的说明
	public string PropExplain;
	//物品的数量
	public int PropSum;
	public ArrayList SignPropList;


	public string GetSkillIcon() {
		// Returns the PropExplain of the singleton's entry with this PropId; it throws if no entry
		// matches.
		return SignPropBattleList.GetInstance().GetSilp(PropId).PropExplain;
	}
}
/// <summary>
/// 签到管理类
/// </summary>
public class SignPropBattleList : MonoBehaviour
{
	public ArrayList SignPropList;

	private string CSVName = "Propstable.csv";

	public SignPropBattleList() {//构造函数获取.csv文件
		// The data is loaded during construction, so GetInstance returns a filled list on its
		// first call.
		InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile(CSVName));
	}
	private static SignPropBattleList _instance = null;
	public static SignPropBattleList GetInstance() {
		// The instance is created on first request and reused after that.
		if (ReferenceEquals(_instance, null)) {
			_instance = new SignPropBattleList();
		}
		return _instance;
	}
	//通过.csv文件对象获取数据，初始化数方法
	public void InitData(string data) {
		// On empty input SignPropList stays null, and later lookups through GetSilp or PropSumAdd
		// will throw.
		if (data.Equals(string.Empty)) {
			WelrotroLog.Debug("PetSkillDataList InitData : Data initialization failed!");
			return;
		}

		//初始化List
		SignPropList = new ArrayList();

		// CRLF and lone LF are both turned into CR, so one split handles either line ending.
		data = data.Replace("\r\n", "\r");
		data = data.Replace("\n", "\r");
		string[] dataArray = data.Split('\r');

		//初始化每一条数据
		for (int i = 1; i < dataArray.Length - 2; i++) {
			//判断为空处理
			if (dataArray[i] == string.Empty) continue;
			// Rows run from index 1, skipping the header, up to Length − 3; for example, 6 split
			// entries parse only indices 1–3.
			SignPropbattle sign = new SignPropbattle();
			// Each row needs at least 7 ';'-separated columns, and columns 0 and 2–4 must be
			// integers.
			string[] arr = dataArray[i].Split(';');

			//签到的初始化
			sign.PropId = int.Parse(arr[0]);
			sign.PropName = arr[1];
			sign.PropSystem = int.Parse(arr[2]);
			sign.PropLimit = int.Parse(arr[3]);
			sign.PropStyle = int.Parse(arr[4]);
			sign.PropIcon = arr[5];
			sign.PropExplain = arr[6];
			SignPropList.Add(sign);
		}
		WelrotroLog.Debug("PetSkillDataList InitData Sucess");
	}
    //通过id获取相应的物品&显示
	public SignPropbattle GetSilp(int PropId) {
		for (int i = 0; i < SignPropList.Count; i++) {
			SignPropbattle sign = (SignPropbattle)SignPropList[i];
			// A linear search that returns the first matching entry, or null.
			if (sign.PropId == PropId) return sign;
		}
		return null;
	}

    /// <summary>
    /// 签到的数量，加法.
    /// </summary>
    /// <param name="PropId">物品的id</param>
    /// <param name="sum">判断加的数量.</param>
	public void PropSumAdd(int PropId, int sum) {
		for (int i = 0; i < SignPropList.Count; i++) {
			SignPropbattle sign = (SignPropbattle)SignPropList[i];
			if (sign.PropId == PropId) {
				sign.PropSum += sum;
				// Runs once for each matching entry, right after that entry's PropSum grows.
				WelroTro.Data.PlayerData.PlayerInfo.instance.SignPropAdd();
			}
		}
	}
}
