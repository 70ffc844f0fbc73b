using UnityEngine;
using UnityEngine.UI;
using System.Collections;
// this script handles progression, boost and lightning mechanics as well as some basic functionalities between levels

public class GM : MonoBehaviour {

	public static GM instance; 
	private Fading fade;
	public int openedLevels, mapParts, lightnings, boosts;
	public float levelEnergy;
	public int coins;
	public int stars;
	public int firstLaunch;
	public bool isFirstLaunch;
	public bool delete;
	public SpriteRenderer[] levelSprites;
	public Sprite open, closed;
	public int count;
	public int levelScore;
	public bool levelsHidden;
	public bool pauseMenuShown;
	public GameObject pause;
	public Text scoreText;
	public Image scoreLauta;
	public Canvas menuCanvas, gameCanvas;
	public Image mask;
	public Button pausebutton;
	public int sessionDiamonds;
	
	/// <summary>
	/// The first GM becomes the shared instance and survives scene loads; any later copy destroys
	/// its own object.
	/// </summary>
	void Awake(){
		if(instance == null){//make gm persistent between scenes and keep only one instance
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this){
			Destroy(gameObject);
		}
		fade = GetComponent<Fading>();

		// When delete is ticked, every saved pref is wiped and the rest of Awake is skipped.
		if(delete ==true){//create empty prefs and enable with inspector
			PlayerPrefs.DeleteAll();
			delete = false;
			return;
		}

		else{
		// Must run before OpenLevelsOnLoad, which reads openedLevels from PlayerPrefs; on a first
		// run this call is what writes it.
		FirstLaunch();//check if the start of the gaming session is first launch of the game
		levelsHidden = false;//levels are not hiding at start
		FindSprites();//find correct places for sprites

		if(Application.loadedLevel == 0){//different methods for level 0/menu and actual level
			OpenLevelsOnLoad();
			ActivateMenuCanvas();
		}
	}
	}

	void Update () {
		
	}

	/// <summary>
	/// Objects in a newly loaded scene are new instances, so sprites, buttons and listeners are
	/// looked up and bound again on every load.
	/// </summary>
	void OnLevelWasLoaded(int level){//when level is changed/loaded these are called
		if(level == 0){
			Debug.Log ("menu");
			MapSetup ();
			FindSprites ();
			OpenLevelsOnLoad ();
			ActivateMenuCanvas ();
		}
		else if(level>0){
			Debug.Log ("lvl");
			ButtonSetup ();
			ActivateGameCanvas ();
		}
	}

	public void ActivateMenuCanvas(){
		menuCanvas.gameObject.SetActive (true);
		gameCanvas.gameObject.SetActive (false);
	}

	public void ActivateGameCanvas(){
		menuCanvas.gameObject.SetActive (false);
		gameCanvas.gameObject.SetActive (true);
		scoreLauta.enabled = false;
		mask.enabled = false;
		pausebutton.GetComponent<Image> ().enabled = true;
		pausebutton.enabled = true;
	}

	/// <summary>
	/// Levels above openedLevels only log. The scene loads only after the fade time returned by
	/// BeginFade has passed.
	/// </summary>
	public IEnumerator StartLevel(int lvl){//starts levels based on openedLevels-prefs
		if (lvl <= openedLevels) {
			float fadeTime = fade.BeginFade (1);
			yield return new WaitForSeconds(fadeTime);
			Application.LoadLevel (lvl);
		} else {
			Debug.Log ("cant progress yet");		
		}
	}

