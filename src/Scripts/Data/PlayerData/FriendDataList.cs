using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

/// <summary>
/// Info about friendship array.
/// </summary>
public class FriendDataList{
	/// <summary>
	/// Holds only FriendData. Every lookup casts its entries, so any other type throws
	/// InvalidCastException.
	/// </summary>
	public ArrayList Friendlist;
	/// <summary>
	/// My ranklist.
	/// </summary>
	public ArrayList MyRanklist;
	/// <summary>
	/// My friend.
	/// </summary>
	public FriendData MyFriend;

	/// <summary>
	/// Empower to accept ？
	/// </summary>
	public bool IsAccept = true;

	/// <summary>
	/// Prevents a default instance of the <see cref="FriendDataList"/> class from being created.
	/// </summary>
	private FriendDataList(){
		Friendlist = new ArrayList();
		MyRanklist = new ArrayList ();
	}

	/// <summary>
	/// The instace.
	/// </summary>
	private static FriendDataList _instace = null;
	
	/// <summary>
	/// Lazy, with no locking.
	/// </summary>
	public static FriendDataList GetInstance(){
		if(_instace == null){
			_instace = new FriendDataList();
		}
		return _instace;
	}

	/// <summary>
	/// Obtain the corresponding buddies according to suid.
	/// </summary>
	/// <returns>The friend data by SUI.</returns>
	/// <param name="suid">Suid.</param>
	public FriendData GetFriendDataBySUID(long suid){
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];
			if(fd.Item_Suid == suid){
				return fd;
			}
		}
		return null;
	}

	/// <summary>
	/// Obtain the corresponding buddies according to uid.
	/// </summary>
	/// <returns>The friend data by I.</returns>
	/// <param name="uid">Uid.</param>
	public FriendData GetFriendDataByID(long uid){
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];
			if(fd.Item_Id == uid){
				return fd;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans to the end and removes one entry, the last one with that Id. Earlier entries with the
	/// same Id stay in the list.
	/// </summary>
	public bool RemoveFriendDataByID(long uid){
		FriendData temp = null;
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];
			if(fd.Item_Id == uid){
				temp = fd;
			}
		}
		if (temp != null) {
			Friendlist.Remove(temp);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Obtain the corresponding buddies according to the nickname.
	/// </summary>
	/// <returns>The friend data by name.</returns>
	/// <param name="name">Name.</param>
	public FriendData GetFriendDataByName(string name){
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];
			// The comparison is ordinal and case-sensitive. Every scanned entry needs a non-null
			// Item_Name.
			if(fd.Item_Name.Equals(name)){
				return fd;
			}
		}
		return null;
	}
	/// <summary>
	/// Ranked my mention.
	/// </summary>
	/// <returns>The rank data by SUI.</returns>
	/// <param name="suid">Suid.</param>
	public FriendData GetMyRankDataBySUID(long suid){
		FriendData fd = null;
		for(int i = 0; i < MyRanklist.Count; i++){
			fd = (FriendData)MyRanklist[i];
			if(fd.Item_Suid == suid){
				return fd;
			}
		}
		return null;
	}

	/// <summary>
	/// Get the corresponding list according to the level.
	/// </summary>
	/// <returns>The friend data by level.</returns>
	/// <param name="level">Level.</param>
	public List<FriendData> GetFriendDataByLevel(int level){
		List<FriendData> templist = new List<FriendData> ();
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];

			// The list can hold the player's own entry. It is matched by comparing playerID with
			// Item_Id as text and left out.
			if(  PlayerInfo.instance.playerData.playerID.Equals(fd.Item_Id.ToString()) ){
				continue;
			}

			if(fd.Item_PassLevel == level){
					templist.Add(fd);
			}
		}
		// Only exact pass-level matches are kept, in the order FriendCompare gives.
		templist.Sort (new FriendCompare ());

		return templist;
	}

	public List<FriendData> GetNotAskEneryFriendDataList(){
		List<FriendData> templist = new List<FriendData> ();
		FriendData fd = null;
		for (int i = 0; i < Friendlist.Count; i++) {
			fd = (FriendData)Friendlist [i];

			if (PlayerInfo.instance.playerData.playerID.Equals (fd.Item_Id.ToString ())) {
				continue;
			}

			// Friends already asked for energy are left out.
			if (fd.Item_IsAskPhysical) {
				continue;
			}

			templist.Add (fd);

		}
		return templist;
	}

	/// <summary>
	/// Get a list of my friends.
	/// </summary>
	/// <returns>The friend data list.</returns>
	public List<FriendData> GetFriendDataList(){
		List<FriendData> templist = new List<FriendData> ();
		FriendData fd = null;
		for(int i = 0; i < Friendlist.Count; i ++){
			fd = (FriendData)Friendlist[i];

			if(  PlayerInfo.instance.playerData.playerID.Equals(fd.Item_Id.ToString()) ){
				continue;
			}
			templist.Add(fd);
		}
		return templist;
	}

}
