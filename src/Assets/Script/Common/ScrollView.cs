/*
 * Lets the player drag one column of three pet slots up and down, then eases it onto the nearest
 * of three stops. Each frame, Update recomputes the stops from the object's name, fades each
 * slot's skill number by position, toggles the arrow objects and steps whichever ease is pending.
 * The drag handlers move the column with the pointer. On release they choose an ease by setting
 * top, down or state, and Update clears it once the column snaps. When the 宠物2 slot's image is
 * exactly opaque black, the column is kept from settling on the third stop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Stops in local space; Update resets them every frame to y -130.5, 0 and 130.5 at a
	/// per-column x, so the stop spacing is 130.5.
	/// </summary>
	public Vector3 scrollPosition0;
	public Vector3 scrollPosition1;
	public Vector3 scrollPosition2;

	private GameObject obj;
	private Vector3 endPosition;
	
	public bool center = true;
	public bool top =false;
	public bool down =false;
	/// <summary>
	/// 0 means no ease; 1 to 4 each name a target that OnEndDrag chooses and Update eases toward.
	/// </summary>
	public int state;

	private Canvas canvas;
	public float startPositionY;
	/// <summary>
	/// Holds the vertical pointer movement since the previous drag event.
	/// </summary>
	private float floPosX;

	/// <summary>
	/// Lerp factor per second: at 60 frames per second, each frame closes about 5/60, roughly 8%,
	/// of the remaining gap.
	/// </summary>
	private float time_ = 5f;
	private bool kg = true;

	private ArrayList battlePetList_ = new ArrayList();

	private PetSkillNumber skilltu0;
	private PetSkillNumber skilltu1;
	private PetSkillNumber skilltu2;

    private int upDown;
	private float m, n;
	private float begin,over,dragLength;
	float xy,ab;

	void Start()
	{
		GetPetPosition();
		// The Canvas is taken from five parents up, and OnDrag divides by its scaleFactor, so the
		// column must sit at exactly that depth under the Canvas.
		canvas = this.gameObject.transform.parent.parent.parent.parent.parent.GetComponent<Canvas>();
		skilltu0 = this.transform.FindChild("宠物0").FindChild("SkillNumber").GetComponent<PetSkillNumber>();
		skilltu1 = this.transform.FindChild("宠物1").FindChild("SkillNumber").GetComponent<PetSkillNumber>();
		skilltu2 = this.transform.FindChild("宠物2").FindChild("SkillNumber").GetComponent<PetSkillNumber>();

		switch (gameObject.name)
		{
		case "紫":
			break;

			
		case "红":
			break;
		case "绿":
			break;
		case "蓝":
			break;
		case "黄":
			break;
		}
	}

	private void GetPetPosition()
	{
	}

	void Update ()
	{
		switch (this.gameObject.name)
		{
		case "紫":
			{
				scrollPosition0 = new Vector3(- 210, - 130.5f, 0);
				scrollPosition1 = new Vector3(- 210, 0, 0);
				scrollPosition2 = new Vector3(- 210, 130.5f, 0);
                break;
			}
		case "红":
			{
				scrollPosition0 = new Vector3( - 106, - 130.5f, 0);
				scrollPosition1 = new Vector3( - 106, 0, 0);
				scrollPosition2 = new Vector3( - 106, 130.5f, 0);
				break;
			}
		case "绿":
			{
				scrollPosition0 = new Vector3(0, - 130.5f, 0);
				scrollPosition1 = new Vector3(0, 0, 0);
				scrollPosition2 = new Vector3(0, 130.5f, 0);
				break;
			}
		case "蓝":
			{
				scrollPosition0 = new Vector3(106, -130.5f,0);
				scrollPosition1 = new Vector3(106, 0,0);
				scrollPosition2 = new Vector3(106, 130.5f,0);
				break;
			}
		case "黄":
			{
				scrollPosition0 = new Vector3( 210, - 130.5f, 0);
				scrollPosition1 = new Vector3( 210, 0, 0);
				scrollPosition2 = new Vector3( 210, 130.5f, 0);
				break;
			}
		}
		
		// Runs before the five-entry collapse below, so fading always uses the three distinct
		// stops.
		SkillColor();
        // With five entries, all three stops collapse onto the first, so every ease ends there and
        // the arrows are not updated.
        if (battlePetList_.Count == 5)
		{
			scrollPosition1 = scrollPosition0;
			scrollPosition2 = scrollPosition0;
		}
		else
		{
			PdArrows();
		}

        if (this.top == true)
		{
			// Snaps once within 5.5 units, since Lerp alone only approaches the target and never
			// reaches it.
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition1, Time.deltaTime * time_);
			if (this.transform.localPosition.y >= (scrollPosition1.y - 5.5f) )
			{
				this.transform.localPosition = scrollPosition1;
				top = false;
				center = true;
			}
		}
		if(this.down == true)
		{
			// Dragged above the top stop, the column eases back to the middle stop, not the top
			// one. This is reapplied every frame because the stops are recomputed at the top of
			// Update.
			this.scrollPosition2 = this.scrollPosition1;
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition2, Time.deltaTime * time_);
			if (this.transform.localPosition.y <= (scrollPosition2.y + 5.5f))
			{
				this.transform.localPosition = scrollPosition2;
				down = false;
				center = true;
			}
		}

		if (state == 1)
		{
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition0, Time.deltaTime * time_);
			if (this.transform.localPosition.y <= (scrollPosition0.y + 5.5f))
			{
				this.transform.localPosition = scrollPosition0;
				state = 0;
			}
		}


		if (state == 2)
		{
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition1, Time.deltaTime * time_);
			if (this.transform.localPosition.y >= (scrollPosition1.y - 5.5f))
			{
				this.transform.localPosition = scrollPosition1;
				state = 0;
			}
		}

			
		if (state == 3)
		{
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition1, Time.deltaTime * time_);
			if (this.transform.localPosition.y <= (scrollPosition1.y + 5.5f))
			{
				this.transform.localPosition = scrollPosition1;
				state = 0;
			}
		}

		
		if (state == 4)
		{
                // Redirects to the middle stop when the 宠物2 image is opaque black. The column is
                // then moving down, so the check below snaps only once it is within 5.5 units
                // above centre.
                if (this.transform.FindChild("宠物2").FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
                {
                    this.scrollPosition2 = this.scrollPosition1;
                }
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollPosition2, Time.deltaTime * time_);
         
            if (this.transform.localPosition.y >= (scrollPosition2.y - 2.5f))
            {
                if (scrollPosition2 == scrollPosition1)
                {
                    if (this.transform.localPosition.y <= (5.5f))
                    {
                        this.transform.localPosition = scrollPosition2;
                        state = 0;
                    }
                }
                else
                {
                    this.transform.localPosition = scrollPosition2;
                    state = 0;
                }
            }
        }
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
        top = false;
		down = false;
		state = 0;
  
        // Records the pointer's screen y so that OnDrag can move by each event's delta.
        startPositionY =eventData.position.y;
		begin = this.transform.position.y;
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		over = this.transform.localPosition.y;
		dragLength = begin - over;
		begin = over;
		n = startPositionY;
		m = eventData.position.y;

		if(m>n)
		{
			upDown = 1;
		}
		else if(m<n)
		{
			upDown = -1;
		}
		else if(m==n)
		{
			upDown = 0;
		}
		// Moves by the delta since the last event, converted from screen pixels to canvas units;
		// for example, a 20 px move at scaleFactor 2 shifts the column 10 units.
		floPosX = eventData.position.y - startPositionY;
		startPositionY =  eventData.position.y;
		this.gameObject.transform.localPosition += new Vector3(0, floPosX /canvas.scaleFactor, 0);
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		top = false;
		down = false;
		state = 0;


		// Release outside the stops: below the first stop, top eases up to the middle stop; above
		// the third stop, down eases back to the middle stop.
		if (this.transform.localPosition.y < scrollPosition0.y)
		{
			top = true;
		}
		if (this.transform.localPosition.y > scrollPosition2.y)
		{
			down = true;
		}

		// Midpoints are half of each outer stop because the middle stop sits at y 0. For example,
		// a release at y -40 is above -65.25 and below 0, so state 2 eases up to 0, while a
		// release at y 100 gives state 4 toward 130.5. A release exactly on a stop sets no ease.
		if (transform.localPosition.y > scrollPosition0.y)
		{
			if (transform.localPosition.y <= scrollPosition0.y / 2)
			{
				state = 1;
			}
		}
		if (transform.localPosition.y > scrollPosition0.y / 2)
		{
			if (transform.localPosition.y < scrollPosition1.y)
			{
				state = 2;
			}
		}
		if (transform.localPosition.y > scrollPosition1.y)
		{
			if (transform.localPosition.y <= scrollPosition2.y / 2)
			{
				state = 3;
			}
		}
		if (transform.localPosition.y > scrollPosition2.y / 2)
		{
			if (transform.localPosition.y < scrollPosition2.y)
			{
				state = 4;
			}
		}

	}
	
	private void PdArrows()
	{
		// Shows only the 下 arrow at or below the first stop and only 上 at or above the third.
		// Between them both show, except that only 上 shows when the 宠物2 image is opaque black.
		if (this.transform.localPosition.y <= scrollPosition0.y)
		{
			GetGameObject(this.gameObject.name, "下").SetActive(true);
			GetGameObject(this.gameObject.name, "上").SetActive(false);
		}
		if (this.transform.localPosition.y > scrollPosition0.y)
		{
			if (this.transform.localPosition.y < scrollPosition2.y)
			{
					if (this.transform.FindChild("宠物2").FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
					{
						GetGameObject(this.gameObject.name, "上").SetActive(true);
						GetGameObject(this.gameObject.name, "下").SetActive(false);
					}
					else
					{
						GetGameObject(this.gameObject.name, "上").SetActive(true);
						GetGameObject(this.gameObject.name, "下").SetActive(true);
					}
			}
		}
		if (this.transform.localPosition.y >= scrollPosition2.y )
		{
			GetGameObject(this.gameObject.name, "上").SetActive(true);
			GetGameObject(this.gameObject.name, "下").SetActive(false);
		}
	}
	
	
	private GameObject GetGameObject(string str,string str0)
	{
		// Arrow objects are looked up three parents up by column name + 箭头 + direction; if no such
		// child exists, reading .gameObject throws.
		obj = this.gameObject.transform.parent.parent.parent.FindChild(str + "箭头" + str0).gameObject;
		return obj;
	}

    public float GetPetBattle()
    {
        // The local y tells callers where the column rests: -130.5, 0 or 130.5 for the three
        // stops.
        return transform.localPosition.y;
    }

	public void AllPetBattle(int i)
	{
		// 1 and 2 jump straight to the middle and top stops at the column's x; 0 and any other
		// value leave the position unchanged.
		switch (i)
		{
			case 0:
				break;
			case 1:
					this.transform.localPosition = new Vector3 (scrollPosition0.x, 0, 0);
				break;
			case 2:
					this.transform.localPosition = new Vector3 (scrollPosition0.x, 130.5f, 0);
				break;
		}
	}

    private void SkillColor()
    {
        // Skill 0 is fully opaque at the first stop and falls linearly to 0 at the middle stop;
        // for example, y -65.25 gives 0.5.
        if (this.transform.localPosition.y <= scrollPosition0.y)
        {
            skilltu0.SetSkillDiaphane(1.0f);
            upDown = 0;
        }

        if (this.gameObject.transform.localPosition.y > scrollPosition0.y)
        {
            if (this.gameObject.transform.localPosition.y < scrollPosition1.y)
            {
               xy = -(this.transform.localPosition.y) / 130.5f;
               skilltu0.SetSkillDiaphane(xy);
            }
        }

        if (this.transform.localPosition.y >= scrollPosition1.y)
        {
            skilltu0.SetSkillDiaphane(0);
            upDown = 0;
        }

        // Skill 1 stays at 1 up to the middle stop and fades over the next 130.5 units; for
        // example, y 32.625 gives 0.75. An opaque black 宠物图 forces 0.
        if(this.transform.localPosition.y <= scrollPosition1.y)
        {
            if(skilltu1.transform.parent.FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
            {
                skilltu1.SetSkillDiaphane(0);
            }
            else
                skilltu1.SetSkillDiaphane(1);
        }

        if (this.gameObject.transform.localPosition.y > scrollPosition1.y)
        {
            if (this.gameObject.transform.localPosition.y < scrollPosition2.y)
            {
                if (skilltu1.transform.parent.FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
                {
                    skilltu1.SetSkillDiaphane(0);
                }
                else
                {
                    ab = (130.5f - this.transform.localPosition.y) / 130.5f;
                    skilltu1.SetSkillDiaphane(ab);
                }
            }
        }

        if (this.transform.localPosition.y >= scrollPosition2.y)
        {
            skilltu1.SetSkillDiaphane(0);
        }

        if (this.transform.localPosition.y <= scrollPosition2.y)
        {
            if(skilltu2.transform.parent.FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
            {
                skilltu2.SetSkillDiaphane(0);
            }
            else
                skilltu2.SetSkillDiaphane(1);
        }

        // Skill 2 fades between the top stop and 261, which is twice the spacing; for example, y
        // 195.75 gives 0.5.
        if (this.gameObject.transform.localPosition.y > scrollPosition2.y)
        {
            if (this.gameObject.transform.localPosition.y < 261f)
            {
                if (skilltu2.transform.parent.FindChild("宠物图").GetComponent<Image>().color == new Color(0, 0, 0, 1))
                {
                    skilltu2.SetSkillDiaphane(0);
                }
                else
                {
                    ab = (261f - this.transform.localPosition.y) / 130.5f;
                    skilltu2.SetSkillDiaphane(ab);
                }
            }
        }

        if (this.transform.localPosition.y >= 261f)
        {
            skilltu2.SetSkillDiaphane(0);
        }

    }
}
