/*
 * Wraps one string of guide trigger data given to the constructor.
 */
using UnityEngine;

public class HttpTriggerGuideData {

    public string GuideTriggerData;

    public HttpTriggerGuideData(string Data_)
    {
        this.GuideTriggerData = Data_;
    }
}
