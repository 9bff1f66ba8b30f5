/*
 * Toggles the character icon's red dot by whether PlayerInfo has a new character, and passes the
 * same flag on to the map box animation.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class RoleIcon : MonoBehaviour {
	private ReadTag readTag;
	private float time;
	public MainMapBoxAnimation mapBoxAnimation;
	private void Awake() {
		readTag = GetComponentInChildren<ReadTag>();
		// Called in Awake, so mapBoxAnimation must already be assigned in the inspector.
		SetRoleState (false);
	}

	void OnEnable(){
		Debuger.Log ("@@@@@@@@@@@@@@@@@@@@@" + PlayerInfo.instance.characterList.isHaveNew);
		SetRoleState (PlayerInfo.instance.characterList.isHaveNew);
	}

    public void SetRoleState(bool status)
    {
		if (status)
		{
			// ReadTag takes 1 for shown and 2 for hidden.
			readTag.IsActivation (1);
		}
        else
        {
			readTag.IsActivation (2);
        }
        mapBoxAnimation.CharacterButtonRedPointStatus(status);
    }
}
