/*
 * Tracks the player's progress through the main tutorial as one integer step, stores it locally
 * and reconciles it with the player's level progress. The singleton accessor builds the instance
 * on first use, loads the saved step from Base64-encoded local storage, then runs CheckGuideStep,
 * which moves the step according to curLevel, owned characters and the level-to-step tables at the
 * bottom of the class. Callers advance the tutorial through CompleteGuideStep or JumpGuideStep,
 * which act only when the given step equals the current one. SetGuideData then saves the new step
 * and raises the player's completeGuideStep. Level-based hooks such as CheckStoryWithPassLevel,
 * CheckGuideWithCompleteMaxLevel and CheckShowNewFunctionPanel map a level number to a step
 * through parallel arrays whose indexes must stay aligned.
 */
using System;
using System.Collections;

using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class GuideDataManager{
	/// <summary>
	/// Only MainGuide is acted on. Every method here that takes a GuideType returns false or -1, or
	/// does nothing, for any other type.
	/// </summary>
	public enum GuideType{
		MainGuide,//主要导向
		TriigerGuide,//效果指导（暂时没有使用）
		Max,
	}
	//主引导的步骤
	public enum MainGuideStep{
		//主线开端引导
		StoryMother,//亲子互动引导
		/// <summary>
		/// Members are compared by their integer values throughout the class, and the saved step is
		/// that integer, so declaration order defines progress. Inserting or reordering members
		/// changes the meaning of stored data and of every range check. StoryMother is 0,
		/// ClickMapLevel1 is 1, and so on up to Max.
		/// </summary>
		ClickMapLevel1,//点击第1关
		EnterMapLevel1,//进入第1关之后的界面
		EnterLevel1,//第1关的关卡界面点击开始
		PlayedGuideLevel1,//第1关的战斗结果之后
		
		/// <summary>
		/// An OpenLevelN member marks the point just before level N opens.
		/// CheckShowNewFunctionPanel looks at the member right after one of them to decide whether
		/// a new-feature panel exists.
		/// </summary>
		OpenLevel3,//打开第3关之前（3级）
		StoryHamsters,//仓鼠哥哥主线故事引导
		PlayedGuideLevel3,//第3关的战斗结果之后
		
		OpenLevel4,//打开第4关之前（4级）
		UnlockFunctionCharacter,//解锁角色培养功能
		ClickFunctionCharacter,//解锁并点击角色培养功能
		ClickCharacterID0,//点击角色卡片ID0
		ClickCharacterDetailUpID0,
		ClickCharacterLevelUpID0,//角色培养的界面点击升级按钮
		ClickLevelUpSureID0,//角色升级的界面点击升级按钮
		ClickLevelUpBackID0,//角色升级的界面点击返回按钮
		ClickCharactercloseID0,//角色升级的界面点击关闭按钮
		ClickCharacterBackMap,//角色培养界面点击返回地图
		EnterMapLevel4,//进入第4关之后的界面
		PlayedGuideLevel4,//第4关的战斗结果之后
		
		
		OpenLevel5,//打开第5关之前（5级）
		StoryXiaoyu,//小羽主线故事引导
		GetCharacterID1,//获得小羽的逻辑指导
		
		OpenLevel7,//打开第7关之前（7级）
		UnlockItemID2,//解锁战齐物品（道具1），并购买
		BuyBeforeBattleItemID2,//访问商城，购买道具1
		EnterMapLevel7,//进入第7关之后的界面
		PreItemLevel7Step1,//第7关的关卡界面选择战前道具
		EnterLevel7,//第7关的关卡界面点击开始
		PlayedGuideItemID2,//第7关的战斗结果之后
		
		OpenLevel11,//打开第11关之前（11级）
		UnlockFunctionSign,//解锁签到并点击签到模块
		ClickFunctionSign,//点击签到模块
		ClickSignButton,//点击签到按钮
		
		OpenLevel15,//打开第15关之前（15级）
		StoryBinqi,//冰琪主线故事引导
		GetCharacterID3,//获得冰琪的逻辑指导
		
		EnterMapLevel18,//自动切换到第18关的地图
		PlayedGuideItemID3,//第18关的战斗结果之后
		
		
		OpenLevel20,//打开第20关之前（20级）
		StoryDog,//国君主线故事引导
		
		OpenLevel21,//打开第21关之前（21级）
		UnlockFunctionTask,//解锁任务并点击任务模块
		ClickFunctionTask,//点击任务模块
		StoryTask,//任务模块的故事指导
		
		OpenLevel23,//打开第23关之前（23级）
		EnterMapLevel23,//点击第23关
		PlayedGuideItemID4,//第23关的战斗结果之后
		
		OpenLevel25,//打开第25关之前（25级）
		StoryWanwei,//羽伟主线故事引导
		GetCharacterID2,//获得羽伟的逻辑指导
		
		OpenLevel28,//打开第28关之前（28级）
		EnterMapLevel28,//进入26关之后的界面
		PlayedGuideItemID1,//第26关的战斗结果之后
		
		
		
		OpenLevel31,//打开第31关之前（31级）
		UnlockFunctionManekiNeko,//解锁猫狗招财并点击猫狗招财模块
		ClickFunctionManekiNeko,//点击猫狗招财模块
		StoryManekiNeko,//点击猫狗招财模块的故事指导
		
		OpenLevel33,//打开第33关之前（33级）
		EnterMapLevel33,//进入33关之后的界面
		PlayedGuideItemID5,//第33关的战斗结果之后
		
		OpenLevel36,//打开第36关之前（36级）
		ClickMapLevel36,//自动选择并点击第36关
		PlayedLevel36,//第36关的关卡界面新功能道具7
		PlayedGuideItemID7,//第36关的战斗结果之后
		
		OpenLevel40,//打开第40关之前（40级）
		StoryMonkey,//大圣主线故事引导
		
		OpenLevel41,//打开第41关之前（41级）
		UnlockFunctionCopyLevel,//解副本模块
		ClickFunctionCopyLevel,//点击解副本模块
		StoryCopyLevel,//副本模块的剧情
		ClickCopyLevel,//点击副本
		StoryCopyLevel2,//副本开启的剧情
		
		OpenLevel45,//打开第45关之前（45级）
		EnterMapLevel45,//进入45关之后的界面
		PlayedGuideItemID6,//第45关的战斗结果之后
		
		
		OpenLevel60,//打开第60关之前（60级）
		StoryCat,//M金主线故事引导
		
		OpenLevel80,//打开第80关之前（80级）
		StoryParrot,//小鹦鹉主线故事引导
		
		OpenLevel100,//打开第100关之前（100级）
		StoryCrocodile,//大鳄鱼主线故事引导
		
		OpenLevel120,//打开第120关之前（120级）
		StoryElephant,//象象象主线故事引导
		
		OpenLevel140,//打开第140关之前（140级）
		StoryBees,//蜜蜂主线故事引导
		
		OpenLevel160,//打开第160关之前（160级）
		StoryHippo,//河马主线故事引导
		
		OpenLevel180,//打开第180关之前（180级）
		StoryRhino,//犀牛主线故事引导
		
		/// <summary>
		/// One past the last real step, and also the value meaning the guide is finished:
		/// StartGuideStep is false at or above it, and JumpGuideStep sets it to skip the rest of
		/// the tutorial.
		/// </summary>
		Max,
	};
	/// <summary>
	/// Set to true by ReadGuideDataFromLocal whether or not saved data was found; nothing in this
	/// class sets it back to false.
	/// </summary>
	public bool isInGuide;
	
	/// <summary>
	/// True only for step 0, the value CheckGuideStep and ReadGuideDataFromLocal assign when the
	/// tutorial restarts from the beginning.
	/// </summary>
	public bool ISDefaultGuideData(){
		if(mainGuideStep == 0){
			return true;
		}
		return false;
	}
	public void ClearSaveGuideData(){
		
	}
	
	/// <summary>
	/// Stores the step as decimal text, UTF-8 encoded and wrapped in Base64, under the key
	/// "GuideData". For example, step 22 is written as the Base64 of "22". When isDeviceInstalled()
	/// is false, nothing is written and the in-memory step is not persisted by this call.
	/// </summary>
	public void SaveGuideDataToLocal(){
		string saveString = "";
		saveString += mainGuideStep.ToString ();
		using (StringBuilderCache sbc = new StringBuilderCache()) {
			sbc.Append(DataCrypto.StringToUTF8ByteAndToBase64(saveString));
			if (UserDefaultCS.GetInstance().isDeviceInstalled()) {
				UserDefaultCS.GetInstance().WriteStringForKey ("GuideData", sbc.ToString());
			}
			
		}
		
	}
	/// <summary>
	/// Reverses SaveGuideDataToLocal and takes the first ';'-separated field as the step.
	/// Convert.ToInt32 throws FormatException if that field is not a number. With no device install
	/// or no stored key, the field initializer value Max is kept.
	/// </summary>
	public void ReadGuideDataFromLocal(){
		if (UserDefaultCS.GetInstance().isDeviceInstalled() && UserDefaultCS.GetInstance().HasStringKey("GuideData")) {
			string saveString = UserDefaultCS.GetInstance().ReadStringForKey("GuideData");
			saveString = DataCrypto.UTF8ByteToString(DataCrypto.Base64ToUTF8Byte(saveString));
			string[] values = saveString.Split(';');
			if(values.Length >= 1){
				mainGuideStep = Convert.ToInt32(values[0]);
				//休閒線引導在等級4之後的引導
				if(mainGuideStep >=5&& mainGuideStep <= 20){
					mainGuideStep = 0;
					SaveGuideDataToLocal();
				}
			}
		}
		
		isInGuide = true;
	}
	/// <summary>
	/// Sets and saves the step, then raises PlayerData.completeGuideStep only if the new step is
	/// higher, so this method never lowers that field.
	/// </summary>
	public void SetGuideData(int mainGuideStep_, int resultState)
	{
		mainGuideStep = mainGuideStep_;
		SaveGuideDataToLocal();
		
		if(PlayerInfo.instance.playerData.completeGuideStep <mainGuideStep){
			PlayerInfo.instance.playerData.completeGuideStep = mainGuideStep;
			PlayerInfo.instance.playerData.saveData();
		}
	}
	/// <summary>
	/// Does the same local save as SetGuideData but leaves completeGuideStep untouched, so the
	/// player's recorded completeGuideStep can differ from this step.
	/// </summary>
	public void SetGuideDataWithSynchronous(int mainGuideStep_)
	{
		mainGuideStep = mainGuideStep_;
		SaveGuideDataToLocal();
		
	}
	
	public ArrayList GetHttpGuideData(){
		return null;
	}
	/// <summary>
	/// The one piece of mutable guide state. It starts at Max, so a fresh instance counts as
	/// finished until saved data or CheckGuideStep changes it.
	/// </summary>
	int mainGuideStep = (int)GuideDataManager.MainGuideStep.Max;
	/// <summary>
	/// Order matters. CheckMainGuideStep and CheckOpenLevelGuide change the step in memory only.
	/// The two checks below may then reset or finish it, and they are the only ones here that save.
	/// </summary>
	public void CheckGuideStep(){
		CheckMainGuideStep();
		CheckOpenLevelGuide();
		
		//已经完成新手引导，且玩家没有通过过任何一个关卡，则认为玩家为原有的玩家，不进行完成引导的操作
		//以应对部分玩家，可能有隐藏关或对原有玩家默认进行的完成引导操作
		if(mainGuideStep >= (int)MainGuideStep.Max&&PlayerInfo.instance.playerData.curLevel <= 0){
			mainGuideStep = 0;
			SaveGuideDataToLocal();
		}
		
		//如果玩家通过第三关，则认为玩家的引导已经全部完成
		if(PlayerInfo.instance.playerData.curLevel >= completePlayedGuideLevel[completePlayedGuideLevel.Length - 1]){
			if(mainGuideStep != (int)MainGuideStep.Max){
				mainGuideStep = (int)MainGuideStep.Max;
				SaveGuideDataToLocal();
			}
		}
	}
	
	/// <summary>
	/// Paired by index with fixGuideStepNew, 20 entries each. Entry i here lines up with entry i
	/// there, for example GetCharacterID1 with StoryXiaoyu, so edit both lists together.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] fixGuideStepOld = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.GetCharacterID1,
		GuideDataManager.MainGuideStep.GetCharacterID2,
		GuideDataManager.MainGuideStep.GetCharacterID3,
		GuideDataManager.MainGuideStep.UnlockFunctionCharacter,
		GuideDataManager.MainGuideStep.UnlockFunctionSign,
		GuideDataManager.MainGuideStep.UnlockFunctionTask,
		GuideDataManager.MainGuideStep.ClickFunctionTask,
		GuideDataManager.MainGuideStep.StoryTask,
		GuideDataManager.MainGuideStep.UnlockFunctionManekiNeko,
		GuideDataManager.MainGuideStep.ClickFunctionManekiNeko,
		GuideDataManager.MainGuideStep.StoryManekiNeko,
		GuideDataManager.MainGuideStep.UnlockFunctionCopyLevel,
		GuideDataManager.MainGuideStep.ClickCharacterID0,
		GuideDataManager.MainGuideStep.ClickCharacterLevelUpID0,
		GuideDataManager.MainGuideStep.ClickSignButton,
		GuideDataManager.MainGuideStep.StoryTask,
		GuideDataManager.MainGuideStep.StoryManekiNeko,
		GuideDataManager.MainGuideStep.StoryCopyLevel,
		GuideDataManager.MainGuideStep.ClickCopyLevel,
		GuideDataManager.MainGuideStep.StoryCopyLevel2,
	};
	private static GuideDataManager.MainGuideStep[] fixGuideStepNew = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.StoryXiaoyu,
		GuideDataManager.MainGuideStep.StoryWanwei,
		GuideDataManager.MainGuideStep.StoryBinqi,
		GuideDataManager.MainGuideStep.ClickFunctionCharacter,
		GuideDataManager.MainGuideStep.ClickFunctionSign,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.ClickFunctionCopyLevel,
		GuideDataManager.MainGuideStep.ClickFunctionCharacter,
		GuideDataManager.MainGuideStep.ClickFunctionCharacter,
		GuideDataManager.MainGuideStep.OpenLevel15,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.OpenLevel45,
		GuideDataManager.MainGuideStep.OpenLevel45,
		GuideDataManager.MainGuideStep.OpenLevel45,
	};
	/// <summary>
	/// Paired by index with OpenLevelStepLevels, 24 entries each.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] OpenLevelSteps = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.OpenLevel3,
		GuideDataManager.MainGuideStep.OpenLevel4,
		GuideDataManager.MainGuideStep.OpenLevel5,
		GuideDataManager.MainGuideStep.OpenLevel7,
		GuideDataManager.MainGuideStep.OpenLevel11,
		GuideDataManager.MainGuideStep.OpenLevel15,
		GuideDataManager.MainGuideStep.OpenLevel20,
		GuideDataManager.MainGuideStep.OpenLevel21,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel25,
		GuideDataManager.MainGuideStep.OpenLevel28,
		GuideDataManager.MainGuideStep.OpenLevel31,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.OpenLevel36,
		GuideDataManager.MainGuideStep.OpenLevel40,
		GuideDataManager.MainGuideStep.OpenLevel41,
		GuideDataManager.MainGuideStep.OpenLevel45,
		GuideDataManager.MainGuideStep.OpenLevel60,
		GuideDataManager.MainGuideStep.OpenLevel80,
		GuideDataManager.MainGuideStep.OpenLevel100,
		GuideDataManager.MainGuideStep.OpenLevel120,
		GuideDataManager.MainGuideStep.OpenLevel140,
		GuideDataManager.MainGuideStep.OpenLevel160,
		GuideDataManager.MainGuideStep.OpenLevel180,
	};
	private static int[] OpenLevelStepLevels = new int[]{
		3, 4, 5, 7, 11, 15, 20, 21, 23, 25, 28, 31, 33, 36, 40, 41, 45, 60, 60, 100, 120, 140, 160, 180
	};
	
	/// <summary>
	/// Snaps the step to a checkpoint that matches curLevel. The first chain picks a range from the
	/// current step and moves it. The second chain tests the step as it was on entry (assetStep);
	/// when it fires, it overrides the first chain's result and then rechecks character ownership.
	/// </summary>
	public void CheckMainGuideStep(){
		int assetStep = mainGuideStep;
		// Example: step 0 with curLevel 3 becomes OpenLevel4 (8), with curLevel 2 it becomes
		// PlayedGuideLevel1 (4), and with curLevel 1 it stays 0.
		if(mainGuideStep <= (int)MainGuideStep.OpenLevel4){
			if(PlayerInfo.instance.playerData.curLevel >= 3){
				mainGuideStep = (int)MainGuideStep.OpenLevel4;
			}else if(PlayerInfo.instance.playerData.curLevel >= 2){
				mainGuideStep = (int)MainGuideStep.PlayedGuideLevel1;
			}
		}else if(mainGuideStep >= (int)MainGuideStep.OpenLevel5&&mainGuideStep <= (int)MainGuideStep.OpenLevel15){
			if(PlayerInfo.instance.playerData.curLevel >= 4){
				mainGuideStep = (int)MainGuideStep.OpenLevel15;
				
			}else if(PlayerInfo.instance.playerData.curLevel >= 3){
				mainGuideStep = (int)MainGuideStep.PlayedGuideLevel3;
			}
		}else if(mainGuideStep < (int)MainGuideStep.OpenLevel25){//老引导
			if(PlayerInfo.instance.playerData.curLevel >= 14){
				mainGuideStep = (int)MainGuideStep.OpenLevel23;
			}
		}else if (mainGuideStep >= (int)MainGuideStep.OpenLevel25 && mainGuideStep < (int)MainGuideStep.OpenLevel33)
		{
			if(PlayerInfo.instance.playerData.curLevel >= 24){
				mainGuideStep = (int)MainGuideStep.OpenLevel33;
			}
		}else if(mainGuideStep == (int)MainGuideStep.OpenLevel33){
			if(PlayerInfo.instance.playerData.curLevel >= 32){
				mainGuideStep = (int)MainGuideStep.OpenLevel33;
			}
		}
		// Example: entry step 5 with curLevel 7. The first chain sets OpenLevel4, then this branch
		// replaces it with GetCharacterID3 (36). CheckGuideCharacterIsGet then drops it to
		// GetCharacterID1 (22) if characterList returns null for id 15.
		if(assetStep <= (int)GuideDataManager.MainGuideStep.GetCharacterID1){
			if(PlayerInfo.instance.playerData.curLevel > 5){
				mainGuideStep = (int)GuideDataManager.MainGuideStep.GetCharacterID3;
				CheckGuideCharacterIsGet();
			}
		}else if(assetStep < (int)GuideDataManager.MainGuideStep.GetCharacterID3){
			if(PlayerInfo.instance.playerData.curLevel > 15){
				mainGuideStep = (int)GuideDataManager.MainGuideStep.GetCharacterID3;
				CheckGuideCharacterIsGet();
			}
		}else if(assetStep < (int)GuideDataManager.MainGuideStep.UnlockFunctionCharacter){
			if(PlayerInfo.instance.playerData.curLevel > 25){
				mainGuideStep = (int)GuideDataManager.MainGuideStep.UnlockFunctionCharacter;
				CheckGuideCharacterIsGet();
			}
		}else if(assetStep < (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter){
			if(PlayerInfo.instance.playerData.curLevel > 35){
				mainGuideStep = (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter;
				CheckGuideCharacterIsGet();
			}
		}
		
	}
	
	/// <summary>
	/// Walks openlevelStep from OpenLevel25 (index 9) up to, but not including, OpenLevel180 (index
	/// 23), rereading the step on each pass. Each assignment is openlevelStep[i] or [i + 1], both
	/// at or above the current step, so the step only moves forward here. Example: at step
	/// OpenLevel25 with curLevel 30, index 9 sets OpenLevel28 because 30 &gt;= 28. Index 10 keeps
	/// OpenLevel28. From index 11 on, 30 is below 31 and 33, so nothing changes.
	/// </summary>
	public void CheckOpenLevelGuide(){
		for(int i = Array.IndexOf(openlevelStep, MainGuideStep.OpenLevel25); i < Array.IndexOf(openlevelStep, MainGuideStep.OpenLevel180);i ++){
			int assetStep = mainGuideStep;
			if(assetStep <= (int)openlevelStep[i] && i + 1 < openLevelGuide.Length){
				
				if(PlayerInfo.instance.playerData.curLevel >= openLevelGuide[i + 1]){
					mainGuideStep = (int)openlevelStep[i + 1];
				}else if(PlayerInfo.instance.playerData.curLevel >= openLevelGuide[i]){
					mainGuideStep = (int)openlevelStep[i];
				}
				
				
			}
		}
		
	}
	
	/// <summary>
	/// Advances only when step equals the current main step: it stores step + 1 and returns step,
	/// otherwise it returns -1 and changes nothing. Example: at step 0,
	/// CompleteGuideStep(MainGuide, 0) saves 1 (ClickMapLevel1) and returns 0; an identical second
	/// call returns -1.
	/// </summary>
	public int CompleteGuideStep(GuideType type,int step){
		if(IsGuideStep(type,step)){
			SetGuideData(step + 1,(int)WelroTro.Define.EventGuildStatus.IsFinish);
			return step;
		}
		return -1;
	}
	/// <summary>
	/// Uses the same equality check as CompleteGuideStep, then sets the step to Max and saves it.
	/// Energy is then raised to a floor chosen by which step was skipped.
	/// </summary>
	public int JumpGuideStep(GuideType type,int step){
		if(IsGuideStep(type,step)){
			SetGuideData((int)MainGuideStep.Max,(int)WelroTro.Define.EventGuildStatus.IsCancle);
			
			//跳过引导，体力改为100
			if(step == (int)GuideDataManager.MainGuideStep.ClickMapLevel1||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideLevel1||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideLevel3||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideLevel4||
				step == (int)GuideDataManager.MainGuideStep.ClickCharactercloseID0||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID2||
				step == (int)GuideDataManager.MainGuideStep.ClickSignButton||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID3||
				step == (int)GuideDataManager.MainGuideStep.ClickFunctionTask||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID4||
				step == (int)GuideDataManager.MainGuideStep.ClickFunctionManekiNeko||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID5||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID7||
				step == (int)GuideDataManager.MainGuideStep.PlayedGuideItemID6)
			{
				// Each branch only raises playerRemainEnergy up to its floor (100, 50, 30 or 20)
				// and never lowers it. For example, 40 energy when skipping ClickFunctionSign
				// becomes 50, while 120 stays 120. Steps not listed leave energy unchanged.
				if (PlayerInfo.instance.playerData.playerRemainEnergy < 100)
					PlayerInfo.instance.playerData.playerRemainEnergy = 100;
			}
			else if(step == (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter||
				step == (int)GuideDataManager.MainGuideStep.GetCharacterID1||
				step == (int)GuideDataManager.MainGuideStep.GetCharacterID3||
				step == (int)GuideDataManager.MainGuideStep.ClickFunctionSign)
			{
				if (PlayerInfo.instance.playerData.playerRemainEnergy < 50)
					PlayerInfo.instance.playerData.playerRemainEnergy = 50;
				
			}
			else if(step == (int)GuideDataManager.MainGuideStep.ClickLevelUpSureID0||
				step == (int)GuideDataManager.MainGuideStep.GetCharacterID2)
			{
				if (PlayerInfo.instance.playerData.playerRemainEnergy < 30)
					PlayerInfo.instance.playerData.playerRemainEnergy = 30;
				
			}
			else if(step == (int)GuideDataManager.MainGuideStep.ClickCharacterBackMap||
				step == (int)GuideDataManager.MainGuideStep.ClickFunctionCopyLevel||
				step == (int)GuideDataManager.MainGuideStep.ClickCopyLevel||
				step == (int)GuideDataManager.MainGuideStep.ClickCharacterDetailUpID0)
			{
				if (PlayerInfo.instance.playerData.playerRemainEnergy < 20)
					PlayerInfo.instance.playerData.playerRemainEnergy = 20;
				
			}
			
			return step;
		}
		return -1;
	}
	
	public bool StartGuideStep(GuideType type){
		if(type == GuideType.MainGuide){
			return mainGuideStep <(int)MainGuideStep.Max?true:false;
		}
		return false;
	}
	
	public int GetGuideStep(GuideType type){
		if(type == GuideType.MainGuide){
			return mainGuideStep;
		}
		return -1;
	}
	
	/// <summary>
	/// Membership test against getCharacterLevelGuide, which holds levels 5, 15 and 25.
	/// </summary>
	public bool IsGuideGetCharacterLevel(int levelID){
		foreach(int id in getCharacterLevelGuide){
			if(id == levelID){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Linear search of hasStoryLevelID. It is true for levels 3, 5, 15, 20, 25 and 40, and for
	/// every 20th level from 60 to 180.
	/// </summary>
	public bool hasStoryBeforeAttackPrepare(int levelID){
		for(int i = 0; i < hasStoryLevelID.Length; i ++){
			if(hasStoryLevelID[i] == levelID){
				return true;
			}
		}
		return false;
	}
	//播放故事引导，更改故事引导的步骤
	public void CheckStoryWithPassLevel(){
		// For each story level the player has reached, calls CompleteGuideStep with the step just
		// before that story. This takes effect only when the current step is exactly that one.
		// Example: at step 5 (OpenLevel3) with curLevel 3, the step moves to StoryHamsters (6);
		// StoryXiaoyu would also need curLevel 5.
		for(int i = 0;i < hasStoryLevelID.Length;i ++){
			int storytep = (int)hasStoryLevelGuideStep[i];
			if(mainGuideStep <= storytep){
				if(PlayerInfo.instance.playerData.curLevel >= hasStoryLevelID[i]){
					CompleteGuideStep(GuideType.MainGuide,storytep - 1);
				}
			}
			
		}
	}

	//检测是否引导需要走到开启关之前的故事引导
	private void CheckNeedOpenAttackPrepare(GuideDataManager.GuideType guideType,int step){
		// Sets both MapLevelInfo flags when step is one of the openLevelStep entries; any other
		// step or guide type leaves them untouched.
		if(guideType == GuideDataManager.GuideType.MainGuide){
			for(int i = 0;i < openLevelStep.Length;i ++){
				if(openLevelStep[i] == (GuideDataManager.MainGuideStep)step)
				{
					MapLevelInfo.instance.needOpenNewCanvas = true;
					MapLevelInfo.instance.IsLockNoNext = true;
					Debuger.Log("@@@ CheckNeedOpenAttackPrepare");
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Only levels 1, 3 and 4 map to a step, through the paired completePlayedGuideLevel arrays.
	/// ShowOneMessage runs on any match, even when CompleteGuideStep then finds the player at a
	/// different step and does nothing.
	/// </summary>
	public void CheckGuideWithCompleteMaxLevel(int level){
		for(int i = 0;i < completePlayedGuideLevel.Length;i ++){
			if(completePlayedGuideLevel[i] == level){
				GuideDataManager.MainGuideStep step = completePlayedGuideLevelStep[i];
				Debuger.Log("jump ================= ");
				GuideViewManager.ShowOneMessage();
				CompleteGuideStep(GuideDataManager.GuideType.MainGuide,(int)step);
				break;
			}
		}
		// Runs for every level, matched or not, whenever a MainMapCell instance exists.
		MainMapCell mmc = MainMapCell.instance;
		if(mmc != null){
			mmc.movetoNewLevel = true;
		}
	}
	
	//新玩法开启界面
	public bool CheckShowNewFunctionPanel(Transform parentTransForm,NewFunctionPanel.GuidePanelClickSure callBack,int passLevel, MapLevelWin mapLevelWin){
		// Looks up passLevel in openLevelGuide, then searches for a feature-unlock step equal to
		// the enum member right after that level's OpenLevel step. Example: passLevel 4 gives
		// OpenLevel4 (8), and 8 + 1 is UnlockFunctionCharacter, so the NewFunctionCharacter prefab
		// is shown. passLevel 3 gives StoryHamsters after OpenLevel3, which is not in
		// newFunctionStep, so the method returns false. Only the first matching level is used.
		for(int i = 0; i < openLevelGuide.Length;i ++){
			if(passLevel == openLevelGuide[i]){
				string path = "";
				// The bound 5 is the length of both newFunctionStep and newFunctionPrefabname,
				// which are paired by index.
				for(int j = 0;j < 5;j ++){
					if(newFunctionStep[j] == openlevelStep[i] + 1){
						path = newFunctionPrefabname[j];
						break;
					}
				}
				
				if(string.IsNullOrEmpty(path)){
					return false;
				}
				GameObject panelPrefab = Resources.Load(path) as GameObject;
				
				GameObject panelGO = UnityEngine.Object.Instantiate(panelPrefab) as GameObject;
				// Parented with worldPositionStays false, then reset to unit scale, origin and
				// zero rotation, so the panel sits exactly at parentTransForm.
				panelGO.transform.SetParent(parentTransForm, false);
				panelGO.transform.localScale = Vector3.one;
				panelGO.transform.localPosition = Vector3.zero;
				panelGO.transform.localEulerAngles = Vector3.zero;
				
				// Adds NewFunctionPanel if the prefab lacks it, so the callback and mapLevelWin
				// always have a component to receive them.
				NewFunctionPanel nfp = panelGO.GetComponent<NewFunctionPanel>(); 
				if(nfp == null){ 
					nfp = panelGO.AddComponent<NewFunctionPanel>(); 
				} 
				nfp.clickSureCallBack = callBack;
				nfp.mapLevelWin = mapLevelWin;
				return true;
			}
		}
		return false;
	}

	//获取引导中新获得的角色ID
	public int GetGuideNewCharacter(GuideType type,int step){
		// Maps each GetCharacter step to a character id: 15 for ID1, 30 for ID3 and 16 for ID2.
		// These are the same ids that CheckGuideCharacterIsGet looks up.
		if (type == GuideType.MainGuide) {
			if (step == (int)MainGuideStep.GetCharacterID1) {
				return 15;
			}
			if (step == (int)MainGuideStep.GetCharacterID3) {
				return 30;
			}
			if (step == (int)MainGuideStep.GetCharacterID2) {
				return 16;
			}
		}
		return -1;
	}
	/// <summary>
	/// Pulls the step back to the first GetCharacter step the player has passed without owning that
	/// character, checking id 15, then 16, then 30; at most one rewind happens per call. Example:
	/// step 40 with character 15 missing becomes GetCharacterID1 (22).
	/// </summary>
	public void CheckGuideCharacterIsGet(){
		if (mainGuideStep > (int)GuideDataManager.MainGuideStep.GetCharacterID1 && PlayerInfo.instance.characterList.getOneByID(15) == null){
			mainGuideStep = (int)GuideDataManager.MainGuideStep.GetCharacterID1;
		} else if (mainGuideStep > (int)GuideDataManager.MainGuideStep.GetCharacterID2 && PlayerInfo.instance.characterList.getOneByID(16) == null){
			mainGuideStep = (int)GuideDataManager.MainGuideStep.GetCharacterID2;
		} else if (mainGuideStep > (int)GuideDataManager.MainGuideStep.GetCharacterID3 && PlayerInfo.instance.characterList.getOneByID(30) == null){
			mainGuideStep = (int)GuideDataManager.MainGuideStep.GetCharacterID3;
		}
	}
	bool IsGuideStep(GuideType type,int step){
		if(type == GuideType.MainGuide){
			return step == mainGuideStep?true:false;
		}
		return false;
	}
	
	/// <summary>
	/// 主线故事
	/// </summary>
	private static int[] hasStoryLevelID = new int[]{
		3, 5, 15, 20, 25, 40, 60, 80, 100, 120, 140, 160, 180
	};
	/// <summary>
	/// 引导中获得角色的关卡 (GetCharacterID1, GetCharacterID3, GetCharacterID2 in openLevelStep)
	/// </summary>
	private static int[] getCharacterLevelGuide = new int[]{
		5, 15, 25
	};
	/// <summary>
	/// Paired by index with hasStoryLevelID, 13 entries each. CheckStoryWithPassLevel reads both at
	/// the same index, so a new story level must be added to both at the same position.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] hasStoryLevelGuideStep = new GuideDataManager.MainGuideStep[]
	{
		GuideDataManager.MainGuideStep.StoryHamsters,
		GuideDataManager.MainGuideStep.StoryXiaoyu,
		GuideDataManager.MainGuideStep.StoryBinqi,
		GuideDataManager.MainGuideStep.StoryDog,
		GuideDataManager.MainGuideStep.StoryWanwei,
		GuideDataManager.MainGuideStep.StoryMonkey,
		GuideDataManager.MainGuideStep.StoryCat,
		GuideDataManager.MainGuideStep.StoryParrot,
		GuideDataManager.MainGuideStep.StoryCrocodile,
		GuideDataManager.MainGuideStep.StoryElephant,
		GuideDataManager.MainGuideStep.StoryBees,
		GuideDataManager.MainGuideStep.StoryHippo,
		GuideDataManager.MainGuideStep.StoryRhino,
	};
	
	/// <summary>
	/// 出现故事的剧情前置
	/// </summary>
	private static GuideDataManager.MainGuideStep[] openLevelStep = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.StoryHamsters,
		GuideDataManager.MainGuideStep.GetCharacterID1,
		GuideDataManager.MainGuideStep.GetCharacterID3,//冰琪前置没有故事，所以拿掉（3级引导的时候）
		GuideDataManager.MainGuideStep.StoryDog,
		GuideDataManager.MainGuideStep.GetCharacterID2,
		GuideDataManager.MainGuideStep.StoryMonkey,
		GuideDataManager.MainGuideStep.StoryCat,
		GuideDataManager.MainGuideStep.StoryParrot,
		GuideDataManager.MainGuideStep.StoryCrocodile,
		GuideDataManager.MainGuideStep.StoryElephant,
		GuideDataManager.MainGuideStep.StoryBees,
		GuideDataManager.MainGuideStep.StoryHippo,
		GuideDataManager.MainGuideStep.StoryRhino,
	};
	
	/// <summary>
	/// 通过完成的关卡，跳过指定指定关卡的地图
	/// </summary>
	private static int[] completePlayedGuideLevel = new int[]{
		1, 3, 4
	};
	/// <summary>
	/// Paired by index with completePlayedGuideLevel. Its last level, 4, is also the threshold at
	/// which CheckGuideStep marks the whole guide finished.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] completePlayedGuideLevelStep = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.PlayedGuideLevel1,
		GuideDataManager.MainGuideStep.PlayedGuideLevel3,
		GuideDataManager.MainGuideStep.PlayedGuideLevel4
	};
	/// <summary>
	/// 新关卡开启的地图关
	/// </summary>
	private static int[] openLevelGuide = new int[]{
		3, 4, 5, 7, 11, 15, 20, 21, 23, 25, 28, 31, 33, 36, 40, 41, 45, 60, 80, 100, 120, 140, 160, 180
	};
	/// <summary>
	/// Paired by index with openLevelGuide, 24 entries each. CheckOpenLevelGuide reads index i + 1
	/// of both, and CheckShowNewFunctionPanel adds 1 to these enum values.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] openlevelStep = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.OpenLevel3,
		GuideDataManager.MainGuideStep.OpenLevel4,
		GuideDataManager.MainGuideStep.OpenLevel5,
		GuideDataManager.MainGuideStep.OpenLevel7,
		GuideDataManager.MainGuideStep.OpenLevel11,
		GuideDataManager.MainGuideStep.OpenLevel15,
		GuideDataManager.MainGuideStep.OpenLevel20,
		GuideDataManager.MainGuideStep.OpenLevel21,
		GuideDataManager.MainGuideStep.OpenLevel23,
		GuideDataManager.MainGuideStep.OpenLevel25,
		GuideDataManager.MainGuideStep.OpenLevel28,
		GuideDataManager.MainGuideStep.OpenLevel31,
		GuideDataManager.MainGuideStep.OpenLevel33,
		GuideDataManager.MainGuideStep.OpenLevel36,
		GuideDataManager.MainGuideStep.OpenLevel40,
		GuideDataManager.MainGuideStep.OpenLevel41,
		GuideDataManager.MainGuideStep.OpenLevel45,
		GuideDataManager.MainGuideStep.OpenLevel60,
		GuideDataManager.MainGuideStep.OpenLevel80,
		GuideDataManager.MainGuideStep.OpenLevel100,
		GuideDataManager.MainGuideStep.OpenLevel120,
		GuideDataManager.MainGuideStep.OpenLevel140,
		GuideDataManager.MainGuideStep.OpenLevel160,
		GuideDataManager.MainGuideStep.OpenLevel180
		
	};
	
	/// <summary>
	/// 新功能开启
 	/// </summary>
	private static GuideDataManager.MainGuideStep[] newFunctionStep = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.UnlockFunctionCharacter,
		GuideDataManager.MainGuideStep.UnlockFunctionSign,
		GuideDataManager.MainGuideStep.UnlockFunctionTask,
		GuideDataManager.MainGuideStep.UnlockFunctionManekiNeko,
		GuideDataManager.MainGuideStep.UnlockFunctionCopyLevel,
	};
	/// <summary>
	/// Resources paths, paired by index with newFunctionStep.
	/// </summary>
	private static string[] newFunctionPrefabname = new string[]{
		"Prefabs/Guide/NewFunctionCharacter",
		"Prefabs/Guide/NewFunctionSign",
		"Prefabs/Guide/NewFunctionTask",
		"Prefabs/Guide/NewFunctionMonekiNeko",
		"Prefabs/Guide/NewFunctionCopyLevel"
	};
	
	/// <summary>
	/// The first access creates the instance, loads saved data and reconciles it with curLevel and
	/// owned characters. Later level changes are picked up only when CheckGuideStep or the other
	/// Check methods run again.
	/// </summary>
	public static GuideDataManager instance{
		get{
			
			if(_instance == null){
				_instance = new GuideDataManager();
				
				_instance.ReadGuideDataFromLocal();
				_instance.CheckGuideStep();
			
			}
			return _instance;
		}
	} 
	private static GuideDataManager _instance = null;
}
