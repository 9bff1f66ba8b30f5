/*
 * Each frame, this mirrors AssetResources' load state in the file label, progress bar and percent
 * texts. With more than one asset, progress is the count ratio. With exactly one asset, it is that
 * asset's own progress. With none, the values stay unchanged. OnEnable refreshes the tip text.
 */
using UnityEngine;
using WelroTro.Data.LoadingTip;
using UnityEngine.UI;

public class LoadingLine: MonoBehaviour {

    //文件名
    public Text LoadingFileName;
    //下载速度
    public Text LoadingSpeed;
    //下载进度%
    public Text LoadingPercentage;
    //下一个进度值
    public Slider PercentageValue;
    //读取Tip
    public Text LoadingTip;
    //百分比
    public Text LoadingPercentText;
    //头像Loading动画
    public LoadingAnim LoadingAnim;    
    //记录时间
    private float time;
    //是否显示
    public bool isShowLine = true;

    // Use this for initialization
    void Start() {
    }

    void OnEnable() {
        LoadingTip.text = TipDataList.GetInstance().GetTipDescription();   
    }
    // Update is called once per frame
    void Update() {
        LoadingFileName.text = AssetResources.instance.loadAssetDescription;
        LoadingSpeed.text = string.Empty;

        if (AssetResources.instance.totalCount > 1) {
            // Example: 3 of 8 gives 0.375 and "37%"; the int cast truncates.
            PercentageValue.value = (float)AssetResources.instance.nowCount / (float)AssetResources.instance.totalCount;
            LoadingPercentage.text = ((int)((float)AssetResources.instance.nowCount / (float)AssetResources.instance.totalCount * 100)) + "%";
            LoadingPercentText.text = LoadingPercentage.text;
        } else if (AssetResources.instance.totalCount == 1) {
            // Example: a progress of 0.456 shows "45%".
            PercentageValue.value = AssetResources.instance.currentAssetProgress;
            LoadingPercentage.text = ((int)(PercentageValue.value * 100)).ToString() + "%";
            LoadingPercentText.text = LoadingPercentage.text;
        }


        if (AssetResources.instance.isHasLoadingAsset) {
            // While an asset is loading, the line shows if isShowLine is set or the description
            // contains "下载"; otherwise it hides.
            if (isShowLine || (!isShowLine && LoadingFileName.text.IndexOf("下载")!=-1)) {
                SetVisible(true);
            } else {
                SetVisible(false);
            }
        } else {
            SetVisible(false);
        }


    }

    /// <summary>
    /// 设置是否可见
    /// </summary>
    /// <param name="_show"></param>
    public void SetVisible(bool _show) {
        // During the first load step this overrides a false from the caller.
        if (AssetResources.instance.isFirstLoadStep) {
            _show = true;
        }

        LoadingFileName.gameObject.SetActive(_show);
        LoadingSpeed.gameObject.SetActive(_show);
        PercentageValue.gameObject.SetActive(_show);
        LoadingPercentage.gameObject.SetActive(_show);
        LoadingPercentText.gameObject.SetActive(_show);

        if (LoadingAnim != null) {
            LoadingAnim.SetLoadingAnim(_show);
        }
    }
}
