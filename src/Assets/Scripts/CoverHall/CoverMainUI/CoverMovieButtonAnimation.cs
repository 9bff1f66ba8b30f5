/*
 * Each frame, this scales the object up and down between 0.9 and 1.1 on x and y, turning back at
 * each bound. A pointer held down on it pauses the pulse, and releasing the pointer resumes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelroTro;
using WelroTro.BSEase;

public class CoverMovieButtonAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    private int moveSide = 1;
    private static Vector3[] ScaleInterval = { new Vector3(0.9f,0.9f,1),new Vector3(1.1f,1.1f,1)};
    private Vector3 moveSpeed = new Vector3(0.2f, 0.2f, 0);
    private bool enableAnimation = true;

    // Update is called once per frame
    void Update() {

        if (enableAnimation) {
            // At 0.2 per second, one sweep from 0.9 to 1.1 takes about one second. The z part of
            // moveSpeed is 0, so only x and y grow.
            this.transform.localScale += moveSide * Time.deltaTime * moveSpeed;

            // Only y is tested, and x changes at the same rate. Snapping to a bound also sets z
            // back to 1.
            if (this.transform.localScale.y >= ScaleInterval[1].y) {
                this.transform.localScale = ScaleInterval[1];
                moveSide = -1;
            } else if (this.transform.localScale.y <= ScaleInterval[0].y) {
                this.transform.localScale = ScaleInterval[0];
                moveSide = 1;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        enableAnimation = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        enableAnimation = true;
    }
}
