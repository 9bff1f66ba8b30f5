using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// Sign scale.魔法阵伸缩用
/// </summary>
public class SignScale : MonoBehaviour {

	[HideInInspector]
	/// <summary>
	/// 放大魔法阵的动画
	/// </summary>
	public Animator animation;
	public GameObject parent;//父级物体
	[HideInInspector]
	/// <summary>
	/// 放大魔法阵背后物体的黑色底
	/// </summary>
	public Animator animation1;
	public GameObject menghei;
	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		
	}
	/// <summary>
	/// Both Animators are fetched on every call. This plays "Bianda" on this object and "bianbai"
	/// on menghei.
	/// </summary>
	public void Scale() {
		animation = transform.GetComponent<Animator>();
		animation.Play("Bianda");
		animation1 = menghei.transform.GetComponent<Animator>();
		animation1.Play("bianbai");
	}
public	void over(){
		// Clears the same flag SignInBoard.Over clears, then destroys the whole parent.
		MainMap_Change.changeInstance.bigmapminyesorno = false;
		Destroy (parent.gameObject);
				}
}
