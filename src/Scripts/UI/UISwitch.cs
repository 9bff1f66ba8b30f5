/*
 * Two-state toggle that shows either an on child or an off child. Each pointer click flips the
 * state and sends a named message to the matching receiver. Start can center both children and
 * give them their average scale before showing the current state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISwitch : MonoBehaviour, IPointerClickHandler {

    private bool isOn; //false为当前为off显示;true为当前为on显示

    /// <summary>
    /// Setting IsOn also points the button's target graphic at the Image of the matching child. The
    /// click handler changes the field directly.
    /// </summary>
    public bool IsOn {
        get {
            return isOn;
        }
        set {
            isOn = value;
            if(btn != null)
            {
                if(isOn)
                {
                    btn.targetGraphic = onSprite.GetComponent<Image>();
                }
                else
                {
                    btn.targetGraphic = offSprite.GetComponent<Image>();
                }
            }
        }
    }//为false则为关,为true则为开

    public GameObject offSprite; //供设置用
    public GameObject onSprite; //供设置用

    public GameObject offEventReceiver; //供设置用,调用相关消息
    public GameObject onEventReceiver; //供设置用,调用相关消息

    public Button btn;

    public bool isAutoAdjustSpritePosition = true; //供设置用
    public bool isAutoAdjustSpriteScale = true; //供设置用
    public bool isAutoAdjustCollider = true; //供设置用

    public string offFunctionName = "OnSwitchOff"; //供设置用
    public string onFunctionName = "OnSwitchOn"; //供设置用

    private Vector3 averageScale;

    // Use this for initialization
    void Start () {
        //多尺寸相关处理
        if (isAutoAdjustSpritePosition)
        {
            adjustSpritePosition();
        }
        if (isAutoAdjustSpriteScale)
        {
            adjustSpriteScale();
        }
        //调整UI精灵
        updateSprite();
    }

    //调整尺寸
    private void adjustSpriteScale()
    {
        // Example: off scale (1,1,1) and on scale (1.2,1.2,1) give (1.1,1.1,1) for both children.
        averageScale = (offSprite.transform.localScale + onSprite.transform.localScale) / 2f;//取平均值
        onSprite.transform.localScale = offSprite.transform.localScale = averageScale;//都设置为平均值
    }

    //调整位置
    private void adjustSpritePosition()
    {
        offSprite.transform.localPosition = Vector3.zero; //将offSprite中心设置到与UI对象中心相同
        onSprite.transform.localPosition = Vector3.zero; //将onSprite中心设置到与UI对象中心相同
    }

    //调整盒碰撞器
    private void adjustCollider()
    {   
        // The collider size comes from averageScale, which only adjustSpriteScale sets.
        if(GetComponent<BoxCollider>()==null) //若没有盒碰撞器则添加
        {
            gameObject.AddComponent<BoxCollider>();
        }
        GetComponent<BoxCollider>().center = Vector3.zero; //使盒碰撞器中心与UI对象中心相同
        GetComponent<BoxCollider>().size = averageScale; //使盒碰撞器尺寸与平均尺寸相同
    }

    //响应点击
    public void OnPointerClick(PointerEventData eventData)
    {
        // The message goes out before the children swap. It is sent with SendMessage, using the
        // configured method name, to onEventReceiver or offEventReceiver; a null receiver sends
        // nothing.
        isOn = !isOn; //点击则改变开关状态
        if(isOn) //判断相关判断函数是否需要调用
        {
            OnSwitchOn();
        }
        else
        {
            OnSwitchOff();
        }
        updateSprite(); //更新显示
    }

    //更新精灵  
    private void updateSprite()
    {
        // Only one of the two children is active at a time.
        offSprite.SetActive(!isOn); //false为当前为off显示
        onSprite.SetActive(isOn); //true为当前为on显示
    }

    //调用相关函数
    private void OnSwitchOn()
    {
        if (onEventReceiver != null)
        {
            onEventReceiver.SendMessage(onFunctionName);
        }
    }
    private void OnSwitchOff()
    {
        if (offEventReceiver != null)
        {
            offEventReceiver.SendMessage(offFunctionName);
        }
    }
}
