/*
 * Switches a map box's visuals between three states by toggling its box, dark box, particle and
 * optional effect objects.
 */
using UnityEngine;

public class MapBoxItem : MonoBehaviour 
{
	public int boxID;

	public GameObject BX;

	public GameObject BX_DK;

	public GameObject ParticleBx;

	public GameObject ParticleBXDK;

	public GameObject BX_Effect;


	public void Start()
	{

	}
	
	public void SetBoxState(int state)
	{
		// State 0 shows the box with its own particle and no effect.
		if(state == 0)
		{
			BX.SetActive(true);
			ParticleBx.SetActive(true);
			BX_DK.SetActive(false);	
			ParticleBXDK.SetActive(false);
			if(BX_Effect != null)
			{
				BX_Effect.SetActive(false);
			}
		}
		else if(state == 1)
		{
			// State 1 shows the box with the ParticleBXDK particle and the effect, and turns on
			// the box's Animator if it has one.
			BX.SetActive(true);
            ParticleBx.SetActive(false);
            BX_DK.SetActive(false);
			ParticleBXDK.SetActive(true);
			if(BX_Effect != null)
			{
				BX_Effect.SetActive(true);
			}
			Animator ani = BX.gameObject.GetComponent<Animator>();
			if(ani != null)
			{
				ani.enabled = true;
			}
		}
		else
		{
			// Any other value shows only the dark box; BX_Effect is not changed here.
			BX.SetActive(false);
			ParticleBx.SetActive(false);
			BX_DK.SetActive(true);	
			ParticleBXDK.SetActive(false);	
		}  
    }
}
