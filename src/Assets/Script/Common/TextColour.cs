/*
 * Writes one string into two Text labels with separate colours and destroys its object on Isover;
 * the one-argument overload uses a fixed pair given as 0 to 255 channel values divided by 255.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColour : MonoBehaviour
{
	public Text labelUP;
	public Text labelDOWN;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void SetTextColour(string str,Color up,Color down)
	{
		labelUP.text = str;
		labelDOWN.text = str;
		
		labelUP.color = up;
		labelDOWN.color = down;
	}
	public void Isover()
	{
		Destroy (gameObject);
	}

	public void SetTextColour(string str)
	{
		Color up = new Color (253f /255f ,230f /255f,106f /255f, 1); 
		Color down = new Color(247f /255f, 195f/255f, 4f /255f,1);
		SetTextColour(str,up,down);
	}

}
