/*
 * Drives a pet's Animator through stand, win, attack, pre-attack and throw, and records the chosen
 * PET_STATE so GetPetState can report it. Each Play method starts four named states on this
 * object's Animator, then sets state. A separate light object under lightTrans is switched on and
 * given its own clip only for attack and pre-attack. Stand, win and throw switch that light off.
 * AttackCallBack and ThrowCallBack both return the pet to standing. StartThrowBlock hands the
 * throw over to battlePetData.
 */
using UnityEngine;

/// <summary>
/// Carries only empty Unity callbacks; PetAnmition below derives from MonoBehaviour directly, not
/// from this class.
/// </summary>
public class PetAnimationBase : MonoBehaviour
{
	void Start () {
		
	}
	void Update () {
		
	}
}
public class PetAnmition : MonoBehaviour
{

	public enum PET_STATE
	{
		STAND = 0,
		WIN = 1,
		ATTACK = 2,
		PREATTACK = 3,
		THROW = 4
	}
	public PET_STATE state = PET_STATE.STAND;
	public enum PET_LIGHT
	{
		BLUE = 0,
		RED = 1,
		PURPLE = 2,
		YELLOW = 3,
		GREEN = 4
	}
	public PET_LIGHT lightType = PET_LIGHT.BLUE;
	public string standName;
	public string attackName;
	public Transform parentTrans;
	public BattlePetData battlePetData;
	public Transform lightTrans = null;
	void Awake()
	{
	}
	void Start ()
	{
		// Every pet begins in the stand pose as soon as Unity starts it.
		PlayStandAnimation();
	}
	void Update () {
	
	}
	//播放待机动画
	public virtual void PlayStandAnimation()
	{
		
		Animator ator = transform.GetComponent<Animator>();
		ator.Play("standbaselayer");
		ator.Play("standelselayer");
		ator.Play("standeyelayer");
		ator.Play("standcallback");
		state = PET_STATE.STAND;
		// A null lightTrans is allowed and skipped, and the activeSelf check avoids redundant
		// SetActive calls.
		if(lightTrans != null && lightTrans.gameObject.activeSelf)
		{
			lightTrans.gameObject.SetActive(false);
		}
	}
	//播放胜利动画
	public virtual void PlayWinAnimation()
	{
		Animator ator = transform.GetComponent<Animator>();
		ator.Play("wincallback");
		ator.Play("wineyelayer");
		ator.Play("winelselayer");
		ator.Play("winbaselayer");
		state = PET_STATE.WIN;
		if(lightTrans != null && lightTrans.gameObject.activeSelf)
		{
			lightTrans.gameObject.SetActive(false);
		}
	}	
	//播放升级动画
	public virtual void PlayCharacterUpLevelAnimation()
	{
		
	} 
	
	//播放攻击动画
	public virtual void PlayAttackAnimation()
	{
		Animator ator = transform.GetComponent<Animator>();
		ator.Play("attackbaselayer");
		ator.Play("attackelselayer");
		ator.Play("attackeyelayer");
		ator.Play("attackcallback");
		state = PET_STATE.ATTACK;
		if(lightTrans != null)
		{
			if(!lightTrans.gameObject.activeSelf)
			{
				lightTrans.gameObject.SetActive(true);
			}
			// ator is reused for the light's own Animator, which plays the clip named by
			// attackName.
			ator = lightTrans.GetComponent<Animator>();
			ator.Play(attackName);
		}
	}
	public virtual void PlayPREAttackAnimation()
	{
		Animator ator = transform.GetComponent<Animator>();
		ator.Play("PREattackcallback");
		ator.Play("PREeyelayer");
		ator.Play("PREattackelselayer");
		ator.Play("PREattackbaselayer");
		state = PET_STATE.PREATTACK;
		if(lightTrans != null)
		{
			if(!lightTrans.gameObject.activeSelf)
			{
				lightTrans.gameObject.SetActive(true);
			}
			ator = lightTrans.GetComponent<Animator>();
			// Pre-attack also shows the light, but plays the standName clip rather than
			// attackName.
			ator.Play(standName);
		}
	}
	//播放投掷动画
	public virtual void PlayThrowAnimation()
	{
		Animator ator = transform.GetComponent<Animator>();
		ator.Play("throwbaselayer");
		ator.Play("throwelselayer");
		ator.Play("throweyelayer");
		ator.Play("throwcallback");
		state = PET_STATE.THROW;
		if(lightTrans != null && lightTrans.gameObject.activeSelf)
		{
			lightTrans.gameObject.SetActive(false);
		}
	}
	//获取当前状态
	public virtual PET_STATE GetPetState()
	{
		return state;
	}
	//播放攻击动画完成
	public virtual void AttackCallBack()
	{
		//播放待机动画
		PlayStandAnimation();
	}
	//播放投掷动画完成
	public virtual void ThrowCallBack()
	{
		//播放待机动画
		PlayStandAnimation();
	}

	//播放投掷块
	public virtual void StartThrowBlock(float throwTime)
	{
		// Needs battlePetData and its battleMosterData to be assigned; the monster's defense type
		// and throwTime go straight to StartAttack.
		battlePetData.StartAttack(battlePetData.battleMosterData.GetDefenseType(),throwTime);
	}
}
