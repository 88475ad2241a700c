/*
 * Runs a level's two swipe mini-games from one component. It reads the first touch on Android and
 * iPhone, or mouse and axis input elsewhere, and turns each gesture into an Up, Down, Left or
 * Right action. In mode 1 that action applies an arithmetic step to a displayed number. In mode 2
 * it must match a pattern of arrows before a time bar drains. StopAction or StopActionGame2 start
 * a round, and Game1Win or NextFleche end it with a win; both pause and resume the character
 * animators and AnimatorTimeline. Pause, resume, game over, paid continue and the pepper button
 * all read and write the shared InGame, PimentMode, ModeDeJeu and Time.timeScale state, and
 * GoScore grades the level into PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwipeDetector : MonoBehaviour {

	/// <summary>
	/// StopMorphers sets the Animator speed of each entry to 0 while a round runs, and
	/// ResumeMorphers sets it back to 1 after a win. Every entry needs an Animator component.
	/// </summary>
	public GameObject[] CharactersMorph;
	/// <summary>
	/// Number of moves left in mode 1. Each mode-1 swipe takes one, a pepper adds 10 and a paid
	/// continue sets it to exactly 10. Start copies its first value into StartActionsNb for
	/// scoring.
	/// </summary>
	public int ActionNb =10;
	[HideInInspector]
	public GameObject ChiffreObj;
	public ParticleSystem WinParicle;
	[HideInInspector]
	private enum Mode{GameMode1,GameMode2}
	public enum SwipeDirection{None,Up,Down,Left,Right}
	/// <summary>
	/// Number of tool unlocks already played. Wait3 raises it by one only when ThreeStarsAchieved
	/// equals 5, 10, 15, 20 or 25 at the matching step, and saves it under "UnlockID".
	/// </summary>
	public static int UnlockID;
	//Permet de donner les opérations à l'avance ce script et liberer pour aller vas dans ChangingClass2
	public static bool UpMultiply = false;
	public static bool LeftMultiply = true;
	public static bool DownMultiply = false;
	public static bool RightMultiply = true;
	public static string UpOperation = "+1";
	public static string DownOperation = "-1";
	public static string LeftOperation = "0.5";
	public static string RightOperation = "2";
	//Ici le camera GUI du premier jeu
	public Camera TreeDGUICamera;
	//Changents differentes zone tactile pour variation en fonction des plateformes
	private float comfortZone = 80;
	private float minSwipeDist = 30;
	private float maxSwipeTime = 2;
	/// <summary>
	/// Gates swipe handling and the mode-2 timer. It becomes true when a round starts, resumes or
	/// is continued, and false on a win, a pause, a game over or a reset.
	/// </summary>
	private bool InGame = false;
	public TextMesh Actions;
	/// <summary>
	/// Counts mode-1 moves across the whole level; it is never reset here. GoScore compares it with
	/// StartActionsNb.
	/// </summary>
	private int ActionUsed = 0;


	//Canvas principale
	private GameObject Interface;
	/// <summary>
	/// Index of the current objective. The same index is used into ObjectifChiffre,
	/// Game2.ObjectifGame2, Game2.TempsReponse, Game2.MemoryGame and Game2.ParrticleWinPlace.
	/// </summary>
	private int NumObj = 0;
	public TextMesh Chiffre;
	public TextMesh[] ObjectifChiffre;//Chiffres objectifs

	//Répartition en scripts différents
	public Game2Class Game2;
	public ScoreClass Score;
	public PauseClass Pause;
	public GameOverClass GameOver;
	public PimentClass Piment;

	/// <summary>
	/// Number parsed from Chiffre at the start of each mode-1 move.
	/// </summary>
	private float Result;

	[HideInInspector]
	public SwipeDirection lastSwipe;//Variable qui contrôle le swipe direction pour jeu 2
	[HideInInspector]
	public float lastSwipeTime;



	/// <summary>
	/// Fraction of the time bar's height removed in the current frame by Timer.
	/// </summary>
	private float Timing;
	private float m_refreshTime = 1.0f;
	/// <summary>
	/// The frame-rate probe below runs only once per scene, because nothing sets FpsTest back to
	/// false.
	/// </summary>
	private bool FpsTest=false; //Variable True/False qui permet de vérifier les FPS dans la partie
	public AudioClip Game; //Clip son bruit à chaque swipe
	public AudioClip GameWin; //Clip son de la victoire en fin d'action
	public AudioClip LevelSuccess; //Clip son de la victoire mais des peppers
	public AudioClip GameOverSound; //Clip son de la defaite dans le jeu 2
	private int m_frameCounter =0;
	private float m_timeCounter=0;
	private float m_lastFramerate=0;


	/// <summary>
	/// Decides how GetUp, GetDown, GetLeft and GetRight treat a move. As an enum it defaults to
	/// GameMode1 until StopActionGame2 sets GameMode2.
	/// </summary>
	private Mode ModeDeJeu;
	//Mode de jeu qui ne variera plus qu'entre les modes 1 ou 2


	private float startTime;
	/// <summary>
	/// Set on TouchPhase.Began. Each flag is cleared during the drag once the finger drifts more
	/// than comfortZone along the other axis.
	/// </summary>
	private Vector2 startPos;
	private bool couldBeSwipeY;
	private bool couldBeSwipeX;

	private int StartActionsNb=0;
	/// <summary>
	/// Selects what the pepper button does. PimentBehavior acts only on 2 (refill the time bar) and
	/// 3 (add 10 actions). 0 is set on pause, game over and the score screen, and 1 between rounds.
	/// </summary>
	private int PimentMode =0;
	private bool AvanceRapide = false;
	/// <summary>
	/// Cached in Start and used by pause and resume to set pitch. StopAction, StopActionGame2 and
	/// GoScore fetch their own local arrays instead.
	/// </summary>
	private AudioSource[] Enfants;
	/// <summary>
	/// Star counts as loaded in Start. Wait3 reads it to learn whether this level already had three
	/// stars before this run.
	/// </summary>
	private int[] LevelStat;
	private bool Crafting =false;
	// Use this for initialization
	void Awake () {
		// EnablePiment shows the button again half a second after Start.
		Pause.PauseButton.gameObject.SetActive(false);
		//On enlève le PauseButton pour pas qu'il soit visible qu'on peut resume le jeu
	}

	void Start () {
		audio.volume = 0.6f;
		LevelStat = PlayerPrefsX.GetIntArray("Scores");
		//On initialise tout les variables et tout ce qui doit l'être
		InGame = false;
		Enfants = gameObject.GetComponentsInChildren<AudioSource>();

		// The number text's parent is the object that plays the Rotate360 clips, and that object's
		// parent is the mode-1 interface. Chiffre must therefore sit two levels below the
		// interface.
		ChiffreObj = Chiffre.transform.parent.gameObject;
		Interface = ChiffreObj.transform.parent.gameObject;

		Score.Interface3 = Score.TreeDGUICamera3.transform.parent.gameObject;
		Actions.text = "Actions : " + ActionNb;
		// Full-height scale of the time bar, kept so it can be restored after a win, a pepper or a
		// continue.
		Game2.BarreScale = Game2.TimeBar.transform.localScale;

		StartActionsNb = ActionNb;


		Pause.PlayTextNormal = Pause.PauseButton.texture; //Boutton pause
		Pause.GUIPauseButton = Pause.PauseButton.pixelInset;
		// Screen.width and Screen.height are ints, so this is integer division. For 800x480 the
		// size is 1280/22 = 58 pixels, set one eighth of its width from the anchor and 1.1 heights
		// below it.
		Pause.GUIPauseButton.width = (Screen.width + Screen.height)/22;
		Pause.GUIPauseButton.height = Pause.GUIPauseButton.width;
		Pause.GUIPauseButton.x = Pause.GUIPauseButton.width/8;
		Pause.GUIPauseButton.y = -Pause.GUIPauseButton.height*1.1f;
		Pause.PauseButton.pixelInset = Pause.GUIPauseButton;

		Piment.PlayTextNormal = Piment.PimentButton.texture; //Boutton piment
		Piment.GUIPimentButton = Piment.PimentButton.pixelInset;
		Piment.PimentNumber.text = "x"+PimentClass.PimentCount;
		// Same integer sizing, giving 1280/17 = 75 pixels for 800x480. The button sits one full
		// size left of and below its anchor, and the count label uses y = -75/1.7 - 30, about
		// -74.1.
		Piment.GUIPimentButton.width = (Screen.width + Screen.height)/17;
		Piment.GUIPimentButton.height = Piment.GUIPimentButton.width;
		Piment.GUIPimentButton.x = -Piment.GUIPimentButton.width;
		Piment.GUIPimentButton.y = -Piment.GUIPimentButton.height;
		float valx = Piment.GUIPimentButton.x;
		float valy = Piment.GUIPimentButton.y/1.7f-30;
		Piment.PimentNumber.pixelOffset =new Vector2(valx,valy);
		Piment.PimentButton.pixelInset = Piment.GUIPimentButton;
		StartCoroutine(EnablePiment());
	}

	/// <summary>
	/// Polls a flag set outside this class. GetPayedContinue only clears it when the player has
	/// more than one pepper, so with fewer the call repeats every fixed step.
	/// </summary>
	void FixedUpdate(){
		if(ButtonPayePimentContinue.PayePiment == true){
			GetPayedContinue();
			//Continue qui est payé pour relancer le jeu (vies inifnies)
		}
	}


	void Update () {

		// Counts frames until a second of deltaTime has passed, then divides frames by time. For
		// example, 18 frames in 1.01 s gives about 17.8 FPS, which is under 20, so shadows are
		// turned off on the object named "Directional light".
		if(FpsTest== false){
			if(m_timeCounter < m_refreshTime)
			{
				m_timeCounter += Time.deltaTime;
				m_frameCounter++;
			}else{
				m_lastFramerate = m_frameCounter/m_timeCounter;
				m_frameCounter = 0;
				m_timeCounter = 0.0f;
				FpsTest=true;
				if(m_lastFramerate < 20){
					GameObject.Find("Directional light").light.shadows =LightShadows.None;
					// Si le FPS de l'appareil est inférieur à 20 il enleve les ombres
				}
			}
		}


		// Escape toggles pause with the same methods the pause button uses.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(Pause.PauseON == false){
				PauseBehavior();
			}else if(Pause.PauseON == true){
				ResumeBehavior();
			}
		}

		if(InGame == true && ModeDeJeu == Mode.GameMode2){ //Timer in game2
			Timer();
		}

		// Only the first touch is read. The pause and pepper buttons respond on release, whether
		// or not a round is running.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{ //The section of code below is for apple and android (Touch input)
			if(Input.touchCount > 0){ //Picks up any touch event with a specific finger
				Touch touch = Input.touches[0];

				// A release over a button is still passed to the swipe logic below, so a long
				// enough drag that ends on a button also counts as a move.
				if(touch.phase == TouchPhase.Ended && Pause.PauseButton.HitTest(touch.position)){
					if(Pause.PauseON == false){
						PauseBehavior();
					}else if(Pause.PauseON == true){
						ResumeBehavior();
					}
				}

				if(touch.phase == TouchPhase.Ended && Piment.PimentButton.HitTest(touch.position)){
					PimentBehavior();
				}

				if(InGame == true){ //Car la boucle fonctionnera tout le temps sans ça donc restreint l'éxecution à l'entré dans le jeu
					switch (touch.phase){
						// A new touch clears the previous direction and reopens both axes.
						case TouchPhase.Began:
							lastSwipe = SwipeDirection.None;
							lastSwipeTime = 0;
							couldBeSwipeY =true;
							couldBeSwipeX = true;
							startPos = touch.position;
							startTime = Time.time;
							break;
						
						// Drifting more than comfortZone sideways rules out a vertical swipe, and
						// drifting vertically rules out a horizontal one. The check only runs on
						// Moved frames.
						case TouchPhase.Moved: //Principe pour voir si la personne à bien swipé (https://docs.unity3d.com/Documentation/ScriptReference/Input.html)
							if(Mathf.Abs(touch.position.x - startPos.x) > comfortZone){
								Debug.Log("Not a swipe. Swipe strayed " + (int)(Mathf.Abs(touch.position.x - startPos.x)) +"px which is " + (int)(Mathf.Abs(touch.position.x - startPos.x) - comfortZone) + "px outside the comfort zone.");
								couldBeSwipeY = false;
							}
							if(Mathf.Abs(touch.position.y - startPos.y) > comfortZone){
								Debug.Log("Not a swipe. Swipe strayed " + (int)(Mathf.Abs(touch.position.y - startPos.y)) +"px which is " + (int)(Mathf.Abs(touch.position.y - startPos.y) - comfortZone) + "px outside the comfort zone.");
								couldBeSwipeX = false;

							}
							break;
						// Distance is measured from start to release only. The vertical test uses
						// >= against the sideways offset and the horizontal test uses >, so a
						// perfect diagonal counts only as vertical. For example, start (100,100)
						// and end (100,180) after 0.3 s in mode 2 is an 80 px Up.
						case TouchPhase.Ended:
							if(couldBeSwipeY){//Lorsque couldBeSwipeY == true
								float swipeTime = Time.time - startTime;
								float swipeDist = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
								if((swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist) && swipeDist >= Mathf.Abs(touch.position.x - startPos.x)){
									//So if the touch has travelled a certain distance in a short time its a swipe... (un seul axe par swipe : le plus long)
									float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
									if(swipeValue > 0)//up swipe
										GetUp();
									else if(swipeValue < 0)//down swipe
										GetDown();

									// Stamps when a swipe was accepted; lastSwipe itself is set
									// inside GetUp and GetDown.
									lastSwipeTime = Time.time;
									Debug.Log("Found a swipe!  Direction: " + lastSwipe);
								}
							}
							if(couldBeSwipeX){//Lorsque couldBeSwipeX == true
								float swipeTime = Time.time - startTime;
								float swipeDist = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
								if((swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist) && swipeDist > Mathf.Abs(touch.position.y - startPos.y)){
									float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
									if(swipeValue > 0)
										GetRight();//right swipe
									else if(swipeValue < 0)//left swipe
										GetLeft();
									lastSwipeTime = Time.time;
									Debug.Log("Found a swipe!  Direction: " + lastSwipe);
								}
							}
							break;
					}
				}
			}
		}
		else
		{ //This section of code is for desktop - does same as above but with mouse commands instead
			// The desktop path uses the same button handling, but axis input acts directly with no
			// distance or time thresholds.
			if(Input.GetButtonDown("Fire1") && Pause.PauseButton.HitTest(Input.mousePosition)){
				if(Pause.PauseON == false){
					PauseBehavior();
				}else if(Pause.PauseON == true){
					ResumeBehavior();
				}
			}

			if(Input.GetButtonDown("Fire1") && Piment.PimentButton.HitTest(Input.mousePosition)){
				PimentBehavior();
			}
			// Any positive or negative axis value triggers the move, and input is reset before
			// each one.
			if(Input.GetAxis("Vertical") > 0 && InGame)
			{
				Input.ResetInputAxes();
				GetUp();
			}

			// Treat input for vertical plane
			if(Input.GetAxis("Vertical") < 0 && InGame)
			{
				Input.ResetInputAxes();
				GetDown();
			}

			// Treat input for horizontal plane
			if(Input.GetAxis("Horizontal") > 0 && InGame)
			{
				Input.ResetInputAxes();
				GetRight();
			}
			if(Input.GetAxis("Horizontal") < 0 && InGame)
			{
				Input.ResetInputAxes();
				GetLeft();
			}
		}
	}


	/// <summary>
	/// Starts a mode-1 round for objective NumeroObjectif. It sets the mode-1 thresholds, restores
	/// pitch and time scale, and seeds the number from CompteurChiffreCommence when present;
	/// otherwise it keeps the current text, which is "1" after a previous win. It then shows the
	/// objective, starts its RandomObjectivNum coroutine if any, hands the target text to
	/// BonusMalus, and freezes the characters and the timeline. The index must be valid for
	/// ObjectifChiffre.
	/// </summary>
	public void StopAction(int NumeroObjectif) {
		AudioSource[] Enfants = gameObject.GetComponentsInChildren<AudioSource>();


		// Mode 1 needs a longer (70 px) and quicker (1 s) swipe with less drift (65 px) than mode
		// 2.
		comfortZone = 65;
		minSwipeDist = 70;
		maxSwipeTime = 1;


		foreach(AudioSource Child in Enfants){
			// Restores normal pitch on each child AudioSource, since pausing sets it to 0.
			Child.audio.pitch = 1;
		}


		audio.pitch = 1;
		Time.timeScale = 1;
		Piment.PimentButton.texture = Piment.PimentActions;
		audio.PlayOneShot(Game);
		ModeDeJeu = Mode.GameMode1;
		InGame = true;
		NumObj = NumeroObjectif;

		if(ObjectifChiffre[NumObj].GetComponent<CompteurChiffreCommence>() != null){
			Chiffre.text = "" + ObjectifChiffre[NumObj].GetComponent<CompteurChiffreCommence>().ChiffreDebutCube;
		}

		ObjectifChiffre[NumObj].transform.parent.gameObject.SetActive(true);

		if(ObjectifChiffre[NumObj].GetComponent<RandomObjectivNum>() != null){
			StartCoroutine(ObjectifChiffre[NumObj].GetComponent<RandomObjectivNum>().NextRandom());
		}



		BonusMalus.ObjectiveText = ObjectifChiffre[NumObj];
		Interface.SetActive(true);
		TreeDGUICamera.enabled = true;
		PimentMode =3;


		// Plays the animation on the child named "Cube" under the mode-1 interface, which must
		// exist.
		Interface.transform.Find("Cube").animation.Play();

		StopMorphers();

		AnimatorTimeline.Pause();

	}

	/// <summary>
	/// Starts a mode-2 round for objective NumeroObjectifB. It sets the mode-2 thresholds, shows
	/// the arrow pattern and its camera, freezes the characters and the timeline, and switches the
	/// pepper button to time refills.
	/// </summary>
	public void StopActionGame2(int NumeroObjectifB) {

		AudioSource[] Enfants = gameObject.GetComponentsInChildren<AudioSource>();

		comfortZone = 80;
		minSwipeDist = 30;
		maxSwipeTime = 1;



		foreach(AudioSource Child in Enfants){
			Child.audio.pitch = 1;
		}

		Time.timeScale = 1;


		Piment.PimentButton.texture = Piment.PimentTime;
		audio.pitch = 1;
		AvanceRapide = false;
		audio.PlayOneShot(Game);
		ModeDeJeu = Mode.GameMode2;
		InGame = true;
		NumObj = NumeroObjectifB;
		Game2.Interface2.SetActive(true);
		Game2.ObjectifGame2[NumObj].SetActive(true);
		Game2.TreeDGUICamera2.enabled = true;


		StopMorphers();
		AnimatorTimeline.Pause();

		PimentMode = 2;

		// The arrow index is the static PatternFleches.AcualFlecheNum, shared across objectives.
		// It returns to 0 after a finished pattern or a Reset, and only arrows with an Animation
		// component are animated.
		if(Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].animation){
			Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].animation.Play();
		}

	}

	/// <summary>
	/// Checks for a mode-1 win after each move, once ActionNb has already gone down. The comparison
	/// is between the two texts, so it only matches when both print the same way: "8" matches "8"
	/// but not "8.0". A move that hits the target still wins when it was the last action. A miss
	/// with ActionNb under 1 starts the game over.
	/// </summary>
	public void Game1Win(){
		if(Chiffre.text == ObjectifChiffre[NumObj].text){

			GameObject GrilleTools = GameObject.Find ("GrilleTools");
			GameObject FlechesGrille = GameObject.Find ("Directions");

			// GrilleTools and Directions are found by name and moved to fixed local positions, so
			// both must exist in the scene.
			GrilleTools.transform.localPosition = new Vector3(0,10,0);
			FlechesGrille.transform.localPosition = new Vector3(-0.1505f,-0.0083f,-0.0121f);

			Interface.SetActive(false);
			for(int i = 0; i < ObjectifChiffre.Length; i++){
				ObjectifChiffre[i].transform.parent.gameObject.SetActive(false);
			}

			// Resets the number so the next round starts from 1 unless StopAction seeds another
			// value.
			Chiffre.text = "" + 1;

			WinParicle.transform.position = ObjectifChiffre[NumObj].transform.position;

			// The condition reads Game2.ParrticleWinPlace at this index, so that array needs an
			// entry here even for mode-1 objectives.
			if(Game2.ParrticleWinPlace[NumObj].transform.root.gameObject != Interface){
				WinParicle.transform.parent = ObjectifChiffre[NumObj].transform.root;
			}

			WinParicle.Play();
			AnimatorTimeline.Resume();

			InGame = false;

			audio.PlayOneShot(GameWin);
			PimentMode =1;
			AvanceRapide = false;
			Piment.PimentButton.texture = Piment.PlayTextNormal;
			ResumeMorphers();
		}else if(ActionNb < 1){
			StartCoroutine(GameOverBehavior());
		}
	}

	/// <summary>
	/// Advances a mode-2 pattern. A correct direction hides the current arrow: the arrow's parent
	/// for memory objectives, only its renderer otherwise, and indexes missing from MemoryGame
	/// count as non-memory. It then moves on, tints the next arrow green and plays its animation. A
	/// wrong direction only costs something on memory objectives, where the time bar's height is
	/// halved, for example from 0.8 to 0.4.
	/// </summary>
	public void NextFleche(){

		SwipeDirection[] Fleches= Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().DirectionFleches;
		if (Fleches [PatternFleches.AcualFlecheNum] == lastSwipe) {

			if(Game2.MemoryGame.Length > NumObj){
				if(Game2.MemoryGame[NumObj]){
					Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].transform.parent.gameObject.SetActive(false);
				}
				else{
					Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].renderer.enabled = false;
				}
			}else{
				Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].renderer.enabled = false;
			}




			PatternFleches.AcualFlecheNum++;

			audio.PlayOneShot(Game);
			if (PatternFleches.AcualFlecheNum < Fleches.Length)
			{
				if(Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].animation){
					Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].animation.Play();
				}
				Game2.ObjectifGame2[NumObj].GetComponent<PatternFleches>().Fleches[PatternFleches.AcualFlecheNum].renderer.material.color = new Color(0.4f, 0.6f, 0.2f);
			}



			// Tested after the increment. With four arrows, the fourth correct swipe makes the
			// index 4, which equals Length and ends the round.
			if (PatternFleches.AcualFlecheNum == Fleches.Length)
			{
				InGame = false;
				AnimatorTimeline.Resume();
				Game2.Interface2.SetActive(false);
				WinParicle.transform.position = Game2.ParrticleWinPlace[NumObj].transform.position;
				if(Game2.ParrticleWinPlace[NumObj].transform.root.gameObject != Game2.Interface2){
					WinParicle.transform.parent = Game2.ParrticleWinPlace[NumObj].transform;
				}
				PimentMode =1;


				WinParicle.Play();
				// The index is static, so it must be reset here for the next pattern to start at
				// its first arrow.
				PatternFleches.AcualFlecheNum = 0;
				Game2.TimeBar.transform.localScale = Game2.BarreScale;
				audio.PlayOneShot(GameWin);

				Piment.PimentButton.texture = Piment.PlayTextNormal;

				ResumeMorphers();

			}
		}else{
			if(Game2.MemoryGame.Length > NumObj && Game2.MemoryGame[NumObj] == true){
				Game2.TimeBar.transform.localScale = new Vector3(Game2.TimeBar.transform.localScale.x,Game2.TimeBar.transform.localScale.y /2,Game2.TimeBar.transform.localScale.z);
				audio.PlayOneShot(GameOverSound);
			}
		}

	}

	/// <summary>
	/// Runs each frame of a mode-2 round. It removes deltaTime/TempsReponse[NumObj] from the bar's
	/// y scale, so a bar of height 1 empties in TempsReponse seconds; with 5 s at 60 FPS, each
	/// frame removes about 0.0033. It also adds the frame time to Score.TimeSpared.
	/// GameOverBehavior clears InGame before its first yield, so the timer stops and starts it only
	/// once.
	/// </summary>
	public void Timer(){
		Timing = Time.deltaTime/Game2.TempsReponse[NumObj];
		Score.TimeSpared += Time.deltaTime;
		Game2.TimeBar.transform.localScale = new Vector3(Game2.TimeBar.transform.localScale.x,Game2.TimeBar.transform.localScale.y - Timing,Game2.TimeBar.transform.localScale.z);
		if(Game2.TimeBar.transform.localScale.y <= 0){
			StartCoroutine(GameOverBehavior());
		}

	}

	/// <summary>
	/// In mode 2 this only records the direction for NextFleche. In mode 1 it spends an action,
	/// also lowering BonusMalus.ActionsBeforeBonus, plays the rotation, applies the Up operation to
	/// the displayed number and checks for a win.
	/// </summary>
	public void GetUp()
	{
		if(ModeDeJeu == Mode.GameMode2){
			lastSwipe = SwipeDirection.Up;
			NextFleche();
		}else{
			ActionNb--;
			BonusMalus.ActionsBeforeBonus--;
			ActionUsed++;
			Actions.text = "Actions : " + ActionNb;
			
			ChiffreObj.animation.Rewind();
			ChiffreObj.animation.Play("Rotate360Up");
			
			lastSwipe = SwipeDirection.Up;
			
			// Reads the current value back from the displayed text, so the text must always hold a
			// parseable number.
			Result = float.Parse(Chiffre.text);
			
			float ResultTwo;
			if(UpMultiply == false){
				ResultTwo = Result + float.Parse(UpOperation);
			}
			else{
				ResultTwo = Result * float.Parse(UpOperation);
			}
			// Only an upper cap is applied, so subtraction can take the number below zero.
			if(ResultTwo > 99999){
				ResultTwo = 99999;
			}
			// Mathf.Round rounds halves to even, so 2.5 shows as 2 and 1.5 as 2.
			Chiffre.text = "" + Mathf.Round(ResultTwo);
			
			audio.PlayOneShot(Game);
			if (InGame == true){
				Game1Win();
			}
			
		}
	}

	/// <summary>
	/// Same flow as GetUp using DownOperation and the Rotate360Down clip; with the defaults it
	/// subtracts 1.
	/// </summary>
	public void GetDown()
	{
		if(ModeDeJeu == Mode.GameMode2){
			lastSwipe = SwipeDirection.Down;
			NextFleche();
		}else{
			ActionNb--;
			BonusMalus.ActionsBeforeBonus--;
			ActionUsed++;
			Actions.text = "Actions : " + ActionNb;
			ChiffreObj.animation.Rewind();
			ChiffreObj.animation.Play("Rotate360Down");
			lastSwipe = SwipeDirection.Down;
			Result = float.Parse(Chiffre.text);
			float ResultTwo;
			if(DownMultiply == false){
				ResultTwo = Result + float.Parse(DownOperation);
			}
			else{
				ResultTwo = Result * float.Parse(DownOperation);
			}
			if(ResultTwo > 99999){
				ResultTwo = 99999;
			}
			Chiffre.text = "" + Mathf.Round(ResultTwo);
			
			audio.PlayOneShot(Game);
			
			if (InGame == true){
				Game1Win();
			}
		}
	}

	/// <summary>
	/// Same flow using LeftOperation. With the defaults it multiplies by 0.5, so 7 becomes 3.5,
	/// which shows as 4.
	/// </summary>
	public void GetLeft()
	{
		if(ModeDeJeu == Mode.GameMode2){
			lastSwipe = SwipeDirection.Left;
			NextFleche();
		}else{
			ActionNb--;
			BonusMalus.ActionsBeforeBonus--;
			ActionUsed++;
			Actions.text = "Actions : " + ActionNb;
			ChiffreObj.animation.Rewind();
			ChiffreObj.animation.Play("Rotate360Left");
			
			lastSwipe = SwipeDirection.Left;
			
			Result = float.Parse(Chiffre.text);
			
			float ResultTwo;
			if(LeftMultiply == false){
				ResultTwo = Result + float.Parse(LeftOperation);
			}
			else{
				ResultTwo = Result * float.Parse(LeftOperation);
			}
			if(ResultTwo > 99999){
				ResultTwo = 99999;
			}
			Chiffre.text = "" + Mathf.Round(ResultTwo);
			
			audio.PlayOneShot(Game);
			
			if (InGame == true){
				Game1Win();
			}
		}
	}

	/// <summary>
	/// Same flow using RightOperation. With the defaults it doubles, so 60000 becomes 120000 and is
	/// capped to 99999.
	/// </summary>
	public void GetRight()
	{
		if(ModeDeJeu == Mode.GameMode2){
			lastSwipe = SwipeDirection.Right;
			NextFleche();
		}else{
			ActionNb--;
			BonusMalus.ActionsBeforeBonus--;
			ActionUsed++;
			Actions.text = "Actions : " + ActionNb;
			ChiffreObj.animation.Rewind();
			ChiffreObj.animation.Play("Rotate360Right");
			
			lastSwipe = SwipeDirection.Right;

			Result = float.Parse(Chiffre.text);
			
			float ResultTwo;
			if(RightMultiply == false){
				ResultTwo = Result + float.Parse(RightOperation);
			}
			else{
				ResultTwo = Result * float.Parse(RightOperation);
			}
			if(ResultTwo > 99999){
				ResultTwo = 99999;
			}
			Chiffre.text = "" + Mathf.Round(ResultTwo);
			
			audio.PlayOneShot(Game);
			
			if (InGame == true){
				Game1Win();
			}

		}
	}

	/// <summary>
	/// Grades the level and shows the score screen. Time is good when TimeSpared is under the sum
	/// of TempsReponse divided by 1.2; actions are good when ActionUsed is under 80% of
	/// StartActionsNb. With TempsReponse {5,5,6}, the time limit is 13.33, and with 10 starting
	/// actions, the action limit is 8. TimeSpared 10 with 6 used gives 3 stars; 10 with 9 used
	/// gives 2; 15 with 6 used gives 2. Exactly 8 used passes neither test, so it falls to 1 star.
	/// </summary>
	public void GoScore(){
		bool isNewStats = true;
		int[] stats = PlayerPrefsX.GetIntArray("Scores");
		// When the stored value for this level is already 3, the general save below is skipped;
		// the 3-star branch still writes on its own.
		if(PlayerPrefs.HasKey("Scores")){
			if(stats[Application.loadedLevel] == 3){
				isNewStats = false;
			}
		}
		Time.timeScale = 1;

		AudioSource[] Enfants = gameObject.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource Child in Enfants){
			Child.audio.enabled = true;
		}

		audio.pitch =1;
		Piment.PimentButton.texture = Piment.PimentAlone;
		PimentMode = 0;
		Score.Interface3.SetActive(true);
		Interface.SetActive(false);
		Score.TreeDGUICamera3.enabled = true;
		// Moves the pause button far off screen instead of disabling it.
		Pause.PauseButton.transform.position = new Vector3 (0,1000,0);

		int TempsTotal =0;

		for(int i =0; i< Game2.TempsReponse.Length;i++){
			TempsTotal += Game2.TempsReponse[i];
		}

		// One star writes nothing to LevelStat for this level, and two stars never overwrite an
		// earlier save in the 3-star branch.
		if(Score.TimeSpared < TempsTotal/1.2f && ActionUsed > StartActionsNb*0.8){ //Float en plus pour plus de valeurs
			Score.Stats.text = "Actions : X  \n Chrono : Great!";
			PlayButton.LevelStat[Application.loadedLevel] = 2;
			StartCoroutine(Wait2());
		}else if(ActionUsed < StartActionsNb *0.8 && Score.TimeSpared > TempsTotal/1.2f){ //1.2f pour que l'on ne pouvait pas faire que une erreur c'est pour cela aussi qu'actionUsed ne rapportaite à StartActionsNb (Meme nombre que ses valeurs) et pas ActionNb qui est impaire
			PlayButton.LevelStat[Application.loadedLevel] = 2;
			StartCoroutine(Wait2());
			Score.Stats.text = "Actions : Great! \n Chrono : X ";
		}else if(Score.TimeSpared < TempsTotal/1.2f && ActionUsed < StartActionsNb *0.8){
			PlayButton.LevelStat[Application.loadedLevel] = 3;
			StartCoroutine(Wait3());
			Score.Stats.text = "Excellent !";
			PlayerPrefsX.SetIntArray("Scores",PlayButton.LevelStat);
		}else{
			StartCoroutine(Wait1());
			Score.Stats.text = "Actions : X \n Chrono : X";
		}


		audio.PlayOneShot(LevelSuccess);

		// Unlocks the next level by setting its entry to 1 only if it was 0. LevelStat must
		// therefore have an entry after the current level.
		if(PlayButton.LevelStat[Application.loadedLevel+1] == 0){
			PlayButton.LevelStat[Application.loadedLevel+1] = 1; //C'est l'unlock du nouveau level 
		}
		if(isNewStats){
			PlayerPrefsX.SetIntArray("Scores",PlayButton.LevelStat);
			// GoScore runs this increment right after starting Wait3, so the new
			// ThreeStarsAchieved value is what Wait3 compares once its waits end.
			if(PlayButton.LevelStat[Application.loadedLevel] == 3){ //Compte le nombre de level débloqué pour débloquer des outils
				PlayButton.ThreeStarsAchieved += 1;
				PlayerPrefs.SetInt("ThreeStarsAchieved",PlayButton.ThreeStarsAchieved);
			}
		}

	}

	/// <summary>
	/// The star coroutines play their star animations 1.5 s apart and show the stats text once the
	/// last clip's length has passed.
	/// </summary>
	public IEnumerator Wait1() {
		Score.Etoile1.animation.Play();
		yield return new WaitForSeconds(Score.Etoile1.animation.clip.length);
		Score.Stats.gameObject.SetActive(true);
	}

	public IEnumerator Wait2(){
		Score.Etoile1.animation.Play();
		yield return new WaitForSeconds (1.5f);
		Score.Etoile2.animation.Play();
		audio.PlayOneShot(LevelSuccess);
		yield return new WaitForSeconds(Score.Etoile2.animation.clip.length);
		Score.Stats.gameObject.SetActive(true);
	}

	public IEnumerator Wait3(){
		Score.Etoile1.animation.Play();
		yield return new WaitForSeconds (1.5f);
		Score.Etoile2.animation.Play();
		audio.PlayOneShot(LevelSuccess);
		yield return new WaitForSeconds (1.5f);
		Score.Etoile3.animation.Play();
		audio.PlayOneShot(LevelSuccess);
		yield return new WaitForSeconds(Score.Etoile3.animation.clip.length);
		Score.Stats.gameObject.SetActive(true);

		// The unlock and pepper bonus only apply when the level did not already have three stars
		// at Start, or when no "Scores" key exists yet.
		if(PlayerPrefs.HasKey("Scores")){
			if(LevelStat[Application.loadedLevel] != 3){
				// Each step needs an exact match of both ThreeStarsAchieved and UnlockID. For
				// example, reaching 10 with UnlockID still 0 unlocks nothing.
				if(PlayButton.ThreeStarsAchieved == 5 && UnlockID == 0){
					GameObject.Find("Tool1OK").animation.Play();
					UnlockID += 1;
					audio.PlayOneShot(GameWin);
				}
				else if(PlayButton.ThreeStarsAchieved == 10 && UnlockID == 1){
					GameObject.Find("Tool2OK").animation.Play();
					UnlockID += 1;
					audio.PlayOneShot(GameWin);
				}
				else if(PlayButton.ThreeStarsAchieved == 15 && UnlockID == 2){
					GameObject.Find("Tool3OK").animation.Play();
					UnlockID += 1;
					audio.PlayOneShot(GameWin);
				}
				else if(PlayButton.ThreeStarsAchieved == 20 && UnlockID == 3){
					GameObject.Find("Tool4OK").animation.Play();
					UnlockID += 1;
					audio.PlayOneShot(GameWin);
				}
				else if(PlayButton.ThreeStarsAchieved == 25 && UnlockID == 4){
					GameObject.Find("Tool5OK").animation.Play();
					UnlockID += 1;
					audio.PlayOneShot(GameWin);
				}

				PlayerPrefs.SetInt("UnlockID",UnlockID);

				StartCoroutine(StarsPimentBonus());
			}
		}else{
			if(PlayButton.ThreeStarsAchieved == 5 && UnlockID == 0){
				GameObject.Find("Tool1OK").animation.Play();
				UnlockID += 1;
				audio.PlayOneShot(GameWin);
			}
			else if(PlayButton.ThreeStarsAchieved == 10 && UnlockID == 1){
				GameObject.Find("Tool2OK").animation.Play();
				UnlockID += 1;
				audio.PlayOneShot(GameWin);
			}
			else if(PlayButton.ThreeStarsAchieved == 15 && UnlockID == 2){
				GameObject.Find("Tool3OK").animation.Play();
				UnlockID += 1;
				audio.PlayOneShot(GameWin);
			}
			else if(PlayButton.ThreeStarsAchieved == 20 && UnlockID == 3){
				GameObject.Find("Tool4OK").animation.Play();
				UnlockID += 1;
				audio.PlayOneShot(GameWin);
			}
			else if(PlayButton.ThreeStarsAchieved == 25 && UnlockID == 4){
				GameObject.Find("Tool5OK").animation.Play();
				UnlockID += 1;
				audio.PlayOneShot(GameWin);
			}
			PlayerPrefs.SetInt("UnlockID",UnlockID);

			StartCoroutine(StarsPimentBonus());

		}
		
	}


	/// <summary>
	/// Ignored while the game-over screen's parent is active. It records in Pause.WasInGame whether
	/// a round was interrupted, hides that round's interfaces, silences the cached child audio with
	/// pitch 0 and freezes time. PimentMode 0 and PauseON both stop the pepper button while paused.
	/// </summary>
	public void PauseBehavior(){
		if(GameOver.TreeDGUICamera4.transform.parent.gameObject.activeInHierarchy == false){
			Piment.PimentButton.texture = Piment.PimentAlone;
			PimentMode = 0;
			if(InGame == true){
				Pause.WasInGame = true;
				InGame = false;
				Game2.Interface2.SetActive(false);
				Game2.ObjectifGame2[NumObj].SetActive(false);
				Interface.SetActive(false);

				TreeDGUICamera.enabled = false;
			}
			foreach(AudioSource Child in Enfants){
				Child.pitch = 0;
			}


			Pause.PauseInterface.SetActive(true);
			Pause.PauseON = true;
			Time.timeScale = 0; //freeze le jeu
			Pause.PauseButton.texture = Pause.PlayText;
		}

	}

	/// <summary>
	/// If a round was interrupted, it restores that mode's interface and pepper mode and sets
	/// InGame again before the final check, so the between-rounds branch is skipped. Otherwise it
	/// returns to the idle state, with PimentMode 1 and the timeline running.
	/// </summary>
	public void ResumeBehavior(){
		if(Pause.WasInGame == true){
			if (ModeDeJeu == Mode.GameMode2) {
				Piment.PimentButton.texture = Piment.PimentTime;
				PimentMode = 2;
				Game2.ObjectifGame2 [NumObj].SetActive (true);
				Game2.Interface2.SetActive (true);
			} else {
				Piment.PimentButton.texture = Piment.PimentActions;
				PimentMode = 3;
				Interface.SetActive (true);
				Interface.transform.Find ("Cube").animation.Play();
				
				
				TreeDGUICamera.enabled = true;
			}
			InGame = true;
			Pause.WasInGame = false;
			CraftMode.CheckMe = true;
		}

		foreach(AudioSource Child in Enfants){
			Child.pitch = 1;
		}
	
		Pause.PauseInterface.SetActive(false);
		Time.timeScale = 1;
		Pause.PauseON = false;
		Pause.PauseButton.texture = Pause.PlayTextNormal;

		if(InGame == false){
			PimentMode = 1;
			Piment.PimentButton.texture = Piment.PlayTextNormal;
			AnimatorTimeline.Resume();
		}
	}

	/// <summary>
	/// Reloads the current scene. Static fields and Time.timeScale survive the reload, so both are
	/// reset first.
	/// </summary>
	public void Reset() {
		InGame = false;
		Time.timeScale = 1;
		PatternFleches.AcualFlecheNum = 0;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Picks the message from ActionNb: 0 or below means actions ran out, anything else means time
	/// ran out. It disables the pause button, which GetPayedContinue enables again. Because
	/// PauseBehavior checks the game-over camera's parent, activating it also blocks pausing.
	/// </summary>
	public IEnumerator GameOverBehavior() {
		Pause.PauseButton.enabled = false;

		Piment.PimentButton.texture = Piment.PimentAlone;
		PimentMode = 0;
		InGame = false;
		if (ActionNb <= 0) {
			GameOver.Stats.text = "No more actions left !";
		}
		else{
			GameOver.Stats.text = "Not fast enough !";
		}
		if(ModeDeJeu == Mode.GameMode1){
			ObjectifChiffre[NumObj].transform.parent.gameObject.SetActive(false);
		}
		Interface.SetActive(false);
		Game2.TreeDGUICamera2.transform.parent.gameObject.SetActive(false);
		Score.TreeDGUICamera3.transform.parent.gameObject.SetActive(false);
		audio.PlayOneShot(GameOverSound);

		Interface.transform.Find("Cube").animation.Play();
		GameOver.TreeDGUICamera4.transform.parent.gameObject.SetActive(true);
		GameOver.TreeDGUICamera4.enabled = true;


		yield return new WaitForSeconds(0);

	}

	/// <summary>
	/// In the levels named PeppersPleaseI and PeppersPleaseII it only plays a sound. Elsewhere it
	/// needs at least one pepper and no pause, then acts by PimentMode: a full time bar in mode 2,
	/// or 10 more actions in mode 3 (2 left becomes 12). On Android and iPhone the count is re-read
	/// from the store balance after taking one; otherwise it is decremented and saved under
	/// "PimentsCount".
	/// </summary>
	public void PimentBehavior(){

		if(Application.loadedLevelName=="PeppersPleaseI" | Application.loadedLevelName == "PeppersPleaseII" ){
			audio.PlayOneShot(Game);
		}
		else if(PimentClass.PimentCount >0 && Pause.PauseON == false ){

			if(PimentMode == 2){
				audio.PlayOneShot(LevelSuccess);

				Piment.PimentButton.animation.Play();
				Game2.TimeBar.transform.localScale = Game2.BarreScale;

				if(PimentClass.PimentCount >0){
					if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
						Soomla.StoreInventory.TakeItem("currency_peppers",1);
						PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
					}else{
						PimentClass.PimentCount--;
						PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
					}
					Piment.PimentNumber.text = "x"+PimentClass.PimentCount;
				}
			}
			if(PimentMode == 3){
				audio.PlayOneShot(LevelSuccess);
				Piment.PimentButton.animation.Play();
				ActionNb += 10;
				
				Actions.text = "Actions : " + ActionNb;
				
				if(PimentClass.PimentCount >0){
					if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
						Soomla.StoreInventory.TakeItem("currency_peppers",1);
						PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
					}else{
						PimentClass.PimentCount--;
						PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
					}
					Piment.PimentNumber.text = "x"+PimentClass.PimentCount;
				}
			}
		}
	}

	/// <summary>
	/// A continue costs two peppers, so a count of 2 is enough but 1 is not. The mode-2 time bar is
	/// always refilled. In mode 1 the action count is set to exactly 10 and the objective and
	/// interface come back. The PayePiment flag is cleared only when the continue succeeds.
	/// </summary>
	public void GetPayedContinue(){
		if(PimentClass.PimentCount >1){
			Time.timeScale = 1;
			ButtonPayePimentContinue.PayePiment = false;
			Game2.TimeBar.transform.localScale = Game2.BarreScale;
			GameOver.TreeDGUICamera4.transform.parent.gameObject.SetActive(false);
			GameOver.TreeDGUICamera4.enabled = false;
			Pause.PauseButton.enabled = true;
			
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				Soomla.StoreInventory.TakeItem("currency_peppers",2);
				PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
			}else{
				PimentClass.PimentCount -=2;
				PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
			}
			
			Piment.PimentNumber.text = "x"+PimentClass.PimentCount;
			

			if(ModeDeJeu == Mode.GameMode1){
				ActionNb = 10; //Décidé de seulement payer pour 10 actions et pas celle qui manquent;
				Actions.text = "Actions : " + ActionNb;
				ObjectifChiffre[NumObj].transform.parent.gameObject.SetActive(true);
				Interface.SetActive(true);
				Piment.PimentButton.texture = Piment.PimentActions;
				PimentMode = 3;
			}
			else if(ModeDeJeu == Mode.GameMode2){
				Game2.TreeDGUICamera2.transform.parent.gameObject.SetActive(true);
				Piment.PimentButton.texture = Piment.PimentTime;
				PimentMode = 2;
			}
			InGame = true;
		}
	}


	/// <summary>
	/// Freezes each character's Animator by setting its speed to 0.
	/// </summary>
	public void StopMorphers(){
		foreach(GameObject Children in CharactersMorph){
			Children.GetComponent<Animator>().speed = 0;
		}
	}
	public void ResumeMorphers(){
		foreach(GameObject Children in CharactersMorph){
			Children.GetComponent<Animator>().speed = 1;
		}
	}

	/// <summary>
	/// Yields once, then starts a game over if the number does not match the target.
	/// </summary>
	public IEnumerator GameOverJeu1() {
		yield return new WaitForSeconds(0);

		if(Chiffre.text != ObjectifChiffre[NumObj].text){
			StartCoroutine(GameOverBehavior());
		}



	}

	/// <summary>
	/// Finds its animated object by name and grants one pepper, through the store inventory on
	/// mobile or PlayerPrefs elsewhere. The count changes at once, but the label only updates after
	/// the 2 s wait.
	/// </summary>
	public IEnumerator StarsPimentBonus(){
		Score.ThreeStartsWinPiment = GameObject.Find("3startsWinPiment");
		Score.ThreeStartsWinPiment.animation.Play();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			Soomla.StoreInventory.GiveItem("currency_peppers",1);
			PimentClass.PimentCount = Soomla.StoreInventory.GetItemBalance("currency_peppers");
		}else{
			PimentClass.PimentCount +=1;
			PlayerPrefs.SetInt("PimentsCount",PimentClass.PimentCount);
		}
		yield return new WaitForSeconds(2);
		Piment.PimentNumber.text = "x"+PimentClass.PimentCount;
		Piment.PimentButton.transform.animation.Play();
		audio.PlayOneShot(GameWin);

	}

	/// <summary>
	/// Half a second after Start, it sets the idle pepper mode and shows the pause button hidden in
	/// Awake.
	/// </summary>
	public IEnumerator EnablePiment(){
		yield return new WaitForSeconds(.5f);
		PimentMode =1;
		Pause.PauseButton.gameObject.SetActive(true);

	}



}
