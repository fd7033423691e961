/*
 * Builds each scene's objects in code for the stub engine and gives Engine the build order to load
 * by index. Each build method runs while Engine is building, so no component wakes until the whole
 * scene exists and its fields are set. Level turns its paddle, ball, particles and three brick
 * layouts into prefabs, which Engine.Prefab takes out of the scene. The brick layouts go to
 * Resources and the rest into GM's fields. Assets are empty objects that carry only a name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, made in code with the objects, tags and field values that
/// the editor gives them. Art and sounds are blank placeholders with names.
/// </summary>
public static class Scenes
{
		/// <summary>
		/// The position in this array is the build index. Application.loadedLevel and load by
		/// number refer to it, and scene 0 loads at start.
		/// </summary>
		public static (string name, Action build)[] list = { ("SplashScreen", Splash), ("StartMenu", Menu), ("Newmenu", Levels), ("Level1", Level) };

		// Loads scene 0. PlayerPrefs are saved to the file named, or nowhere when it is null.
		public static void Start (string prefs)
		{
				Engine.Start (prefs, list);
		}

		static void Splash ()
		{
				new GameObject ("SplashScreen").AddComponent<SplashScreen> ();
		}

		static void Menu ()
		{
				GameObject button = Ui ("InputButton", null);
				button.AddComponent<Button> ();
				InputSelctionController input = button.AddComponent<InputSelctionController> ();
				input.Tilt = Asset<Sprite> ("Tilt");
				input.Touch = Asset<Sprite> ("Touch");
				Ui ("Image", button.transform).AddComponent<Image> ().sprite = input.Tilt;
				Ui ("Text", button.transform).AddComponent<Text> ().text = "Tilt";
				button.AddComponent<ClickSound> ().sound = Asset<AudioClip> ("Click");
		}

		// The third level button is not interactable.
		static void Levels ()
		{
				for (int i = 1; i <= 3; i++) {
						GameObject button = Ui ("LevelButton" + i, null);
						// StateButton derives from Button, so GetComponent<Button> and clicks
						// reach it. Buttons 1 and 2 are interactable.
						button.AddComponent<StateButton> ().interactable = i < 3;
						Ui ("Panel", button.transform).AddComponent<Image> ();
						Ui ("StarPanel", button.transform).AddComponent<Image> ();
						button.AddComponent<LevelButtonNew> ();
				}
		}

		static void Level ()
		{
				Transform ui = Ui ("UI", null).transform;
				// The pause panel is a child of the pause button, so paths to its buttons run
				// through /UI/PauseButton/PauseBG.
				Transform pauseBG = Ui ("PauseBG", Click ("PauseButton", ui)).transform;
				Transform youWon = Ui ("YouWon", ui).transform;
				Transform gameOver = Ui ("GameOver", ui).transform;
				// Menu, MainMenu and Retry appear under more than one panel, so a bare name finds
				// the first active one. Full paths pick the panel.
				foreach (string name in new[] { "Music", "Sound", "Resume", "Retry", "Menu", "MainMenu" })
						Click (name, pauseBG);
				foreach (string name in new[] { "Menu", "MainMenu", "Next" })
						Click (name, youWon);
				foreach (string name in new[] { "Menu", "MainMenu", "Retry" })
						Click (name, gameOver);
				Text lives = Ui ("Lives", ui).AddComponent<Text> ();
				lives.text = "Lives: 3";

				GameObject paddle = new GameObject ("Paddle") { tag = "Paddle" };
				Sound (paddle, "PaddleHit");
				paddle.AddComponent<Collider> ();
				paddle.AddComponent<Paddle> ();
				GameObject ball = new GameObject ("Ball") { tag = "Ball" };
				ball.AddComponent<Rigidbody> ();
				ball.AddComponent<Collider> ();
				ball.AddComponent<Ball> ();
				// Layout n has n + 2 bricks at x = 2, 4, and so on, plus a Stone at x = 0, all at
				// y = 4. So layout 1 has Brick1 to Brick3 at 2, 4 and 6 plus the Stone, four
				// children in all.
				for (int level = 0; level < 3; level++) {
						GameObject bricks = new GameObject ("Bricks" + level);
						for (int i = 1; i <= level + 2; i++)
								Block ("Brick" + i, "Brick", bricks, i * 2);
						Block ("Stone", "Stone", bricks, 0).AddComponent<Brick> ();
						// Once out of the scene, the layout lives on only as the asset that
						// Resources.Load returns for this path.
						Resources.assets ["Prefabs/Bricks" + level] = Engine.Prefab (bricks);
				}

				GameObject powerUp = new GameObject ("PowerUp");
				powerUp.AddComponent<MeshRenderer> ().sharedMaterial = Asset<Material> ("PowerUp");
				powerUp.AddComponent<PowerUp> ().mList = new List<Material> { Asset<Material> ("Expand"), Asset<Material> ("Slow") };
				powerUp.AddComponent<Falling> ();
				new GameObject ("DeadZone").AddComponent<DeadZone> ().transform.position = new Vector3 (0, -11, 0);

				GameObject gm = new GameObject ("GM");
				GM game = gm.AddComponent<GM> ();
				Sound (gm, "Music");
				game.livesText = lives;
				game.gameOver = (RectTransform)gameOver;
				game.youWon = (RectTransform)youWon;
				game.paddle = Engine.Prefab (paddle);
				game.ball = Engine.Prefab (ball);
				game.deathParticles = Particles ("DeathParticles");
				game.brickParticle = Particles ("BrickParticle");
				game.powerUp = powerUp.transform;
				game.Disabled = Asset<Sprite> ("Disabled");
				game.stone = Asset<Material> ("Stone");
				game.brick = Asset<Material> ("Brick");
		}

		static T Asset<T> (string name) where T : UnityEngine.Object, new ()
		{
				// A placeholder asset with nothing but its name, which Show and the tests read
				// back.
				return new T { name = name };
		}

		static GameObject Ui (string name, Transform parent)
		{
				GameObject ui = new GameObject (name);
				// The RectTransform takes the Transform's place, so parenting goes through it. A
				// null parent leaves the object a root.
				ui.AddComponent<RectTransform> ().SetParent (parent);
				return ui;
		}

		static Transform Click (string name, Transform parent)
		{
				GameObject button = Ui (name, parent);
				button.AddComponent<Button> ();
				button.AddComponent<Image> ().sprite = Asset<Sprite> (name);
				return button.transform;
		}

		static void Sound (GameObject owner, string clip)
		{
				AudioSource source = owner.AddComponent<AudioSource> ();
				source.clip = Asset<AudioClip> (clip);
				// Turned off so that the Awake which Engine.Load calls after building logs
				// nothing. The clip is logged only when a script plays it.
				source.playOnAwake = false;
		}

		static GameObject Block (string name, string tag, GameObject bricks, float x)
		{
				GameObject block = new GameObject (name) { tag = tag };
				// The parent is set before the position, so the position given is a world
				// position.
				block.transform.SetParent (bricks.transform);
				block.transform.position = new Vector3 (x, 4, 0);
				block.AddComponent<MeshRenderer> ();
				return block;
		}

		static GameObject Particles (string name)
		{
				GameObject particles = new GameObject (name);
				particles.AddComponent<ParticleSystem> ();
				particles.AddComponent<AutoDestroyParticle> ();
				return Engine.Prefab (particles);
		}
}
