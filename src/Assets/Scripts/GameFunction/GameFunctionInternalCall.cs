/*
 * Runs a small set of game actions picked by a GameFunctionType and reports completion through a
 * GameFunctionOverDelegate status code. CallFunction hands each handled type to its own static
 * handler and returns. Any type it does not route reports status 0 at once. Giving a character is
 * asynchronous: GivingCharacter stores the ID and callback in static fields and starts a player
 * sync. The sync result handler then shows the character from the server list, creates it locally
 * if the sync failed, or reports at once if the character is absent.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class GameFunctionInternalCall {
	
	public enum GameFunctionType
	{
		GameFunctionNone = 0,
		GameFunctionGivingCharacter = 1 ,		//赠送角色
		GameFunctionGivingProp = 2 ,			//赠送道具
		GameFunctionOpenUIPanel = 3  ,			//打开指定 界面
		GameFunctionGotoBattle = 4   ,			//转到战斗
		
		GameFunctionMAX = 5  ,
	}
	
	/// <summary>
	/// 游戏方法调用回调
	/// </summary>
	public delegate void GameFunctionOverDelegate( int functionCallStatue );
	
	
	public static void CallFunctionWithString( string functionValue )
	{
		
	}
	
	/// <summary>
	/// 调用游戏方法
	/// </summary>
	public static void CallFunction( GameFunctionType functionType , string functionValue ,
		GameFunctionOverDelegate functionOverCall = null  )
	{
		//赠送道具
		if( functionType == GameFunctionType.GameFunctionGivingProp )
		{
			GivingProp( functionValue , functionOverCall  );
			return;
		}
		//赠送角色
		if( functionType == GameFunctionType.GameFunctionGivingCharacter )
		{
			GivingCharacter( functionValue , functionOverCall );
			return;
		}
		//打开指定 界面
		if( functionType == GameFunctionType.GameFunctionOpenUIPanel )
		{
			OpenUIPanel( functionValue , functionOverCall );
			return;
		}
		//转到战斗
		if( functionType == GameFunctionType.GameFunctionGotoBattle )
		{
			GotoBattle( functionValue , functionOverCall );
			return;
		}
		
		//如果调用结束
		if( functionOverCall != null )
			functionOverCall( 0 );
	}
	
	/// <summary>
	/// Shared by the sync-result handlers below; a second GivingCharacter call before the first
	/// finishes replaces both the ID and the callback.
	/// </summary>
	static int GivingCharacterID = -1 ;
	static GameFunctionOverDelegate GivingCharacterOverCall ;
	/// <summary>
	///   赠送角色
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public static void GivingCharacter( string value 
		, GameFunctionOverDelegate functionOverCall = null  )
	{
		// int.Parse throws on text that is not a whole number, so bad input fails here, before the
		// callback is stored or the loading indicator appears.
		GivingCharacterID = int.Parse( value );
		GivingCharacterOverCall = functionOverCall
			;
		//同步
		NetLoading.GetInstance().ShowLoading();
		// The sync result arrives in GetNewGuideCharacterSynchronousResult, which ends the loading
		// indicator shown just above.
		PlayerInfo.instance.Synchronous( GetNewGuideCharacterSynchronousResult , false );
	}
	//拿到角色这个角色 同步结果
	public static void GetNewGuideCharacterSynchronousResult( bool isSucess )
	{
		NetLoading.GetInstance().EndLoading();
		
		// A failed sync does not cancel the gift: the character is created locally instead.
		if( !isSucess )//同步失败 取一个假的角色
		{
			GetCharacterWithGuideNoNet();
			return ;
		}
		
		//看从返回的角色列表
		PlayerCharacterData charater = PlayerInfo.instance.characterList.
							getOneByID( GivingCharacterID );
		// Both branches finish with status 1: directly when the character is missing, or through
		// GetCharacterBoardCallback once the new-character display calls back.
		if( charater != null )
		{
			//从同步返回的服务器角色列表中取角色
			PlayerInfo.instance.characterList.ShowNewCharacter( GivingCharacterID, null
			, GetCharacterBoardCallback );
			
			PlayerInfo.instance.characterList.RemoveCacheCharacter( GivingCharacterID );
		}
		else//如果这个角色不存在
		{
			if( GivingCharacterOverCall != null )
				GivingCharacterOverCall( 1) ;
			// Clearing the callback makes the report one-shot for this gift.
			GivingCharacterOverCall = null;
		}
	}
	
	//没有网络 拿到角色 但是 历史需要
	public static void GetCharacterWithGuideNoNet()
	{
		// Adds the character to the local list before showing it, then follows the same
		// show-then-remove steps as the server path.
		PlayerInfo.instance.characterList.newOne( GivingCharacterID );
		
		//取的角色
		PlayerInfo.instance.characterList.ShowNewCharacter( GivingCharacterID, null
		, GetCharacterBoardCallback );
		PlayerInfo.instance.characterList.RemoveCacheCharacter( GivingCharacterID );
	}
	//角色拿到结束
	public static void GetCharacterBoardCallback( )
	{
		if( GivingCharacterOverCall != null )
			GivingCharacterOverCall( 1) ;
		GivingCharacterOverCall = null;
	}
	
	
	
	/// <summary>
	/// 赠送道具
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public static void GivingProp( string value 
		, GameFunctionOverDelegate functionOverCall = null )
	{
		
	}
	
	
	/// <summary>
	///  打开指定 界面
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public static void OpenUIPanel( string value 
		, GameFunctionOverDelegate functionOverCall = null )
	{
		
	}
	
	/// <summary>
	///转到战斗  
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public static void GotoBattle( string value 
		, GameFunctionOverDelegate functionOverCall = null )
	{
		
	}
	
}
