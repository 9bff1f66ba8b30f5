using UnityEngine;
using WelroTro.Data.CharacterData;
using Spine.Unity;
using UnityEngine.UI;
public class ChooseRoleItem : MonoBehaviour {
	/// <summary>
	/// This component only holds this reference and has no behaviour of its own.
	/// </summary>
	public GameObject role;

	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
	
	}
}
