/*
 * Destroys the GameObject it is attached to, letting a button close its panel.
 */
using UnityEngine;
using WelroTro;

public class CloseSelfUI : MonoBehaviour {

    public void CloseSelf()
    {
        Destroy(this.gameObject);
    }
}
