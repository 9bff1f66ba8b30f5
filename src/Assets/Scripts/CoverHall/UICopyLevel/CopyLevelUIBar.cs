/*
 * A single entry on the copy-level board. InitWithData locks or unlocks it, and clicks reach
 * onCilckCallback only while it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

///玩家副本UI的元素类型
public class CopyLevelUIBar : MonoBehaviour {
    //界面选项回调
    public delegate void CopyLevelUIBarOnClick(CopyLevelUIBar cell);
    /// <summary>
    /// CopyLevelUIBoard assigns this for every bar in its Start.
    /// </summary>
    public CopyLevelUIBarOnClick onCilckCallback;

    public int     CopyType;             //CopyType ==2  或者3
    public Image[] itemIcons;            //ICON
    public Text    openLabel;            //开放时间
    public Text    ButtonLabel;          //按钮名
    
    //该条目是否可以点击
    private bool enableClick;     
    

    // Use this for initialization
    void Start() {
        
    }

    /// <summary>
    /// An unlocked bar keeps the labels set in the scene. Only a locked bar gets "not open" text
    /// and its level number; for a limit of 20 the label reads "20关开启".
    /// </summary>
    public void InitWithData(bool enableClick_,int levelLimt) {
        this.enableClick = enableClick_;

        if (!enableClick) {            
            ButtonLabel.text = "未开启";
            openLabel.text = levelLimt+"关开启";        
        }

    }

    //按钮点击事件
    public void OnClickButton() {
        // enableClick defaults to false, so a bar that was never initialized ignores clicks.
        if (!enableClick) {
            return;
        }

        if( onCilckCallback != null )
            onCilckCallback(this);
    }
}
