/*
 * Moves three layers of UI transforms sideways from their starting positions in proportion to how
 * far the device's gyroscope attitude has turned around x since a baseline. It also writes debug
 * readings to logText. Start checks gyroscope support and records each layer's starting local
 * positions, overwriting the arrays set in the inspector. Each Update then recomputes every
 * position from those starting values, so offsets never accumulate.
 */
using UnityEngine;

public class TestGyro : MonoBehaviour
{
    public Transform[] moveUILayer1;
    public Transform[] moveUILayer2;
    public Transform[] moveUILayer3;

    public Vector3[] moveUIRootPosition1;
    public Vector3[] moveUIRootPosition2;
    public Vector3[] moveUIRootPosition3;

    public UnityEngine.UI.Text logText;

    private bool enableGyro;

    private Gyroscope gyroscope;

    private Vector3 anglesRoot;

    private int logIndex;

    public float add1value = 0.02f;

    public float add2value = 0.04f;

    public float add3value = 0.05f;

    void Awake()
    {
        Debuger.Log("123");
    }

    void Start()
    {

        enableGyro = SystemInfo.supportsGyroscope;
        logText.text = "enableGyro = " + enableGyro;
        InitRootData();
    }

    private bool hasInit;

    void InitRootData()
    {
        if (enableGyro)
        {
            gyroscope = Input.gyro;
            gyroscope.enabled = true;
            // A first baseline is taken here; Update replaces it the first time the attitude reads
            // non-zero.
            anglesRoot = gyroscope.attitude.eulerAngles;
            Debuger.Log("||gyroscope.init1111111111 = " + anglesRoot);
        }
        moveUIRootPosition1 = new Vector3[moveUILayer1.Length];
        for (int i = 0; i < moveUILayer1.Length; i++)
        {
            moveUIRootPosition1[i] = moveUILayer1[i].localPosition;
        }

        moveUIRootPosition2 = new Vector3[moveUILayer2.Length];
        for (int i = 0; i < moveUILayer2.Length; i++)
        {
            moveUIRootPosition2[i] = moveUILayer2[i].localPosition;
        }

        moveUIRootPosition3 = new Vector3[moveUILayer3.Length];
        for (int i = 0; i < moveUILayer3.Length; i++)
        {
            moveUIRootPosition3[i] = moveUILayer3[i].localPosition;
        }
    }



    void Update()
    {
        if (!hasInit && enableGyro)
        {
            if (gyroscope.attitude.eulerAngles != Vector3.zero)
            {
                hasInit = true;
                anglesRoot = gyroscope.attitude.eulerAngles;

                Debuger.Log("||gyroscope.init222222222 = " + anglesRoot);
            }
        }

        if (enableGyro)
        {
            logIndex++;
            if (logIndex > 4)
            {
                logText.text = string.Empty;
                logIndex = 0;
            }
            // Each assignment to logText replaces the previous one, so the text shows the last
            // value written in the frame.
            logText.text = "gyroscope.attitude.eulerAngles = " + gyroscope.attitude.eulerAngles;
            Debuger.Log("gyroscope.attitude.eulerAngles = " + gyroscope.attitude.eulerAngles);

            Vector3 gyCha = gyroscope.attitude.eulerAngles - anglesRoot;
            logText.text = "||gyroscope.Dis = " + (gyCha);

            Debuger.Log("||gyroscope.Dis = " + (gyCha));

            float xDis = (gyroscope.attitude.eulerAngles - anglesRoot).x;
            // Wraps the difference into -180 to 180. For example, a baseline of 350 and a current
            // x of 10 give -340, which becomes 20.
            while (xDis > 180)
            {
                xDis -= 360;
            }
            while (xDis < -180)
            {
                xDis += 360;
            }
            float dis = xDis * 6f;

            float yDis = (gyroscope.attitude.eulerAngles - anglesRoot).y;
            while (yDis > 180)
            {
                yDis -= 360;
            }
            while (yDis < -180)
            {
                yDis += 360;
            }
            // With the defaults, a 20-degree turn shifts layer 1 by 0.4, layer 2 by 0.8 and layer
            // 3 by 1.0 units along local x. Only x changes; y and z keep their starting values.
            dis = xDis * add1value;



            float movep = yDis * 3f;
            for (int i = 0; i < moveUILayer1.Length; i++)
            {
                moveUILayer1[i].localPosition = new Vector3(moveUIRootPosition1[i].x + dis, moveUIRootPosition1[i].y, moveUIRootPosition1[i].z);
            }
            dis = xDis * add2value;
            movep = movep * 0.5f;
            for (int i = 0; i < moveUILayer2.Length; i++)
            {
                moveUILayer2[i].localPosition = new Vector3(moveUIRootPosition2[i].x + dis, moveUIRootPosition2[i].y, moveUIRootPosition2[i].z);
            }
            dis = xDis * add3value;
            for (int i = 0; i < moveUILayer3.Length; i++)
            {
                moveUILayer3[i].localPosition = new Vector3(moveUIRootPosition3[i].x + dis, moveUIRootPosition3[i].y, moveUIRootPosition3[i].z);
            }
        }
    }

    /// <summary>
    /// float.Parse throws if the field text is not a number, and the value is read with the current
    /// culture.
    /// </summary>
    public void add1ValueChange(UnityEngine.UI.InputField fidld)
    {
        add1value = float.Parse(fidld.text);
    }

    public void add2ValueChange(UnityEngine.UI.InputField fidld)
    {
        add2value = float.Parse(fidld.text);
    }

    public void add3ValueChange(UnityEngine.UI.InputField fidld)
    {
        add3value = float.Parse(fidld.text);
    }
}
