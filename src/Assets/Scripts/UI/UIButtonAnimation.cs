/*
 * Gives a UGUI button a press-and-release scale animation and a click sound. Pointer down sets the
 * Small status and pointer up sets ScaleBack. Update advances the animation the status names,
 * using unscaled real time, and each animation ends by setting the status back to None. Setting
 * buttonEnable stops the animation, grays or restores the button's Images through per-button
 * material copies, and sets Button.interactable. OnDestroy destroys those copies.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.BSEase;
using System.Security.Cryptography;
using System.Security.Policy;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using WelroTro;

public class UIButtonAnimation : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
    //主要用来处理按键的动画效果
    public enum UIButtonAnimationStatus
    {
        /// <summary>
        /// CheckButtonStatus handles only None, Small and ScaleBack; for the other values it does
        /// nothing.
        /// </summary>
        UIButtonAnimationStatusNone,
        UIButtonAnimationStatusSmall,
        UIButtonAnimationStatusScaleBack,
        UIButtonAnimationStatusScalePopUp,
        UIButtonAnimationStatusScaleDisappear,
    }
    //设置按钮音效枚举
    public enum UIButtonSoundType
    {
        UIButtonSoundTypeNone,
        UIButtonSoundTypeUI_Click_Yes,
        UIButtonSoundTypeUI_Close,
        UIButtonSoundTypeUI_Click_In,
        UIButtonSoundTypeUI_Click_General,
        UIButtonSoundTypeMusic_UI_InMatch,
        UIButtonSoundTypeUI_Filp,
        UIButtonSoundTypeUI_Diamond_Add_Mult,

        /// <summary>
        /// Upper bound: OnPointerClick plays a sound only for values strictly between None and MAX.
        /// </summary>
        UIButtonSoundTypeMAX,
    }

    public int scaleBackStep;
    public UIButtonAnimationStatus status;
    public RectTransform rectTrans;
    public Button button;
    private float curTime;
    private float realdeltaTime;
    private float lastFrameTime;

	[HideInInspector]
	public string soundTypeString;

    public UIButtonSoundType soundType = UIButtonSoundType.UIButtonSoundTypeUI_Click_Yes;

    [HideInInspector]
    private bool buttonEnable_ = true;
    private List<Material> ownMaterials = new List<Material>();
    public bool buttonEnable
    {
        get { return buttonEnable_; }
        set {
                buttonEnable_ = value;
                CheckButtonEnbaleState();
            }
    }
    public bool animationEnable = true;

    public Vector3 buttonRootScale = Vector3.one;
    /// <summary>
    /// This is 17, the length of the enum prefix. Start strips it, so UIButtonSoundTypeUI_Close
    /// becomes UI_Close, the name passed to the audio source.
    /// </summary>
    public static int SoundTypePrefixLength = "UIButtonSoundType".Length;          //UIButtonSoundTypePrefix.length means soundTypeString's length
    public float scaleSmallSpeed = 2f;
    public float scaleBackSpeed = 2f;
    public static float minScaleSmall = 0.9f;
    public static float ScaleBackStepOne = 1.1f;
    public static float ScaleBackStepTwo = 0.9f;
    public static float ScaleBackStepThree = 1.05f;

    public float nowScale = 1f;

    void Start()
    {
        button.transition = Selectable.Transition.None;
        nowScale = 1f;

        // The name is computed once, so changing soundType after Start does not change the sound
        // played.
        soundTypeString = soundType.ToString();
        soundTypeString = soundTypeString.Substring(SoundTypePrefixLength);
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (buttonEnable_ && animationEnable)
        {
            status = UIButtonAnimationStatus.UIButtonAnimationStatusSmall;
        }   
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debuger.Log("OnPointerUp");
        if (buttonEnable_ && animationEnable)
        {
            status = UIButtonAnimationStatus.UIButtonAnimationStatusScaleBack;
            scaleBackStep = 0;
            // This replaces the inspector value of scaleBackSpeed on each release, so the bounce
            // runs at 3 units of scale per second.
            scaleBackSpeed = 3f;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!buttonEnable_ && animationEnable)return;
        
        if (soundType <= UIButtonSoundType.UIButtonSoundTypeNone || soundType >= UIButtonSoundType.UIButtonSoundTypeMAX)
        {
            return;
        }

		WelrotroAudioSource.GetInstance().PlaySoundOnName(soundTypeString);
    }

    /// <summary>
    /// Time.realtimeSinceStartup is used instead of Time.deltaTime, so the animation keeps running
    /// when Time.timeScale is 0.
    /// </summary>
    private void ComputeRealDeltaTime()
    {
        curTime = Time.realtimeSinceStartup;
        realdeltaTime = curTime - lastFrameTime;            //cal realDeltaTime
        lastFrameTime = curTime;
    }

    //主要用来播放按钮动画
    void Update()
    {
        ComputeRealDeltaTime();
        CheckButtonStatus();
    }

    void OnDisable()
    {
        status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
        rectTrans.localScale = buttonRootScale;
    }

    void OnDestroy()
    {
        // Only the material copies made by SetButtonIsGray are destroyed, not the shared
        // originals.
        for (int i = 0; i < ownMaterials.Count; i++)
        {
            if (ownMaterials[i] != null)
                Destroy(ownMaterials[i]);
        }
        ownMaterials.Clear();
    }

    //check状态，播放相关动画模块
    virtual public void CheckButtonStatus()
    {
        if (status == UIButtonAnimationStatus.UIButtonAnimationStatusNone)
            return;
        if (status == UIButtonAnimationStatus.UIButtonAnimationStatusSmall)
        {
            ScaleSmallAni();
        }
        if (status == UIButtonAnimationStatus.UIButtonAnimationStatusScaleBack)
        {
            ScaleBackAni();
        }
    }
    //设置按钮缩小动画
    virtual public void ScaleSmallAni()
    {
        // Example: at speed 2 and 60 frames per second, each frame removes about 0.033. The scale
        // falls from 1 to the 0.9 floor in about 0.05 seconds and stays there until release.
        nowScale -= scaleSmallSpeed * realdeltaTime;
        if (nowScale <= minScaleSmall)
        {
            nowScale = minScaleSmall;
            status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
        }
        rectTrans.localScale = buttonRootScale * nowScale;
    }

    //设置按钮回弹动画
    virtual public void ScaleBackAni()
    {
        // scaleBackStep drives four phases: up to 1.1, down to 0.9, up to 1.05, then down to 1.
        // Each phase clamps to its target before the next begins. At speed 3 from a pressed scale
        // of 0.9, the whole bounce takes about (0.2 + 0.2 + 0.15 + 0.05) / 3 = 0.2 seconds.
        if (scaleBackStep == 0)
        {
            nowScale += scaleBackSpeed * realdeltaTime;
            if (nowScale >= ScaleBackStepOne)
            {
                nowScale = ScaleBackStepOne;
                scaleBackStep++;
            }
        }
        else if (scaleBackStep == 1)
        {
            nowScale -= scaleBackSpeed * realdeltaTime;
            if (nowScale <= ScaleBackStepTwo)
            {
                nowScale = ScaleBackStepTwo;
                scaleBackStep++;
            }
        }
        else if (scaleBackStep == 2)
        {
            nowScale += scaleBackSpeed * realdeltaTime;
            if (nowScale >= ScaleBackStepThree)
            {
                nowScale = ScaleBackStepThree;
                scaleBackStep++;
            }
        }
        else if (scaleBackStep == 3)
        {
            nowScale -= scaleBackSpeed * realdeltaTime;
            if (nowScale <= 1f)
            {
                nowScale = 1f;
                status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
            }
        }
        rectTrans.localScale = buttonRootScale * nowScale;
    }

    public void CheckButtonEnbaleState()
    {
        if (buttonEnable_ == false)
        {
            // The animation is only stopped here, not reset, so a button disabled mid-press keeps
            // its current scale until OnDisable runs.
            status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
        }
        
        Image image = button.GetComponent<Image>();
        SetButtonIsGray(image, !buttonEnable_);

        // GetComponentsInChildren also returns the button's own Image, so that Image is handled
        // twice. The second call finds its copy already in ownMaterials.
        Image[] di = button.GetComponentsInChildren<Image>();
        for (int i = 0; i < di.Length; i++)
        {
            SetButtonIsGray(di[i], !buttonEnable_);
        }
        button.interactable = buttonEnable_;
    }

    /// <summary>
    /// set the button is grey(not click able)
    /// </summary>
    /// <param name="image">ui object name</param>
    /// <param name="isGray">true is grey,false is color</param>
    public void SetButtonIsGray(Image image, bool isGray)
    {
        if (image == null)
            return;

        if (image.material == null)
            return;

        // The first time an image's material is seen, it is replaced by a copy this button owns.
        // The gray flag then does not change other images that share the original. Later calls
        // find the copy in the list and reuse it.
        if (!ownMaterials.Contains(image.material))
        {
            image.material = new Material(image.material);
            ownMaterials.Add(image.material);
        }

        if (isGray)
        {
            image.material.SetInt("_ColorIsGray", 1);
        }
        else
        {
            image.material.SetInt("_ColorIsGray", 0);
        }
    }
}
