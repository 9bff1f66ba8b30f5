using UnityEngine;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro;

public class TextBilling : MonoBehaviour
{
    public Transform billingIOS;
    // Use this for initialization
    void Start()
    {
        // Assignment replaces any onClick handler already set on this listener.
        EventTriggerListener.Get(billingIOS.gameObject).onClick = BillingOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BillingOnClick(GameObject obj)
    {
    }

}
