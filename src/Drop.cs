/*
 * Moves the object straight down at 50 local units per second and destroys it once its Image alpha
 * falls below 0.05.
 */
using UnityEngine;
using UnityEngine.UI;

public class Drop : MonoBehaviour {

    private Image image;

    void Start()
    {
        image = this.GetComponent<Image>();
    }

	void Update () {
        float Speed = 50.0f;
        
        transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - (Speed * Time.deltaTime));
        if (image.color.a < 0.05)
        {
            Destroy(this.gameObject);
        }

	}
}
