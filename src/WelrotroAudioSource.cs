using UnityEngine;

using WelroTro.Data.PlayerData;
namespace WelroTro{
	/// <summary>
	/// Plays sound effects as one-shots and music on a looping source, reading on/off flags and
	/// volumes from the player's saved data. Clips are found by name: two music names load straight
	/// from Resources. Other names try the "sound/Sound" asset bundle, then a main-asset lookup,
	/// then Resources. The instance registers in Awake. DynamicMusic and DynamicSound write the
	/// player's flags, which later play calls read.
	/// </summary>
	public class WelrotroAudioSource : MonoBehaviour {

	    public AudioSource musicAudio;

	    public AudioClip GameCover_Music;
	    public AudioClip Music_UI_InMatch;
	    public AudioClip Music_UI_Sng1;
	    public AudioClip Music_UI_Sng2;
	    public AudioClip Music_UI_Sng3;
	    public AudioClip Music_UI_Sng4;
	    public AudioClip Music_UI_Sng5;

	    private static WelrotroAudioSource _instance;
		
		
		public static WelrotroAudioSource GetInstance(){
			return _instance;
		}

		void Awake(){
			_instance = this;
		}
		
		
		void Start () {
		
		}
		
		void Update () {
		}
		
		public void PlaySoundOnName(string name)
		{
			// This name is logged as missing but is still looked up and played if found.
			if(name == "Match_Fence_Dust"){
				WelrotroLog.Debug("Can't find the name of the audio file, please check the file name is correct!");
			}
			AudioClip clip = GetSoundClip(name);
			if(clip == null){
				WelrotroLog.Debug("Can't find the name of the audio file, please check the file name is correct!");
				return;
			}
			playSound(clip);
		}
		
		
		public void PlaySoundOnClip(AudioClip clip){
			playSound(clip);
		}
		
		void playSound(AudioClip clip)
		{	
			AudioListener.volume = 1;
			// Effects play on the AudioSource beside the AudioListener; one is added on first use
			// if absent.
			AudioSource source = ((Component)this.transform.GetComponent<AudioListener>()).audio;
			if(source == null)
			{
				source = ((Component)this.transform.GetComponent<AudioListener>()).gameObject.AddComponent<AudioSource>();
			}
			if(PlayerInfo.instance.playerData.playerSound)
			{
				source.PlayOneShot(clip, PlayerInfo.instance.playerData.playerSoundValue);
			}else
            {
                // With sound off the clip still plays at volume 0.001, and any exception from that
                // call is swallowed.
                try
                {
                    source.PlayOneShot(clip, 0.001f);
                }
                catch (System.Exception)
                {
                }
            }
		}
		
		
		public void PlayMusicOnName(string name){
			
			AudioClip clip = GetSoundClip(name, 1);
			if(clip == null){
				WelrotroLog.Debug("Can't find the name of the audio file, please check the file name is correct!");
				return;
			}
			PlayMusic(clip);
		}
		public void PlayMusicOnClip(AudioClip clip){
			PlayMusic(clip);
		}
		
		void PlayMusic(AudioClip clip){
			
			AudioListener.volume = 1;
			musicAudio.clip = clip;
			
			
			// With music off the track still starts, at volume 0.
			if(PlayerInfo.instance.playerData.playerMusic)
			{
				musicAudio.volume = PlayerInfo.instance.playerData.playerMusicValue;
			}else
			{
				musicAudio.volume = 0;
			}
			musicAudio.Play();
			// Setting loop after Play still applies to the clip now playing.
			musicAudio.loop = true;
		}
		
		public void StopMusic(){
			musicAudio.Stop();
		}
		
		public void DynamicMusic(bool isplay){
			
			if(musicAudio != null)
			{
				// Muting keeps the clip playing in place; the flag stored below also picks the
				// volume for the next PlayMusic.
				musicAudio.mute=!isplay;
			}
			
			PlayerInfo.instance.playerData.playerMusic = isplay;
		}
		
		public void DynamicSound(float value){
			
			// Only switches sound on or off; the value is not stored as a volume.
			PlayerInfo.instance.playerData.playerSound = value > 0f;
		}

	    private AudioClip GetSoundClip(string clipName, int _musciType = 0)
	    {
	        string path = "sound/" + clipName;
	        // These two names skip the bundle and load from Resources at "sound/" plus the name.
	        if (clipName == "GameCover_Music")
	        {
	            return Resources.Load(path) as AudioClip;
	        }
	        else if (clipName == "Music_UI_InMatch")
	        {
	            return Resources.Load(path) as AudioClip;
	        }
            AudioClip clip = LoadAudioClip(clipName, "sound/Sound");
            if (clip == null)
            {
                clip = Resources.Load(path) as AudioClip;
            }
	        return clip;

	    }

	    AudioClip LoadAudioClip(string _name, string assetBunldName = null)
        {
			// Looks in the given bundle by lowercased name, then asks the main-asset lookup for
			// "sound/" plus the name, with the bundle name as second argument.
			AudioClip vclip =AssetResources.instance.GetContents<AudioClip> (assetBunldName, _name.ToLower());
			
			if (vclip == null)
			{
				vclip = AssetResources.instance.GetContentsByMainAssete<AudioClip> ("sound/"+_name, assetBunldName);
		    }

			return vclip;
        }
	}
}
