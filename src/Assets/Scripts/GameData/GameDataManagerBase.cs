using System;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;


/// <summary>
/// Owns a list of cells stored as one ';'-joined string under LocalDataSaveKey. Subclasses supply
/// the parsing of each cell.
/// </summary>
public class GameDataManagerBase {

	//==============================================

	/// <summary>
	///  数据改变委托
	/// </summary>
	public delegate void DataChangeDelegate( GameDataManagerBase dataManager , object[] changeValues );
	public event DataChangeDelegate dataChange;
	/// <summary>
	/// 触发数据改变
	/// </summary>
	public void ChangeDataValue( GameDataCellBase[] dataCell )
	{
		// With no subscribers the event field is null, so it is checked before invoking.
		if( dataChange != null )
		{
			// The cell array is passed as object[] through array covariance.
			dataChange( this, dataCell );
		}
	}
	
	/// <summary>
	///数据刷新  委托
	/// </summary>
	public delegate void DataRefreshDelegate( GameDataManagerBase dataManager );
	public event DataRefreshDelegate dataRefresh;
	/// <summary>
	/// 触发数据刷新
	/// </summary>
	public void RefreshData()
	{
		if( dataRefresh != null )
		{
			dataRefresh( this );
		}
	}
	
	//==============================================
	
	/// <summary>
	/// 保存数据  的列表
	/// 这里相当于二维数组了   整行 的 每一列==== GameDataCellBase
	/// </summary>
	public IList <GameDataCellBase> dataList ;
	
	/// <summary>
	/// 本地数据的保存key
	/// </summary>
	public string		LocalDataSaveKey = string.Empty;
	
	/// <summary>
	/// 本地数据的  分隔符
	/// </summary>
	public static char[] SplitLocalDataChar = new char[]{';'};
	
	/// <summary>
	///   解析格式
	/// </summary>
	/// <returns>
	/// The data cell with string.
	/// </returns>
	/// <param name='dataString'>
	/// Data string.
	/// </param>
	public virtual GameDataCellBase InitDataCellWithString( int i , string dataString)
	{
		// The base version returns null, and subclasses override it to parse one segment. i is the
		// segment's position in the split array, counting skipped empty segments.
		return null;
	}
	
	
	/// <summary>
	/// 生成  可保存  格式
	/// </summary>
	/// <returns>
	/// The data cell save string.
	/// </returns>
	/// <param name='dataCell'>
	/// Data cell.
	/// </param>
	public virtual string GetDataCellSaveString( GameDataCellBase dataCell )
	{
		if( dataCell == null )
			return string.Empty;
		
		return dataCell.GetSaveString();
	}
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	public virtual void InitWithLocalData()
	{
		// The list is rebuilt on every load, so earlier cells are discarded. A missing or empty
		// save leaves an empty list.
		dataList = new List<GameDataCellBase>();
		
		//得到数据
		string saveString = WelrotroSave.GetString( LocalDataSaveKey );
		if( saveString == null || saveString.Equals( string.Empty ) )
			return;
		
		//以 “;”  为分隔符  将所有数据 分开
		string[] splitString = saveString.Split( SplitLocalDataChar );
		
		//解析
		GameDataCellBase unitCell = null ;
		for( int i = 0 ; i < splitString.Length ; i ++ )
		{
			//跳过空数据
			if( splitString[i] == string.Empty )
				continue;
			// A segment that throws is logged and skipped. A null result is still added.
			try { unitCell = InitDataCellWithString( i , splitString[i] );  }
			catch( Exception e )  
			{ 
				Debuger.Log( "======= "+ this.GetType().FullName + "  InitWithLocalData error ========= " + e.ToString() );  continue;
			}
			
			dataList.Add( unitCell );
		}
	}
	
	
	/// <summary>
	/// 存储数据到 本地
	/// </summary>
	public virtual void SaveDataToLocal()
	{
		// Cells are joined with ';' and no trailing separator, e.g. "a","b","c" gives "a;b;c". A
		// null cell saves as empty text and is dropped on reload. A ';' inside a cell's text
		// splits that cell into several segments. dataList must already be set by
		// InitWithLocalData.
		string saveString = string.Empty ;
		GameDataCellBase dataCell ;
		//以 ";"  组合字符串
		for( int i = 0 ; i < dataList.Count ; i ++ )
		{
			dataCell = dataList[i] ;
			saveString += GetDataCellSaveString( dataCell );
			
			//以";" 分隔数据
			if( i != dataList.Count -1 )
				saveString += ";";
		}
		
		//存储
		WelrotroSave.SetString( LocalDataSaveKey , saveString , true );
	}
}
