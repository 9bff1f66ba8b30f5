/*
 * Animates a clock: on Start both hands loop full turns about their local z axis, and every frame
 * the clock turns to face the minor camera.
 */
using UnityEngine;
using System.Collections;

public class Horologe : MonoBehaviour
{

    public GameObject mainCamera;
    public GameObject HourHand;
    public GameObject MinuteHand;

    private Vector3 point;

    void Start()
    {
        Run();
    }
    void Update()
    {
        point.x = TimedChallengeController.instance().view.MinorCamera.gameObject.transform.position.x;
        // Keeping its own y makes LookAt turn the clock only around the vertical axis, so it does
        // not tilt toward a higher or lower camera.
        point.y = transform.position.y;
        point.z = TimedChallengeController.instance().view.MinorCamera.gameObject.transform.position.z;
        transform.LookAt(point);
    }

    void Run()
    {
        // Linear easing with a loop gives constant speed: the hour hand turns 360 degrees in 60
        // seconds and the minute hand in 10.
        RotateHand(HourHand, 60);
        RotateHand(MinuteHand, 10);
    }

    void RotateHand(GameObject hand, float time)
    {
        Hashtable args = new Hashtable();

        args.Add("easeType", iTween.EaseType.linear);
        args.Add("z", 360);
        args.Add("islocal", true);
        args.Add("time", time);
        args.Add("loopType", iTween.LoopType.loop);

        iTween.RotateAdd(hand, args);
    }

}
