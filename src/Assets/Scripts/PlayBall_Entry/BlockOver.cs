/*
 * Holds UI and spine animation references; its handlers reset the global animation speed to 1, and
 * Overup also destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockOver : MonoBehaviour
{
	public Image image;
	public Image PET2;
	public Image attacknull;
	public Text text;
	public OneTimeSpineAni UpPetAnimationPrefabs;
	private string addtack;
	private string addtack1;
	private string addtack2;
	private string addtack3;
	public OneTimeSpineAni Upad;

	void Start()
	{
		Transform a = this.gameObject.transform.parent;
		Debuger.Log("hahahha" + a.localPosition);

	}

	public void StartScaleRole()
	{
	}

	public void DeletaAllOver()
	{
		LinesDefine.GAME_ANIMATION_SPEED = 1;
	}

	void AttackOver(OneTimeSpineAni ani)
	{
		// Reparents the finished animation under the image, places it 500 units below at scale 90
		// and plays a named clip.
		ani.transform.parent = image.transform;
		ani.transform.localPosition = new Vector3(0, -500, 0);
		ani.transform.localScale = new Vector3(90, 90, 1);
		ani.PlayerAnimation("Pet_4_1Attack01");
	}

	void Overup()
	{
		LinesDefine.GAME_ANIMATION_SPEED = 1;
		Destroy(this.gameObject);
	}
}
