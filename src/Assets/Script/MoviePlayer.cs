/*
 * Plays the intro movie on first launch and then shows the cover. Start reads the
 * FIRST_MOVIE_SAVED flag. While it is 0 the movie plays, and once it is set the code goes straight
 * to MovieOver. MovieOver sets the flag to 1, removes the touch shield and clears the cover image.
 * On the first call after Start it also plays the logo animation and cover music. StartMovie can
 * run again later as a replay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoviePlayer : MonoBehaviour {
	
	public LogoContorl logoAnimation;

	public static bool hasMovie = true;

	public GameObject MovieTouchShield;
	
	public GameObject moveButton;
	
	private bool isPlayingMovie = true;
	
	public Image CoverImage;
	
	private bool showCoverPage = false;

	void Start()
	{
		if(hasMovie)
		{
			int firstSignId = WelroTro.WelrotroSave.GetInt("FIRST_MOVIE_SAVED");
			isPlayingMovie = firstSignId == 0 ? true : false;
			showCoverPage = true;

			if (isPlayingMovie) {
				StartMovie();
				TalkingDataGA.OnEvent("播放动画",null);
			}else{
				MovieOver();
			}
		}
		else
		{
			// The static hasMovie switch hides the replay button and skips straight to the cover.
			moveButton.SetActive(false);
			MovieOver();
		}
	}
	
	public void StartMovie()
	{
		isPlayingMovie = true;
		MovieTouchShield.SetActive(true);
		
		StartCoroutine(PlayLogoVedio());
		
		
		TalkDataManager.getInstance().EventWithLevel("ClickRePlayMovie");
	}
	
	public void MovieOver()
	{
		WelroTro.WelrotroSave.SetInt("FIRST_MOVIE_SAVED", 1, true);
		isPlayingMovie = false;
		MovieTouchShield.SetActive(false);
		
		// Fully transparent, so the cover image no longer hides anything.
		CoverImage.color = new Color (0, 0, 0, 0);
		
		// The flag is cleared right after, so a replay through StartMovie does not show the cover
		// again.
		if (showCoverPage) {
			ShowCover();
		}
		showCoverPage = false;
	}

	public void ShowCover()
	{
		
		logoAnimation.ActionOnce();
		
		WelroTro.WelrotroAudioSource.GetInstance().PlayMusicOnName("GameCover_Music");
	}
	
	private IEnumerator PlayLogoVedio()
	{
		string PathURL = string.Empty;
		
		PathURL = "";
		Debuger.Log("============================================" + PathURL + "     " + Application.streamingAssetsPath);
		
		int firstSignId = WelroTro.WelrotroSave.GetInt("FIRST_MOVIE_SAVED");
		if (firstSignId == 0) {
			// CancelOnInput lets a touch end playback.
			Handheld.PlayFullScreenMovie(PathURL + "movie_0.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		else {
			Handheld.PlayFullScreenMovie(PathURL + "movie_0.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		
		// MovieOver runs only after two end-of-frame waits.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		MovieOver();
	}

}
