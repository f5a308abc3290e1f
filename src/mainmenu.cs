/*
 * Runs the main menu. Start targets 60 fps, clears the pause flag, resets two prefs and wires the
 * buttons. Each frame, Update handles Escape by removing any web view, and looks up the
 * InitialWhiteOut. Once that white-out is done, the menu unpauses, offsets health, destroys itself
 * and loads Gameloading. PlayGame is ignored while a web view or a white-out exists, and QuitGame
 * shows an exit ad before quitting.
 */
using UnityEngine;
using System.Collections;
using Obnodor;

public class mainmenu : MonoBehaviour {
	float TwitterFlyerTimer = 0f;
	Transform TwitterButton; 
	InitialWhiteOut whiteout;
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;
		UIStuff.Pause = false;
		PlayerPrefs.DeleteKey("firstLaunch");
		PlayerPrefs.SetString("PlayerAvatar", "cute_dude");
		transform.FindChild("PlayGame").GetComponent<UIButton>().OnExecute += new UIButton.Execute(PlayGame);
		transform.FindChild("MoreGames").GetComponent<UIButton>().OnExecute += new UIButton.Execute(MoreGames);
		transform.FindChild("Rate").GetComponent<UIButton>().OnExecute += new UIButton.Execute(Rate);
		transform.FindChild("QuitGame").GetComponent<UIButton>().OnExecute += new UIButton.Execute(QuitGame);
	
		TwitterButton = transform.FindChild("Twitter");
		TwitterButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(Twitter);
	}
	void billingSupportedEvent(bool val)
	{
		print("#######################################HEY##########################################");
	}
	
	void MobclixAndroidErrorDelegate (string error)
	{
		print ("OOOOOH NOOOOO "+error);
	}
	
	void OnDestroy(){
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UniWebView browser = GetComponent<UniWebView>();
			if(browser != null)
			{
				browser.enabled = false;
				Destroy(browser);
			}
			// Only the first tk2dTextMesh among the children is relabelled and then committed so
			// the change is drawn.
			transform.GetComponentInChildren<tk2dTextMesh>().text = "More Games";
			transform.GetComponentInChildren<tk2dTextMesh>().Commit();
		}
		// Refreshed every frame, so PlayGame knows whether a white-out has already started.
		whiteout = FindObjectOfType(typeof(InitialWhiteOut)) as InitialWhiteOut;
		if(PlayerPrefs.GetInt(StaticGameVariables.IAdSave) > 0)
		{
			// The DisableAds button is hidden once the IAdSave pref is above 0.
			transform.FindChild("DisableAds").gameObject.SetActiveRecursively(false);
		}
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			// Pressing A adds an objective with a random number in its name.
			GameObjectiveDisplayer.AddObjective("dude"+Interpolation.RandomFloatInRange(1f,3f));
		}
		if(whiteout != null && whiteout.IsDone)
		{
			UIStuff.Pause = false;
			Healthbar.OffsetHealth(1000f);
			Destroy(gameObject);
			Application.LoadLevel("Gameloading");
		}
	}
	
	void Twitter(GameObject sender)
	{
		// Opens an external page in the system browser.
		Application.OpenURL("http://twitter.com/#!/examplestudio");
	}
	
	/// <summary>
	/// A UniWebView load callback; the view is shown only when loading succeeded.
	/// </summary>
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
		if(success) {
			// Load page success, you can show webview or other UI to user.
			GetComponent<UniWebView>().Show();
			print("SHOWING URL");
		} else {
			// Something wrong... Whether the url is wrong or network is down.
			print("FAILED");
		}
	}
	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
	}
	void Rate(GameObject sender)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.meteormaniax");
	}
	void MoreGames(GameObject sender)
	{
		Application.OpenURL("http://list.mobappbox.com/android?language=en&tag=mobappbox");
	}
	void QuitGame(GameObject sender)
	{
		// Destroying the button stops further presses while the exit ad is shown.
		Destroy(sender);
		JabSingleton<JabberAdManager>.Instance.ShowGameExit();
		StartCoroutine(WaitToQuit());
	}
	IEnumerator WaitToQuit()
	{
		// Application.Quit runs three seconds after the exit ad is requested.
		yield return new WaitForSeconds(3f);
		Application.Quit();

	}
	void PlayGame(GameObject sender)
	{	
		//called on button press 
		if(GetComponent<UniWebView>())
		{
			// A web view being present blocks starting the game.
			return;
		}
		if(whiteout != null)
		{
			return;
		}
		Game.Play(true);
	}
}
