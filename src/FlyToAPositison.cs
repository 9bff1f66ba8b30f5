/*
 * Moves the object from its world position at Start toward flyTarget over completeTime seconds,
 * shaped by animationCurve, and sets isFlyOver when the time is up. The timer starts in Start, or
 * in the first FixedUpdate after isStart becomes true.
 */
using UnityEngine;

public class FlyToAPositison : MonoBehaviour {

    public AnimationCurve animationCurve;

    public float completeTime;

    public RectTransform flyTarget;

    public bool isStart;

    [HideInInspector]
    public bool isFlyOver;

    Timer timer = new Timer();

    Vector3 saveCurPos;

	// Use this for initialization
	void Start () {

        if (isStart)
        {
            timer.Start();
        }

        
        saveCurPos = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        
	}


    void FixedUpdate()
    {
        if (!isStart)
        {
            return;
        }
        if (!timer.IsStartTime())
        {
            timer.Start();
        }
        if (timer.GetCurTime() >= completeTime)
        {
            isFlyOver = true;
            return;
        }


        float curTime = timer.GetCurTime();
        // The curve is sampled at normalized time; for example, completeTime 2 and curTime 0.5
        // give Evaluate(0.25). The target is re-read on each step, so a moving target is followed,
        // and no final snap happens after completeTime.
        float curLerp = animationCurve.Evaluate(curTime / completeTime);
        Vector3 disPos = flyTarget.transform.position - saveCurPos;
        transform.position = saveCurPos + disPos * curLerp;
    }
}
