/*
 * Runs one level as a singleton: it wires the pause, win and game-over buttons found by absolute
 * scene paths, and applies the saved sound settings. It then spawns the paddle, the ball and the
 * brick set for the stored level. Brick collisions and the dead zone call RemoveBrick and
 * LoseLife, and both then run CheckGameOver. That shows a panel and freezes time at timeScale 0,
 * so every scene-changing handler first restores timeScale to 1. Level progress and sound toggles
 * live in PlayerPrefs as 0/1 integers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GM : MonoBehaviour
{
		int lives = 3;
		public float resetDelay = 1f;
		public Text livesText;
		public RectTransform gameOver;
		public RectTransform youWon;
		/// <summary>
		/// Counts only children tagged Brick; it is filled in by Setup and goes down once per
		/// RemoveBrick.
		/// </summary>
		int bricks;
		public GameObject paddle;
		public GameObject ball;
		public GameObject deathParticles;
		public Transform powerUp;
		GameObject clonePaddle;
		GameObject cloneBall;
		public GameObject brickParticle;
		public Sprite Disabled;
		public Material stone, brick;
		Button pauseButton;
		Button musicButton;
		Button effectsButton;
		Button resume;
		Button retry;
		Button menu;
		Button mainMenu;
		Button menu1;
		Button mainMenu1;
		Button next;
		Button menu2;
		Button mainMenu2;
		Button retry1;
		RectTransform pauseBG;
		AudioSource audio;
		AudioSource Bg;
		Sprite musicSprite;
		Sprite soundSprite;
		/// <summary>
		/// Other scripts reach the manager through this static field instead of holding a
		/// reference.
		/// </summary>
		public static GM instance = null;

		void Awake ()
		{
				// These paths start with '/', so they are resolved from the scene root; renaming
				// or moving a UI object in the hierarchy makes Find return null here.
				menu1 = transform.Find ("/UI/YouWon/Menu").GetComponent<Button> ();
				mainMenu1 = transform.Find ("/UI/YouWon/MainMenu").GetComponent<Button> ();
				menu2 = transform.Find ("/UI/GameOver/Menu").GetComponent<Button> ();
				mainMenu2 = transform.Find ("/UI/GameOver/MainMenu").GetComponent<Button> ();
				retry1 = transform.Find ("/UI/GameOver/Retry").GetComponent<Button> ();
				next = transform.Find ("/UI/YouWon/Next").GetComponent<Button> ();
				musicButton = transform.Find ("/UI/PauseButton/PauseBG/Music").GetComponent<Button> ();
				effectsButton = transform.Find ("/UI/PauseButton/PauseBG/Sound").GetComponent<Button> ();
				pauseButton = transform.Find ("/UI/PauseButton").GetComponent<Button> ();
				pauseBG = transform.Find ("/UI/PauseButton/PauseBG").GetComponent<RectTransform> ();
				resume = transform.Find ("/UI/PauseButton/PauseBG/Resume").GetComponent<Button> ();
				retry = transform.Find ("/UI/PauseButton/PauseBG/Retry").GetComponent<Button> ();
				menu = transform.Find ("/UI/PauseButton/PauseBG/Menu").GetComponent<Button> ();
				mainMenu = transform.Find ("/UI/PauseButton/PauseBG/MainMenu").GetComponent<Button> ();
				audio = GetComponent<AudioSource> ();
				// Bg and audio refer to the same AudioSource, so the menu music toggle and the
				// level audio setting start and stop one source.
				Bg = audio;

				pauseBG.transform.gameObject.SetActive (false);
				youWon.transform.gameObject.SetActive (false);
				gameOver.transform.gameObject.SetActive (false);

				musicButton.onClick.AddListener (() => MuteMusic ());
				effectsButton.onClick.AddListener (() => MuteEffects ());
				pauseButton.onClick.AddListener (() => PausePress ());
				resume.onClick.AddListener (() => Resume ());
				retry.onClick.AddListener (() => Retry ());
				menu.onClick.AddListener (() =>	BackToStartMenu ());
				mainMenu.onClick.AddListener (() => ToStartMenu ());
				menu1.onClick.AddListener (() => BackToStartMenu ());
				mainMenu1.onClick.AddListener (() => ToStartMenu ());
				menu2.onClick.AddListener (() => BackToStartMenu ());
				mainMenu2.onClick.AddListener (() => ToStartMenu ());
				next.onClick.AddListener (() => Next ());
				retry1.onClick.AddListener (() => Retry ());

				musicSprite = musicButton.GetComponent<Image> ().sprite;
				soundSprite = effectsButton.GetComponent<Image> ().sprite;

				if (PlayerPrefs.HasKey ("BackGroundMusic")) {
						int On = PlayerPrefs.GetInt ("BackGroundMusic");
						if (On == 1) {
								audio.Play ();
						}
				}
				// GetInt returns 0 for a missing key, so on a first run both buttons show the
				// Disabled sprite.
				int isOn = PlayerPrefs.GetInt ("EffectsMusic");
				if (isOn == 1) {
						effectsButton.GetComponent<Image> ().sprite = soundSprite;
				} else {
						effectsButton.GetComponent<Image> ().sprite = Disabled;
				}

				int isMusicOn = PlayerPrefs.GetInt ("BackGroundMusic");
				if (isMusicOn == 1) {
						musicButton.GetComponent<Image> ().sprite = musicSprite;
				} else {
						musicButton.GetComponent<Image> ().sprite = Disabled;
				}

				if (instance == null) {
						instance = this;
				} else if (instance != this)
						Destroy (gameObject);

				// Setup runs at the end of Awake, after the UI references exist, because later
				// LoseLife and CheckGameOver calls use livesText and the panels.
				Setup ();
			
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						// Escape toggles pause: it resumes if the pause panel is showing,
						// otherwise it tries to pause.
						if (pauseBG.transform.gameObject.activeInHierarchy) {
								Resume ();
						}
						else if (!pauseBG.transform.gameObject.activeInHierarchy) {
								PausePress ();
						}
				}
		}

		void Next ()
		{
				Time.timeScale = 1;
		
				// For example, LoadedLevel 1 becomes 2, "Level2" is marked unlocked, and the same
				// scene reloads, where Setup then loads the Bricks2 layout.
				int level = PlayerPrefs.GetInt ("LoadedLevel");
				level = level + 1;
				PlayerPrefs.SetInt ("Level" + level, 1);
				PlayerPrefs.Save ();

				PlayerPrefs.SetInt ("LoadedLevel", level);
				SceneManager.LoadScene ("Level1");
		}
		//создаем все необходимые объекты кирпичи,мяч,платформу
		public void Setup ()
		{
				clonePaddle = Instantiate (paddle, transform.position, Quaternion.identity) as GameObject;
				// Instantiate adds "(Clone)" to the name; putting the prefab name back lets Ball
				// find the paddle with GameObject.Find.
				clonePaddle.name = paddle.name;
				cloneBall = Instantiate (ball, transform.position, Quaternion.identity) as GameObject;
				cloneBall.name = ball.name;

				int level = PlayerPrefs.GetInt ("LoadedLevel");
		
				// The layout comes from Resources by level number: with LoadedLevel 3 this loads
				// "Prefabs/Bricks3".
				GameObject bricks = (GameObject)Resources.Load ("Prefabs/Bricks" + level);
				GameObject bricksClone = Instantiate (bricks, transform.position, Quaternion.identity) as GameObject;
				//меняем материал кирпича,чтобы был разным в уровнях

				for (int i = 0; i<bricksClone.transform.childCount; i++) {
						Transform child = bricksClone.transform.GetChild (i);
						// Only direct children are checked. Stone children lose any Brick
						// component, so they never break or count toward the win. Brick children
						// are counted and get a Brick component if they lack one.
						if (child.CompareTag ("Stone")) {
								child.GetComponent<MeshRenderer> ().sharedMaterial = stone;
								if (child.GetComponent<Brick> () != null)
										Destroy (child.GetComponent<Brick> ());
						} else if (child.CompareTag ("Brick")) {
								child.GetComponent<MeshRenderer> ().sharedMaterial = brick;
								this.bricks++;
								if (child.GetComponent<Brick> () == null)
										child.gameObject.AddComponent<Brick> ();
						}	
				}

				//Бг музыка
				int data = PlayerPrefs.GetInt ("LevelAudio");
				// The level audio setting is a separate key from BackGroundMusic, so either one
				// can start the shared source.
				if (data == 1) {
						Bg.Play ();
				}
		}
		//проверка закончена ли игра
		void CheckGameOver ()
		{
				//если кирпичей нет,значит можно перейти к следующему уровню
				if (bricks < 1) {
						// The win and loss checks are separate, so either panel can appear from a
						// single call.
						youWon.transform.gameObject.SetActive (true);

						// Freezing time stops physics and scaled-time Invoke calls until a button
						// handler sets timeScale back to 1.
						Time.timeScale = 0;
						
						//помечаем открытым следующий уровень,сохраняем сет
						int level = PlayerPrefs.GetInt ("LoadedLevel");
						PlayerPrefs.SetInt ("Level" + (level + 1), 1);
						// The stored score is a fixed 10000 for any win.
						PlayerPrefs.SetInt ("Level" + (level) + "_score", 10000);

						PlayerPrefs.Save ();
				}
				//если жизней нет
				if (lives < 1) {
						gameOver.transform.gameObject.SetActive (true);

						Time.timeScale = 0;
						
						// Losing all lives sets the stored level back to 0.
						PlayerPrefs.SetInt ("LoadedLevel", 0);
						PlayerPrefs.Save ();
				}
		}
		//потеря жизни
		public void LoseLife ()
		{
				//убираем жизнь
				lives--;
				livesText.text = "Lives: " + lives;
				// The particles spawn at the paddle's position before the paddle is destroyed.
				Instantiate (deathParticles, clonePaddle.transform.position, Quaternion.identity);
				Destroy (clonePaddle);
				Destroy (cloneBall);
				
				// Both respawns wait resetDelay seconds of scaled time, so they do not fire while
				// a panel holds timeScale at 0.
				Invoke ("SetupPaddle", resetDelay);
				Invoke ("SetupBall", resetDelay);
				//проверяем закончена ли игра
				CheckGameOver ();
		}
		//создаем новую платформу
		void SetupPaddle ()
		{
				clonePaddle = Instantiate (paddle, transform.position, Quaternion.identity) as GameObject;
				clonePaddle.name = paddle.name;
		}
		//создаем новый мяч
		void SetupBall ()
		{
				cloneBall = Instantiate (ball, transform.position, Quaternion.identity) as GameObject;
				cloneBall.name = ball.name;
				// The new ball needs SetPaddle so it snaps to the paddle spawned by SetupPaddle.
				cloneBall.GetComponent<Ball> ().SetPaddle ();
		}
		//убираем кирпич
		public void RemoveBrick (Brick b)
		{
				//убираем из кирпичей
				bricks--;
				//cпавним партикл
				SpawnBrickParticle (b.transform.position);
				//удалаяем кирпич
				Destroy (b.gameObject);

				
				//проверка закончена ли игра
				CheckGameOver ();		
		}
		//спавним взрыв кирпичей
		public void SpawnBrickParticle (Vector3 pos)
		{
				Instantiate (brickParticle, pos, Quaternion.identity);
		}
		//выключаем звук
		public void MuteMusic ()
		{
				int On = PlayerPrefs.GetInt ("BackGroundMusic");
				// The stored flag is read, flipped, and saved again. With 0 or a missing key,
				// music turns on; with any other value, it turns off.
				if (On == 0) {
						musicButton.GetComponent<Image> ().sprite = musicSprite;
						audio.Play ();
						PlayerPrefs.SetInt ("BackGroundMusic", 1);
				} else {
						musicButton.GetComponent<Image> ().sprite = Disabled;
						audio.Stop ();
						PlayerPrefs.SetInt ("BackGroundMusic", 0);
				}
			
				PlayerPrefs.Save ();

		}
		//звуки игры
		public void MuteEffects ()
		{
				// Only the stored flag and the icon change here; Paddle reads EffectsMusic on each
				// ball hit to decide whether to play its sound.
				int On = PlayerPrefs.GetInt ("EffectsMusic");
				if (On == 0) {
						effectsButton.GetComponent<Image> ().sprite = soundSprite;
						PlayerPrefs.SetInt ("EffectsMusic", 1);

				} else {
						effectsButton.GetComponent<Image> ().sprite = Disabled;
						PlayerPrefs.SetInt ("EffectsMusic", 0);
				}

				PlayerPrefs.Save ();
		}

		//при нажатии на кнопку паузы
		public void PausePress ()
		{
				// Nothing pauses once the You Won or Game Over panel shows.
				if (youWon.transform.gameObject.activeInHierarchy || gameOver.transform.gameObject.activeInHierarchy)
						return;
				pauseBG.transform.gameObject.SetActive (true);
				// Setting timeScale to 0 freezes physics and the ball; the lives text is hidden
				// while the pause panel covers the screen.
				Time.timeScale = 0;
				livesText.gameObject.SetActive (false);
		}
		//продолжить
		public void Resume ()
		{
				pauseBG.transform.gameObject.SetActive (false);
				Time.timeScale = 1;
				livesText.gameObject.SetActive (true);
		}
		//начать заново
		public void Retry ()
		{
				Time.timeScale = 1;
				// Reloading the current scene rebuilds paddle, ball, bricks and lives, with the
				// stored LoadedLevel unchanged.
				Application.LoadLevel (Application.loadedLevel);
		}
		//вернуться на экран выбора уровней
		public void BackToStartMenu ()
		{
				Time.timeScale = 1;
				Application.LoadLevel ("Newmenu");
		}
		//вернуться на главный экран
		public void ToStartMenu ()
		{
				Time.timeScale = 1;
				Application.LoadLevel ("StartMenu");
		}


	
}
