/*
 * Plays a short floating "+N" popup: Init writes the number into both texts and starts step 0.
 * Update then interpolates alpha, scale and vertical position through ten timed steps and destroys
 * the object after the last one. The stepTime table has one entry per step while the other tables
 * have one more, because each step blends from entry k to entry k+1. Total run time is 0.07 + 7 ×
 * 0.05 + 1 + 0.5 = 1.92 seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class AddEneryAnim : MonoBehaviour {

    public Transform original;
    public Text lv;
    public Text lveffect;
    private bool isChange = false;
    public float animationTime = 0f;

    /// <summary>
    /// -1 means idle; Update only animates while the step is in 0..9.
    /// </summary>
    public int animationStep = -1;

    static float pos = -54;
    public static int animationStepMax = 10;
    /// <summary>
    /// Step k lasts stepTime[k] seconds and moves every value from table index k to index k+1;
    /// index 10 is the end pose.
    /// </summary>
    public static float[] stepTime = new float[]{ 0.07f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 1f, 0.5f };
    public static float[] stepPosition = new float[]{ 420f+pos, 441f+pos, 457f+pos, 471f+pos, 471f+pos, 471f+pos, 471f+pos, 471f+pos, 471f+pos, 471f+pos, 520+pos };
    public static float[] stepScale = new float[]{ 0.45f, 0.754f, 0.99f, 1.2f, 1.144f, 1.096f, 1.056f, 1.024f, 1f, 1f, 1f };
    public static float[] stepAlpha = new float[]{ 0.3f, 0.58f, 0.8f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 0.2f };

    private float nowScale = 1.0f;
    private float nowPos = 1.0f;
    private float nowAlpha = 1.0f;
    // Use this for initialization
    void Start () {
	
	}


    public void Init(int num)
    {
        lv.text = "+" + num.ToString();
        lveffect.text = "+" + num.ToString(); ;
        nowScale = stepScale[0];
        nowAlpha = stepAlpha[0];
        nowPos = stepPosition[0];
        SetColor(nowAlpha);
        original.localScale = Vector3.one * this.nowScale;
        original.localPosition = new Vector3(0, this.nowPos, 0);

        animationTime = 0;
        // Setting the step to 0 is what lets Update start animating; until Init runs, the step
        // stays -1.
        animationStep = 0;
    }

	// Update is called once per frame
	void Update () {

        if (animationStep < 0 || animationStep >= animationStepMax)
        {
            return;
        }
        ShowAnimationWithStep();
	}

    private static float GetRealChangePersentShowStep(int step, float persent)
    {
        return persent;
    }

    private void ShowAnimationWithStep()
    {
        animationTime += Time.deltaTime;
        bool toNext = false;
        // Clamping the time on a step's last frame makes the blend land exactly on entry k+1
        // before moving on.
        if (animationTime >= stepTime[animationStep])
        {
            toNext = true;
            animationTime = stepTime[animationStep];
        }

        // Example: halfway through step 0 (0.035 s), alpha is 0.3 + (0.58 - 0.3) × 0.5 = 0.44.
        float realPersent = animationTime / stepTime[animationStep];
            
        // Returns the fraction unchanged, so every step is linear.
        realPersent = GetRealChangePersentShowStep(animationStep, realPersent);

        nowAlpha = stepAlpha[animationStep] + (stepAlpha[animationStep + 1] - stepAlpha[animationStep]) * realPersent;
        nowScale = stepScale[animationStep] + (stepScale[animationStep + 1] - stepScale[animationStep]) * realPersent;
        nowPos = stepPosition[animationStep] + (stepPosition[animationStep + 1] - stepPosition[animationStep]) * realPersent;

        SetColor(nowAlpha);
        original.localScale = Vector3.one * this.nowScale;
        original.localPosition = new Vector3(0f, this.nowPos, 0f);

        if (toNext)
        {
            ToNextStep();
        }
    }

    private void ToNextStep()
    {
        animationStep++;
        animationTime = 0f;
        // Once step 9 is done, the popup removes its own GameObject.
        if (animationStep >= animationStepMax)
        {
            animationStep = -1;
            GameObject.Destroy(this.gameObject);
        }
    }

    private void SetColor(float target)
    {
        // Only the alpha changes; each child's RGB is kept.
        Image[] images = this.original.GetComponentsInChildren<Image>();
        for( int idx = 0 ; idx < images.Length ; idx ++ )
        {
            images[idx].color = new Color(images[idx].color.r,images[idx].color.g,images[idx].color.b,target);
        }


        Text[] texts = this.original.GetComponentsInChildren<Text>();
        for( int idx = 0 ; idx < texts.Length ; idx ++ )
        {
            texts[idx].color = new Color(texts[idx].color.r,texts[idx].color.g,texts[idx].color.b,target);
        }
    }
}
