using UnityEngine;

/// <summary>
/// Wobbles a block for a moment (when it lands or as a hint).
/// </summary>
public class BlockShake : MonoBehaviour
{
    public float shakeTime = 0.3f;
    public float shakeAngle = 8f;
    public float shakeSpeed = 40f;

    private float lessTime = 0;

    public void StartShake()
    {
        enabled = true;
        lessTime = shakeTime;
    }

    public void StopShake()
    {
        lessTime = 0;
        transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        if (lessTime <= 0)
        {
            return;
        }
        lessTime -= Time.deltaTime;
        if (lessTime <= 0)
        {
            StopShake();
            return;
        }
        float angle = Mathf.Sin((shakeTime - lessTime) * shakeSpeed) * shakeAngle * (lessTime / shakeTime);
        transform.localEulerAngles = new Vector3(0, 0, angle);
    }
}
