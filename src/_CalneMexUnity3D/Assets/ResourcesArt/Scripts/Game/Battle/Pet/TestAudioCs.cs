using UnityEngine;
using WelroTro;
using UnityEngine.UI;
//测试音频文件
public class TestAudioCs : MonoBehaviour
{
    public Text Audio;
    public string AudioName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   //读取音频
    public void  AudioTest()
    {
        // Plays whatever name the linked Text currently shows, storing it in AudioName first.
        AudioName = Audio.text;
        WelrotroAudioSource.GetInstance().PlaySoundOnName(AudioName);
    }
    // 去除gameobject
    public void Destiryis()
    {
        Destroy(gameObject);
    }
}
