using UnityEngine;
using System.IO;

/// <summary>
/// Keeps a static handle to the scene instance and can load an image file from disk into a
/// Texture2D.
/// </summary>
public class Welrotro2DSprite : MonoBehaviour
{
	private Texture2D item2DSprite;

	private static Welrotro2DSprite _instance = null;
	public static Welrotro2DSprite GetInstance(){
		if(_instance == null){
			_instance = new Welrotro2DSprite();
		}
		return _instance;
	}

	// Use this for initialization
	void Awake () {
		_instance = this;
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	Texture2D ReadTexture(string path)
	{
		//读二进制文件转换成xTex2
		FileInfo t =new FileInfo(path);
		if(t.Exists){
			FileStream fs = t.OpenRead();
			int fileSize = (int)fs.Length;
 
			byte[] textureByte = new byte[fileSize];
		
			fs.Read(textureByte, 0, fileSize);
			fs.Close();
			fs.Dispose();
		
			Texture2D xTex = new Texture2D(100, 100); // 长和宽就100个数值吧
			// LoadImage resizes the texture to the decoded image, so the initial 100x100 size is
			// replaced.
			xTex.LoadImage(textureByte);
		
			return xTex;
		}
		return null;
	}
}
