using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A class about attackHPAnimation 
/// Play a animation about attackHP
/// </summary>
public class AttackHPAnimation : MonoBehaviour 
{
    
    //animation时间，持续多久，当大于一定值时进入下一动画阶段
    public float animationTime;
    public Text showText;
    public Image background;//是否显示背景的控制

    public static float moveTime = 0.5F;
    public static Vector3 movePostion = new Vector3(78f, 60f, 0);
    /// <summary>
    /// Equals movePostion divided by moveTime: 78 / 0.5 = 156 and 60 / 0.5 = 120 units per second.
    /// </summary>
    public static Vector3 moveSpeed = new Vector3(156f, 120, 0);//每秒120

    public static int animationStepMax = 3;//动画阶段最大值
    /// <summary>
    /// There is one duration per step, about 0.5 s in total (0.1333 + 0.1166 + 0.25).
    /// </summary>
    public static float[] stepTime = new float[] { 0.1333f, 0.1166f, 0.25f };
    /// <summary>
    /// Scale and alpha need animationStepMax + 1 entries, because step i interpolates from entry i
    /// to entry i + 1.
    /// </summary>
    public static float[] stepScale = new float[4] { 1, 1.6f, 1.8f ,1.8f };
    public static float[] stepAlpha = new float[4] { 0.3f, 0.82f , 1,0 };

    [HideInInspector]
    public AttackHPAnimationManager animationManager;//对象管理，用于返回队列

    /// <summary>
    /// Update skips any value outside 0..animationStepMax-1, so -1 marks an idle or pooled
    /// instance.
    /// </summary>
    public int animationStep = -1;//动画阶段，从0开始计算。大于动画阶段代表不播放。初始设为-1.

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
	    if(animationStep < 0 || animationStep>= animationStepMax)
        {
            return;
        }
        ShowAnimationWithStep();
        MoveAnimation();
	}



    Vector3 rootPosition = Vector3.zero;//根据随机生成结果，来确定动画的初始位置和移动方向

    /// <summary>
    /// Start animation and show text. Use the initial postion equals zero
    /// </summary>
    public void StartAnimation(string showString,Font font, bool showBackground = false)
    {
        // The int overload of Random.Range excludes the max, so each offset falls in -20..19.
        rootPosition = this.GetRootPosition();

        nowScale = stepScale[0];
        nowAlpha = stepAlpha[0];
        animationTime = 0;
        // Resetting time, step, scale and alpha here is what lets a recycled instance replay from
        // the start.
        animationStep = 0;

        showText.font = font;
        showText.color = new Color(1, 1, 1, nowAlpha);
        background.gameObject.SetActive(showBackground);
        background.color = showText.color;

        transform.localPosition = Vector3.zero + rootPosition;
        transform.localScale = Vector3.one * nowScale;
        showText.text = showString;
        this.gameObject.SetActive(true);
        transform.SetAsLastSibling();//放在最后，最后显示
    }

    private Vector3 GetRootPosition()
    {
        return new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), 0);
    }
    #region Animation

    float nowScale = 1;//当前尺寸大小,伸缩性需要补帧也算出来
    float nowAlpha = 1;//当前的透明度。具有惯性问题，需要补帧算出来

    /// <summary>
    /// Show Animation with time step.
    /// If now animation step end, animationStep explode 1, get the next step for show time frame.
    /// If over max animation step , then the step set to -1.
    /// </summary>
    void ShowAnimationWithStep()
    {
        animationTime += Time.deltaTime;
        bool isEndNowStep = false;
        //1.如果超出时间，时间设为最大，标记为该阶段结束
        if (animationTime >= stepTime[animationStep])
        {
            isEndNowStep = true;
            // Clamping makes persent reach exactly 1, so each step ends on its target alpha and
            // scale.
            animationTime = stepTime[animationStep];
        }
        //2.计算时间进度
        float persent = animationTime / stepTime[animationStep];
        // Step 0 eases out: at half its time, sin(PI/2 * 0.5) is about 0.707.
        persent = AttackHPAnimation.GetRealChangePersentShowStep(animationStep,persent);
        //3.1动画阶段，根据时间进度计算透明度和大小，从而设置对象
        nowAlpha = stepAlpha[animationStep] + (stepAlpha[animationStep + 1] - stepAlpha[animationStep]) * persent;
        nowScale = stepScale[animationStep] + (stepScale[animationStep + 1] - stepScale[animationStep]) * persent;
        //3.2真正设置
        showText.color = new Color(1, 1, 1, nowAlpha);
        background.color = showText.color;
        transform.localScale = Vector3.one * nowScale;
        //4.如果结束阶段，进入下个阶段，如果超出最大阶段，结束。
        if (isEndNowStep)
        {
            this.ToNextStep();
        }
    }

    /// <summary>
    /// Change the real persent of show step .
    /// </summary>
    /// <param name="step"></param>
    /// <param name="persent"></param>
    /// <returns></returns>
    private static float GetRealChangePersentShowStep(int step, float persent)
    {
        if (step == 0)
        {
            return Mathf.Sin((Mathf.PI / 2) * persent);
        }

        return persent;
    }

    /// <summary>
    /// Change to next step.
    /// After step final, use the AnimationManager to ReStart this to animation list.
    /// </summary>
    private void ToNextStep()
    {
        animationStep++;
        animationTime = 0;
        // After the last step the instance goes idle. It returns to the pool, or is destroyed when
        // it has no manager.
        if (animationStep >= animationStepMax)
        {
            animationStep = -1;
            if (animationManager == null)
            {
                Destroy(this.gameObject);
                return;
            }
            animationManager.RecycleOneAnimation(this);
        }
    }

    /// <summary>
    /// Move the animation object directly with MoveSpeed.
    /// </summary>
    private void MoveAnimation()
    {
        // Movement ignores the step, so the text drifts at a constant speed for the whole
        // animation.
        transform.localPosition = transform.localPosition + moveSpeed * Time.deltaTime;
    }
    #endregion
}
