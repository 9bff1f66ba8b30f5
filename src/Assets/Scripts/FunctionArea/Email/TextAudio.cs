/*
 * Hooks the music and sound play and stop buttons to click handlers through EventTriggerListener
 * when the object starts.
 */
using UnityEngine;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro;

public class TextAudio : MonoBehaviour {
    public Transform musicBtn;
    public Transform musicStopBtn;
    public Transform soundBtn;
    public Transform soundStopBtn;
    // Use this for initialization
    void Start()
    {
        // Each call works on the button's GameObject, so all four Transform fields must be set
        // before Start; assigning onClick with = replaces any handler that listener held before
        // instead of adding to it.
        EventTriggerListener.Get(musicBtn.gameObject).onClick = musicOnClick;
        EventTriggerListener.Get(musicStopBtn.gameObject).onClick = musicStopOnClick;
        EventTriggerListener.Get(soundBtn.gameObject).onClick = soundOnClick;
        EventTriggerListener.Get(soundStopBtn.gameObject).onClick = soundStopOnClick;

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void musicOnClick(GameObject obj)
    {
    }
    public void musicStopOnClick(GameObject obj)
    {
    }
    public void soundOnClick(GameObject obj)
    {
    }
    public void soundStopOnClick(GameObject obj)
    {
    }
}
