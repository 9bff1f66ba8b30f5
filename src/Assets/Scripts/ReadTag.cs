/*
 * Shows or hides its GameObject from a status flag, and keeps it hidden while its Image material
 * is marked gray.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 读取标记，传入标记启用或者隐藏
/// </summary>
public class ReadTag : MonoBehaviour
{

    Material material;

    private void Awake()
    {
        Image image = GetComponent<Image>();
        if (image != null && image.material != null)
        {
            material = image.material;
        }
    }


    /// <summary>
    /// 启用或者隐藏图片
    /// </summary>
    /// <param name="status">状态，1为启用，否则隐藏</param>
	public void IsActivation(int status)
    {
        if (status == 1)
        {
            // Even with status 1, a material whose _ColorIsGray is 1 hides the object. Without an
            // Image or a material, status 1 always shows it.
            if (material != null && material.GetInt("_ColorIsGray") == 1)
            {
                gameObject.SetActive(false);

            }
            else
            {
                gameObject.SetActive(true);
            }
        
        }
        else
        {
            gameObject.SetActive(false);

        }

    }
}
