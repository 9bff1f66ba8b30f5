/*
 * Reveals and hides a map's pieces one at a time on a timer. SetBigMapPart must run first: it
 * gathers the pieces into Part and switches them all off. ShowMapChildren and HiddenChildren then
 * start a repeating invoke that toggles one piece per tick and stops once the index leaves the
 * array. showIndex and showSide hold the stepping state between ticks, and the side argument picks
 * the direction.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using UnityEngine;

public class BigMap_M_N : MonoBehaviour
{
	[HideInInspector]
	public Vector3 streamerV3 = new Vector3(100f, 100f, 100f);

	public Big_Map_Main bigMainMap;

	public int StarNumber;

	public MeshRenderer[] CustomsPass;

	private GameObject guangzhu;

	public Texture[] tu;

	private int q;

	private int w;

	private int e;

	[HideInInspector]
	public GameObject[] BlockMud;

	[HideInInspector]
	public int MapID;

	[HideInInspector]
	public GameObject[] Part;

	private int showIndex;

	private int showSide;

	private GameObject buttonDown;

	public LevelManagerData levelManager;

	/// <summary>
	/// side 1 starts from the first piece and walks up, and -1 starts from the last and walks down.
	/// With 5 pieces and -1, the ticks show 4, 3, 2, 1, 0 and stop when the index reaches -1.
	/// Nothing is scheduled for an empty Part.
	/// </summary>
	public void ShowMapChildren(int side)
	{
		this.showSide = side;
		this.showIndex = 0;
		if (this.showSide == -1)
		{
			this.showIndex = this.Part.Length - 1;
		}
		if (this.Part.Length != 0)
		{
			base.InvokeRepeating("ShowNextPart", 0.05f, 0.05f);
		}
	}

	public void ShowNextPart()
	{
		this.Part[this.showIndex].SetActive(true);
		this.showIndex += this.showSide;
		if (this.showIndex < 0 || this.showIndex >= this.Part.Length)
		{
			// CancelInvoke with no arguments stops every pending invoke on this component, not
			// only this one.
			base.CancelInvoke();
		}
	}

	/// <summary>
	/// Mirrors ShowMapChildren on a faster 0.01 s tick: side 1 hides from the last piece down, and
	/// -1 hides from the first piece up.
	/// </summary>
	public void HiddenChildren(int side)
	{
		this.showSide = side;
		this.showIndex = this.Part.Length - 1;
		if (this.showSide == -1)
		{
			this.showIndex = 0;
		}
		if (this.Part.Length != 0)
		{
			base.InvokeRepeating("HiddenNextPart", 0.01f, 0.01f);
		}
	}

	public void HiddenNextPart()
	{
		this.Part[this.showIndex].SetActive(false);
		this.showIndex -= this.showSide;
		if (this.showIndex < 0 || this.showIndex >= this.Part.Length)
		{
			base.CancelInvoke();
		}
	}

	public void SetBigMapPart()
	{
		// The array has a fixed 19 slots that are filled in child order.
		this.Part = new GameObject[19];
		int num = 0;
		// Only children named AN, 1, 2, 3 or 4 count. The children of AN are each added as
		// separate pieces, while each numbered child is added as a whole.
		foreach (object obj in base.gameObject.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.name == "AN" || transform.name == "1" || transform.name == "2" || transform.name == "3" || transform.name == "4")
			{
				Debuger.Log("child.name:" + transform.name);
				if (transform.name == "AN")
				{
					IEnumerator enumerator2 = ((IEnumerable)transform.transform).GetEnumerator();
					{
						while (enumerator2.MoveNext())
						{
							object obj2 = enumerator2.Current;
							Transform transform2 = (Transform)obj2;
							this.Part[num] = transform2.gameObject;
							this.Part[num].SetActive(false);
							num++;
						}
						continue;
					}
				}
				if (transform.gameObject == null)
				{
					break;
				}
				this.Part[num] = transform.gameObject;
				this.Part[num].SetActive(false);
				num++;
			}
		}
	}

	public void SetMapID(int MapID_)
	{
		this.MapID = MapID_;
	}

	public void ChangeState()
	{
		float num = 0f;
		base.transform.localEulerAngles = new Vector3(-90f, 0f, num);
		base.transform.localPosition = Vector3.zero;
		base.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
