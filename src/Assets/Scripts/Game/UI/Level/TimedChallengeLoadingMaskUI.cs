/*
 * Plays the loading mask: a circle moves along path points under Paths, and the material's "_Mask"
 * texture offset and scale follow it each frame. The circle repeats its path until isLoaded is
 * set, and at the end of that lap it switches to zooming, where iTween animates multiple through
 * the three stages in zoomData. After the second stage CallBack runs, and the view's handler calls
 * PlayScaleAni again to play the last stage. After the last stage EndCallBack runs. Init must run
 * before MoveMask so that movePaths is filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TimedChallengeLoadingMaskUI : MonoBehaviour {
    /// <summary>
    /// 蒙版图片
    /// </summary>
    public Image LoadingRawImage;
    /// <summary>
    /// 蒙版上面的摇钱树UI
    /// </summary>
	public SkeletonAnimation LoadingTxtAni;
    /// <summary>
    /// 蒙版的圆圈
    /// </summary>
    public GameObject RoundMask;
    /// <summary>
    /// 蒙版圆圈的移动路径点父体
    /// </summary>
    public GameObject Paths;
    /// <summary>
    /// 蒙版圆圈的移动路径点
    /// </summary>
    public Transform[] movePaths;
    /// <summary>
    /// 蒙版使用的材质球
    /// </summary>
    private Material material;
    /// <summary>
    /// 关卡UI是否加载完毕
    /// </summary>
    public bool isLoaded;
    /// <summary>
    /// 蒙版是否开始缩放
    /// </summary>
    public bool isZoom;
    /// <summary>
    /// 蒙版缩放到的倍数
    /// </summary>
    public float multiple = 3;
    /// <summary>
    /// 蒙版偏移值
    /// </summary>
    private Vector2 offset;
    /// <summary>
    /// 蒙版缩放值
    /// </summary>
    private Vector2 scale;
    /// <summary>
    /// 蒙版分辨率高除以低的系数
    /// </summary>
	private float baseNum = 1.7777778f;
	/// <summary>
    /// 蒙版缩放处理
	/// </summary>
	public List<List<float>> zoomData = new List<List<float>> {
		new List<float> { 3, 2, 0.2f },
		new List<float> { 2, 50, 0.5f },
		new List<float> { 50, 0, 0.7f }
	};
    /// <summary>
    /// 上一个缩放到值的回调
    /// </summary>
    public System.Action CallBack;
    /// <summary>
    /// 缩放到值的回调
    /// </summary>
    public System.Action EndCallBack;
    /// <summary>
    /// 当前播放第几个缩放
    /// </summary>
    public int zoomIndex;

    // Use this for initialization
    void Start () {
        Init();
        MoveMask();
    }
	
	// Update is called once per frame
	void Update () {
		if (material != null) {
            if (isZoom)
            {
                Refresh();
            }
            else
            {
                // While the circle moves, the offset tracks its local position scaled by multiple
                // over the screen size; with multiple 3 and the circle at x 0, the x offset is
                // -1.75.
                offset.x = -multiple / 4 - 1 - RoundMask.transform.localPosition.x / (ScreenManager.ScreenWidth / multiple);
                offset.y = -multiple * baseNum / 4 - 1 - RoundMask.transform.localPosition.y / (ScreenManager.ScreenHeight / multiple);
            }
            // Both values are pushed to the material every frame, whichever branch computed them.
            material.SetTextureOffset("_Mask", offset);
            material.SetTextureScale("_Mask", scale);
		}
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        List<Transform> pathList = new List<Transform>();
        // Only children whose name contains "path" become waypoints, and they keep their child
        // order.
        for (int i = 0; i < Paths.transform.childCount; i++)
        {
            if (Paths.transform.GetChild(i).name.IndexOf("path") != -1)
            {
                pathList.Add(Paths.transform.GetChild(i));
            }
        }
        movePaths = pathList.ToArray();

        // The material and its first scale and offset are set only once; later Init calls just
        // rebuild the path and reset the zoom state. With multiple 3 the scale is (3, about 5.33).
        if (material == null)
        {
            material = LoadingRawImage.material;
            scale = new Vector2(multiple, baseNum * multiple);
            offset = new Vector2(multiple / 4 - 1, multiple * baseNum / 4 - 1);
            if (material != null)
            {
                material.SetTextureScale("_Mask", scale);
                material.SetTextureOffset("_Mask", offset);
            }
        }
        isZoom = false;
        zoomIndex = 0;
    }

    /// <summary>
    /// Move蒙版
    /// </summary>
    public void MoveMask()
    {
        // iTween moves RoundMask through movePaths at speed 5 and then sends MoveMaskOver to this
        // object by name.
        Hashtable ht = new Hashtable();
        ht.Add("path", movePaths);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("speed", 5f);
        ht.Add("movetopath", true);
        ht.Add("loopType", iTween.LoopType.none);
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("oncomplete", "MoveMaskOver");
        iTween.MoveTo(RoundMask.gameObject, ht);
    }

    /// <summary>
    /// 蒙版移动结束
    /// </summary>
    public void MoveMaskOver()
    {
        // Until the view sets isLoaded, each finished lap starts another lap.
        if (isLoaded)
        {
            isZoom = true;
            zoomIndex = 0;
            PlayScaleAni();
        }
        else
        {
            MoveMask();
        }
    }

    /// <summary>
    /// 刷新蒙版
    /// </summary>
    private void Refresh()
    {
        // During the zoom the offset follows multiple alone: at multiple 2 it is (-0.5, -1.5), and
        // at 50 it is (-24.5, -49.5).
        offset.x = -(multiple - 1) * 0.5f;
        offset.y = -(multiple - 1) - 0.5f;
        scale.x = multiple;
        scale.y = multiple * baseNum;
    }

    /// <summary>
    /// 蒙版缩放动画
    /// </summary>
    public void PlayScaleAni()
    {
        // An index past the end of zoomData plays nothing.
        if (zoomIndex < zoomData.Count)
        {
            SetScaleValue(zoomData[zoomIndex][0], zoomData[zoomIndex][1], zoomData[zoomIndex][2]);
        }
    }

    /// <summary>
    /// 缩放赋值
    /// </summary>
    public void SetScaleValue(float from, float to, float time)
    {
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("from", from);
        ht.Add("to", to);
        ht.Add("time", time);
        // iTween calls ScaleUpdata with each tweened value and ScaleEnd when it finishes, finding
        // both by name on this object.
        ht.Add("onupdate", "ScaleUpdata");
        ht.Add("oncomplete", "ScaleEnd");
        iTween.ValueTo(gameObject, ht);
    }

    /// <summary>
    /// 缩放更新
    /// </summary>
    private void ScaleUpdata(object obj)
    {
        multiple = (float)obj;
    }

    /// <summary>
    /// 缩放结束
    /// </summary>
    private void ScaleEnd()
    {
        // With three stages: after stage 0 the index moves to 1 and stage 1 plays. After stage 1
        // the index moves to 2 and CallBack runs, which must start stage 2. After stage 2
        // EndCallBack runs. If CallBack is null, the chain stops after stage 1.
        if (zoomIndex == zoomData.Count - 2) {
            if (CallBack != null) {
                zoomIndex++;
                CallBack();
            }
        } else if (zoomIndex == zoomData.Count - 1){
            if (EndCallBack != null) {
                EndCallBack();
            }
        } else {
            zoomIndex++;
            PlayScaleAni();
        }
    }
}