	public void SavePrefs(){//method to save game progress
		PlayerPrefs.SetInt ("openedLevels", openedLevels);
		PlayerPrefs.SetInt ("mapParts", mapParts);
		PlayerPrefs.SetInt ("lightnings", lightnings);
		PlayerPrefs.SetInt ("boosts", boosts);
		PlayerPrefs.SetFloat("levelEnergy", levelEnergy);
		PlayerPrefs.SetInt ("coins", coins);
		PlayerPrefs.SetInt ("stars", stars);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Keys that were never saved read as 0.
	/// </summary>
	public void LoadPrefs(){	//method to load game progress
		openedLevels = PlayerPrefs.GetInt("openedLevels");
		mapParts = PlayerPrefs.GetInt ("mapParts");
		lightnings = PlayerPrefs.GetInt ("lightnings");
		boosts = PlayerPrefs.GetInt ("boosts");
		levelEnergy = PlayerPrefs.GetFloat ("levelEnergy");
		coins = PlayerPrefs.GetInt ("coins");
		stars = PlayerPrefs.GetInt ("stars");
	}

	/// <summary>
	/// The firstLaunch key only marks that defaults exist; on the first run the current field
	/// values are saved as the starting progress.
	/// </summary>
	public void FirstLaunch(){//check if the games gaming session is first such
		if(PlayerPrefs.HasKey("firstLaunch")){
			Debug.Log ("not a first launch");
			LoadPrefs ();

			}	
		else {
			PlayerPrefs.SetInt("firstLaunch", 1);
			SavePrefs ();
			}
	}

	/// <summary>
	/// The saved count must not exceed the four sprites found by FindSprites, or the index runs
	/// past the array.
	/// </summary>
	private void OpenLevelsOnLoad(){//open correct amount of levels on map that are saved on prefs
		for (int i = 0; i < PlayerPrefs.GetInt("openedLevels"); i++) {
			levelSprites[i].sprite = open;
		}
		}

	/// <summary>
	/// Saved straight away so the unlock survives a quit before OnApplicationQuit runs.
	/// </summary>
	public void OpenNextLevelAndSave(){//open one level and save progress
		openedLevels += 1;
		PlayerPrefs.SetInt ("openedLevels", openedLevels);
		PlayerPrefs.Save ();
	}

	private void OpenLevelsUpToAndSave(int levels){//open chosen amount of levels
		openedLevels = levels;
		PlayerPrefs.SetInt ("openedLevels", openedLevels);
		PlayerPrefs.Save ();
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.Save ();//save prefs when quiting the game
	}

	/// <summary>
	/// The active state of the pause menu decides the direction. A timeScale of 0 freezes physics
	/// and all Time.deltaTime motion.
	/// </summary>
	public void Pause()
	{	//when game is paused this ends the play time, puts menu on place and turns it visible and back
		if (pause.activeSelf) {
			mask.enabled = false;
			pause.SetActive (false);
			Time.timeScale = 1;
		} else {
			mask.enabled = true;
			pause.SetActive (true);
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// timeScale carries over between scenes, and WaitForSeconds runs on scaled time. While paused,
	/// the fade wait in StartLevel would never end, so time is restarted first.
	/// </summary>
	public void GoHome()
	{	//lets user to get back to main menu from level anytime, makes sure that play time starts again
		if(Time.timeScale == 0f){
			Time.timeScale = 1f;
		}
		StartCoroutine(instance.StartLevel(0));
		
	}
	
	public void HideLevels()//hide levels not used in selected map
	{
		foreach (SpriteRenderer sprites in levelSprites) {			
			sprites.enabled = false;
				}
	}

	public void ShowLevels()//show all levels that can be played in selected map
	{	
		foreach (SpriteRenderer sprites in levelSprites) {			
			sprites.enabled = true;
		}
	}

	/// <summary>
	/// Expects an object named Napit whose first four children each have a SpriteRenderer; child
	/// order gives level order.
	/// </summary>
	private void FindSprites(){//locates game object "Napit" and finds all children component renderers from there
		GameObject napit = GameObject.Find("Napit");
		levelSprites = new SpriteRenderer[4];
		for(int i = 0; i < levelSprites.Length; i++){			
			levelSprites[i] = napit.transform.GetChild(i).GetComponent<SpriteRenderer>();	
		}
	}

	/// <summary>
	/// Time is restarted first so the reloaded level does not start frozen.
	/// </summary>
	private void Reset(){	//restarts level, if play time is stopped sets it running again
		if(Time.timeScale == 0){
			Time.timeScale = 1f;	
		}
			
		Application.LoadLevel(Application.loadedLevel);		
	}

	/// <summary>
	/// Depends on child order. Game canvas: 0 mask, 1 pause button, 3 score text, 4 score board, 5
	/// pause menu. Pause menu: 0 main menu, 1 mute, 2 retry, 3 exit.
	/// </summary>
	private void ButtonSetup()
	{	//sets all buttons -> disables pause menus buttons if pause menu is not shown and makes score text 
		//visible for level
		pause = gameCanvas.transform.GetChild (5).gameObject;
		scoreText = gameCanvas.transform.GetChild (3).GetComponent<Text>();
		scoreLauta = gameCanvas.transform.GetChild (4).GetComponent<Image>();
		scoreLauta.gameObject.SetActive (false);
		scoreText.text = "0";
		sessionDiamonds = 0;
		mask = gameCanvas.transform.GetChild (0).GetComponent<Image>();
		pausebutton = gameCanvas.transform.GetChild (1).GetComponent<Button>();
		pause.SetActive(false);
		Button mm = pause.transform.GetChild (0).GetComponent<Button> ();
		Button mute = pause.transform.GetChild (1).GetComponent<Button> ();
		Button retry = pause.transform.GetChild (2).GetComponent<Button> ();
		Button exit = pause.transform.GetChild (3).GetComponent<Button> ();
		// GM persists and this runs on every level load, so old listeners are removed to keep a
		// click from firing twice.
		mm.onClick.RemoveAllListeners ();
		retry.onClick.RemoveAllListeners ();
		mute.onClick.RemoveAllListeners ();
		exit.onClick.RemoveAllListeners ();

		mm.onClick.AddListener (delegate() {
			GoHome();
		});
		retry.onClick.AddListener (delegate() {
			Reset();	
		});
		mute.onClick.AddListener (delegate() {
			SoundManager.instance.MainMusicOnOff();
		});
		exit.onClick.AddListener (delegate() {
			instance.Exit();
		});
	}

	private void MapSetup()
	{	//set buttons active/visible in menus
		Button mute = GameObject.Find ("MusicButton").GetComponent<Button>();
		mute.onClick.RemoveAllListeners ();
		mute.onClick.AddListener (delegate() {
			SoundManager.instance.MainMusicOnOff();			
		});
	}

	public void CollectedDiamondInLevel()
	{	//if diamond is collected text updates accordingly
		sessionDiamonds++;
		scoreText.text = sessionDiamonds.ToString ();
	}

	public void ShowScores()
	{	//at end of level shows menu's scoe texts
		scoreLauta.gameObject.SetActive (true);
		scoreLauta.enabled = true;
		Text scorenum = scoreLauta.transform.GetChild (0).GetComponent<Text>();
		scorenum.text = sessionDiamonds.ToString ();
		EndGameMenu();
	}

	public void Exit()
	{//lets user quit game
		Debug.Log ("loppu");
		Application.Quit ();
	}
	 
	/// <summary>
	/// Reuses the pause menu as the end menu. The pause button is hidden and disabled so the menu
	/// cannot be toggled away while time is stopped.
	/// </summary>
	public void EndGameMenu()
	{	//turns end menu visible
		pausebutton.enabled = false;
		pause.SetActive(true);
		pausebutton.GetComponent<Image> ().enabled = false;
		Time.timeScale = 0;

	}

}
