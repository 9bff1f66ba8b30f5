/*
 * Custom vertical drag-scrolling with fling inertia for a RectTransform inside its parent.
 * EventTriggerListener callbacks only set the down, begin and up flags. Update reads the first
 * touch or the mouse each frame, moves the content by the pointer delta converted to canvas units,
 * and recomputes a fling target. After release, MoveInertia eases toward that target clamped to
 * the scroll range. Until the first press, InitReload keeps the content pinned at its start
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewText : MonoBehaviour {

	private enum MOVE_DIRECTION{
		UP,
		DOWM
	}

	private bool down;
    private bool begin = false;
	private bool up=false;

    [HideInInspector]
    public RectTransform canvasRectTrans;
    [HideInInspector]
    public Canvas canvasTrans;

    /// <summary>
    /// Looks up a canvas named PlayerInfoUICanvas, so that canvas must exist when this object
    /// awakes, because Start reads both fields.
    /// </summary>
    void Awake() {
        canvasRectTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
        canvasTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<Canvas>();
    }
	// Use this for initialization
	void Start () {

		EventTriggerListener.Get (this.gameObject).onDown = ClickDown;
        EventTriggerListener.Get(this.gameObject).onBegin = ClickBegin;
		EventTriggerListener.Get (this.gameObject).onUp = ClickUp;

		parentRectTrans = this.transform.parent.GetComponent<RectTransform> ();

        // Canvas units per screen pixel on each axis; a canvas 1136 units tall drawn over 2272
        // pixels gives 0.5, so a 100-pixel drag moves the content 50 units.
        scaleV2 = new Vector2(canvasRectTrans.rect.size.x / canvasTrans.pixelRect.size.x, canvasRectTrans.rect.size.y / canvasTrans.pixelRect.size.y);
	}
    private Vector2 scaleV2 = Vector2.zero;

    private Vector3 lastMoveV3 = new Vector3(0, 0, 0);

    private float moveDistance;

    private float moveTime;

    private Vector3 startMoveV3 = new Vector3(0, 0, 0);

    private MOVE_DIRECTION movedirection;
    
    private Vector3 targetPos;

    private RectTransform parentRectTrans;

	// Update is called once per frame
	void Update () {

        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            if (Input.touchCount > 0)
            {
                Vector2 startTmV2 = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                startMoveV3 = new Vector3(startTmV2.x, startTmV2.y, 0);
               
            }
            else {
                startMoveV3 = Input.mousePosition;
            }
            // The first frame after a press seeds lastMoveV3 with the current pointer, so the
            // first delta is zero instead of a jump from the previous gesture.
            if (down)
            {
                lastMoveV3 = startMoveV3;
                
                down = false;
            }
            // Deltas are applied only after the drag-begin event; dragging itself is not clamped.
            if (begin)
            {
                MoveScrollView(startMoveV3 - lastMoveV3, Time.deltaTime);
                lastMoveV3 = startMoveV3;
            }
        }
        
		if (up) {
            
            MoveInertia();
			
		}

        // InitReload repeats each frame until ClickDown sets reloadStart.
        if (!reloadStart) {
            InitReload();
        }
	}

    private bool reloadStart = false;
    public void InitReload(){
        RectTransform scrollRectTrans = this.transform.GetComponent<RectTransform>();
        // Half the height difference between content and parent, made positive so it also works
        // when the content is shorter; 800 inside 400 gives 200.
        float disHeight = scrollRectTrans.rect.height/2 - parentRectTrans.rect.height/2;
        disHeight = Mathf.Abs(disHeight);
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, -disHeight, this.transform.localPosition.z);
    }

    /// <summary>
    /// Clearing up also stops any inertia still running from the previous release.
    /// </summary>
    public void ClickDown(GameObject obj){
		down = true;
		up = false;
        reloadStart = true;
        WelrotroLog.Debug("ClickDown");
    }

    public void ClickBegin(GameObject obj)
    {

        begin = true;

        WelrotroLog.Debug("ClickBegin");
    }

    /// <summary>
    /// Clearing down and begin stops drag handling in Update, while up hands control to
    /// MoveInertia.
    /// </summary>
    public void ClickUp(GameObject obj){
        up = true;
        WelrotroLog.Debug("OnPointerUp");
        ReloadState();
    }

    void ReloadState(){
        down = false;
        begin = false;
    }


    void MoveScrollView(Vector3 moveV3_, float time_){
        
        
        float ct = moveV3_.y * scaleV2.y;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + ct, this.transform.localPosition.z);


        // Called after the move so the fling target is measured from the new position.
        MoveDirection(moveV3_.y * scaleV2.y, time_);
    }


    private void MoveInertia(){
        RectTransform scrollRectTrans = this.transform.GetComponent<RectTransform>();
        float disHeight = scrollRectTrans.rect.height/2 - parentRectTrans.rect.height/2;
        disHeight = Mathf.Abs(disHeight);

        // Clamps the target to [-disHeight, disHeight]; with disHeight 200, a target of 350
        // becomes 200.
        targetPos.y = Mathf.Max(-disHeight, targetPos.y);
        targetPos.y = Mathf.Min(disHeight, targetPos.y);

        // Each frame covers deltaTime × 4 of the remaining distance (about 0.067 at 60 fps), and
        // the content snaps to the target once within 1 unit.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, targetPos, Time.deltaTime *4);

        if (Mathf.Abs(targetPos.y - this.transform.localPosition.y) < 1)
        {
            up = false;
            this.transform.localPosition = targetPos;
        }
    }

    void MoveDirection(float moveY_, float time_){
        // Converts the frame's movement into a speed and projects 0.2 s ahead; 10 units in 0.02 s
        // is 500 units/s, giving a target 100 units away.
        float ct = (moveY_ / time_);
        targetPos = this.transform.localPosition + new Vector3(0,ct * 0.2f,0);
    }

	/// <summary>
	/// Shifts the current inertia target, which takes effect only while MoveInertia is running
	/// after a release.
	/// </summary>
	public void SetTargetPos(Vector3 moveV3_){
		targetPos += moveV3_;
	}
}
