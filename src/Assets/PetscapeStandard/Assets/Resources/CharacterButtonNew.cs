/*
 * Shows a block-colored icon with a count badge. Awake picks the icon from the "Blocks" sprite set
 * by the inspector-set color, and Init shows, hides or repositions the badge for a given count.
 */
using WelroTro;
using WelroTro.Data;
using UnityEngine;
using UnityEngine.UI;

public class CharacterButtonNew : MonoBehaviour
{
	public Text num;

	public Image Icon;

	public BlockColorType.BLOCK_COLOR color;

	private void Awake()
	{
		// Stays "Red" when color matches none of the cases below.
		string name = "Red";
		switch (color)
		{
		case BlockColorType.BLOCK_COLOR.PURPLE:
			name = "Purple";
			break;
		case BlockColorType.BLOCK_COLOR.RED:
			name = "Red";
			break;
		case BlockColorType.BLOCK_COLOR.GREEN:
			name = "Green";
			break;
		case BlockColorType.BLOCK_COLOR.BLUE:
			name = "Blue";
			break;
		case BlockColorType.BLOCK_COLOR.YELLOW:
			name = "Yellow";
			break;
		}
		Icon.sprite = WelrotroSprite.LoadSprite(name, "Blocks");
	}

	private void Start()
	{
	}

	public void Init(int num)
	{
		// Zero or negative hides the badge's parent object. A count of 1 puts the text at x -4,
		// and larger counts put it at x -3.
		if (num <= 0)
		{
			this.num.transform.parent.gameObject.SetActive(false);
		}
		else if (num == 1)
		{
			this.num.transform.parent.gameObject.SetActive(true);
			this.num.text = num.ToString();
			this.num.transform.localPosition = new Vector3(-4f, 1f, 0f);
		}
		else
		{
			this.num.transform.localPosition = new Vector3(-3f, 1f, 0f);
			this.num.transform.parent.gameObject.SetActive(true);
			this.num.text = num.ToString();
		}
	}
}
