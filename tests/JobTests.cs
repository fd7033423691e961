/*
 * Plays the game's jobs end to end through Program.Do, with the same commands the console takes.
 * Each test checks scenes, objects, PlayerPrefs, time scale and logged sounds. The engine, input
 * and prefs are static. Tests in one class run one after another under xUnit's default, so no two
 * tests share a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the game, played through the example's scenes and commands, from empty PlayerPrefs.
/// </summary>
public class JobTests
{
		public JobTests ()
		{
				// xUnit builds a new instance for each test, so each test restarts at the splash
				// scene. Prefs start empty, and with a null file Save writes nothing, so no test
				// sees another's stored values.
				Scenes.Start (null);
		}

		static string Do (string line)
		{
				return Program.Do (line);
		}

		static GameObject Find (string name)
		{
				return GameObject.Find (name);
		}

		static string Text (string path)
		{
				return Find (path).GetComponent<Text> ().text;
		}

		// Finds inactive objects too.
		static Image Image (string path)
		{
				return Find ("/UI").transform.Find (path).GetComponent<Image> ();
		}

		[Fact]
		public void SplashLoadsTheLevelScreenAfterItsDelay ()
		{
				// 500 frames of 0.02 s make 10 s. The splash is still shown then, and the 501st
				// frame is the one that loads Newmenu.
				Do ("frames 500");
				Assert.Equal (0, Application.loadedLevel);
				Assert.Contains ("scene Newmenu", Do ("frames 1"));
		}

		[Fact]
		public void InputChoiceIsStoredAndShownAtTheNextStart ()
		{
				Do ("load StartMenu");
				// Opening the menu with empty prefs stores Tilt, the enum's zero value.
				Assert.True (PlayerPrefs.HasKey ("InputType"));
				Assert.Equal ((int)InputType.Tilt, PlayerPrefs.GetInt ("InputType"));
				Do ("click InputButton");
				Assert.Equal ("Touch & Drag", Text ("/InputButton/Text"));
				Assert.Equal ((int)InputType.Touch, PlayerPrefs.GetInt ("InputType"));
				Do ("click InputButton");
				Assert.Equal ("Tilt", Text ("/InputButton/Text"));
				Assert.Equal ((int)InputType.Tilt, PlayerPrefs.GetInt ("InputType"));
				Do ("click InputButton");
				Do ("load StartMenu");
				Assert.Equal ("Touch & Drag", Text ("/InputButton/Text"));
		}

		[Fact]
		public void LevelButtonsPaintTheirStateAndEachChange ()
		{
				Do ("load Newmenu");
				// One frame lets each StateButton run its first Update and report its starting
				// state.
				Do ("frames 1");
				Color32 active = new Color32 (255, 0, 0, 172);
				Assert.Equal (active, Find ("/LevelButton1/Panel").GetComponent<Image> ().color);
				Assert.Equal (new Color32 (111, 0, 0, 195), Find ("/LevelButton3/StarPanel").GetComponent<Image> ().color);
				// Setting interactable is enough: the next Update sees the change and the panel
				// takes the active colour.
				Find ("LevelButton3").GetComponent<Button> ().interactable = true;
				Do ("frames 1");
				Assert.Equal (active, Find ("/LevelButton3/Panel").GetComponent<Image> ().color);
		}

		[Fact]
		public void ClickSoundPlaysOnEachClick ()
		{
				Do ("load StartMenu");
				Do ("frames 1");
				Assert.Contains ("sound: once Click", Do ("click InputButton"));
				Assert.Contains ("sound: once Click", Do ("click InputButton"));
		}

		[Fact]
		public void LevelStartsWithTheStoredBricksAndFlags ()
		{
				// These are set before the load because they shape the level it builds.
				// LoadedLevel 1 gives layout Bricks1, which has three bricks and a Stone.
				PlayerPrefs.SetInt ("LoadedLevel", 1);
				PlayerPrefs.SetInt ("BackGroundMusic", 1);
				Assert.Contains ("sound: play Music", Do ("load Level1"));
				Assert.Equal (4, Find ("Bricks1(Clone)").transform.childCount);
				Assert.Null (Find ("Stone").GetComponent<Brick> ());
				Assert.Equal ("Stone", Find ("Stone").GetComponent<MeshRenderer> ().sharedMaterial.name);
				Assert.NotNull (Find ("Brick3").GetComponent<Brick> ());
				Assert.Equal ("Brick", Find ("Brick3").GetComponent<MeshRenderer> ().sharedMaterial.name);
				Assert.Equal (-9.5f, Find ("Paddle").transform.position.y);
				Assert.Equal (Find ("Paddle").transform.position.x, Find ("Ball").transform.position.x);
				// The three panels start inactive, so Find gives null, while Image still reaches
				// their buttons.
				Assert.Null (Find ("PauseBG"));
				Assert.Null (Find ("YouWon"));
				Assert.Null (Find ("GameOver"));
				Assert.Equal ("Music", Image ("/UI/PauseButton/PauseBG/Music").sprite.name);
				Assert.Equal ("Disabled", Image ("/UI/PauseButton/PauseBG/Sound").sprite.name);
				PlayerPrefs.SetInt ("BackGroundMusic", 0);
				PlayerPrefs.SetInt ("LevelAudio", 1);
				// With music off and LevelAudio 1, the reload's whole reply is the scene line and
				// play Music.
				Assert.Equal ("scene Level1\nsound: play Music\n", Do ("load Level1"));
		}

		[Fact]
		public void PaddleFollowsTiltAndDragWithinBoundsAndSoundsOnBallHits ()
		{
				Do ("load Level1");
				Do ("tilt 0.5");
				Do ("frames 1");
				// Acceleration stays set between commands, so one frame at tilt 0.5 moves the
				// paddle from 0 to 2.
				Assert.Equal (2, Find ("Paddle").transform.position.x);
				Do ("tilt 3");
				Do ("frames 1");
				// The larger tilt is held at 7.5, the right-hand bound.
				Assert.Equal (7.5f, Find ("Paddle").transform.position.x);
				// A change to the stored input type mid-level applies on the next frame: a drag of
				// -20 takes the paddle from 7.5 to 3.5.
				PlayerPrefs.SetInt ("InputType", (int)InputType.Touch);
				Do ("touch -20 0");
				Do ("frames 1");
				Assert.Equal (3.5f, Find ("Paddle").transform.position.x);
				PlayerPrefs.SetInt ("EffectsMusic", 1);
				Assert.Contains ("sound: once PaddleHit", Do ("hit Paddle Ball"));
		}

		[Fact]
		public void PaddleStaysStillForAnUnknownInputTypeAndIsSilentWithEffectsOff ()
		{
				Do ("load Level1");
				// 2 is neither Tilt nor Touch, so neither the tilt nor the drag moves the paddle.
				PlayerPrefs.SetInt ("InputType", 2);
				Do ("tilt 1");
				Do ("touch 10 0");
				Do ("frames 1");
				Assert.Equal (0, Find ("Paddle").transform.position.x);
				// EffectsMusic was never set, so GetInt gives 0 and the hit makes no sound.
				Assert.DoesNotContain ("sound", Do ("hit Paddle Ball"));
		}

		[Fact]
		public void BallFollowsThePaddleUntilADoubleTap ()
		{
				Do ("load Level1");
				Do ("tilt 0.5");
				Do ("frames 1");
				Do ("tilt 0");
				// Tilt 0 stops further paddle movement, and a single tap leaves the ball over the
				// paddle at x = 2.
				Do ("touch 0 1");
				Do ("frames 1");
				Assert.Equal (2, Find ("Ball").transform.position.x);
				// A double tap releases the ball. Two frames later it has risen above -8 and moved
				// right of 2.
				Do ("touch 0 2");
				Do ("frames 2");
				Assert.True (Find ("Ball").transform.position.y > -8);
				Assert.True (Find ("Ball").transform.position.x > 2);
		}

		[Fact]
		public void LastBrickWinsTheLevel ()
		{
				Do ("load Level1");
				Do ("hit Brick1 Ball");
				// Destroy acts at the end of a frame, so the brick is gone only after a frame
				// runs. By then its particle copy is in the scene.
				Do ("frames 1");
				Assert.Null (Find ("Brick1"));
				Assert.NotNull (Find ("BrickParticle(Clone)"));
				// 60 frames make 1.2 s, longer than the particle system's 1 s, so the copy is
				// gone.
				Do ("frames 60");
				Assert.Null (Find ("BrickParticle(Clone)"));
				// Layout 0 has two bricks, so this hit wins at once, with no frame run. The panel
				// shows, time stops, and Level1 and Level0_score are stored.
				Do ("hit Brick2 Ball");
				Assert.NotNull (Find ("YouWon"));
				Assert.Equal (0, Time.timeScale);
				Assert.Equal (1, PlayerPrefs.GetInt ("Level1"));
				Assert.Equal (10000, PlayerPrefs.GetInt ("Level0_score"));
		}

		[Fact]
		public void BrickCountsOnceAndStoneNeverBreaks ()
		{
				Do ("load Level1");
				Do ("hit Brick1 Ball");
				// A second hit on the same brick is not counted again. Two counted hits would have
				// won the two-brick layout.
				Do ("hit Brick1 Ball");
				Do ("hit Stone Ball");
				Do ("frames 1");
				Assert.Null (Find ("YouWon"));
				Assert.NotNull (Find ("Stone"));
				Assert.Single (Engine.scene, g => g.name == "BrickParticle(Clone)");
		}

		[Fact]
		public void DeadZoneTakesLivesUntilGameOver ()
		{
				PlayerPrefs.SetInt ("LoadedLevel", 1);
				Do ("load Level1");
				Do ("enter DeadZone Ball");
				Assert.Equal ("Lives: 2", Text ("Lives"));
				// 49 frames make 0.98 s: the paddle is gone and death particles show. The 50th
				// frame brings back the paddle and the ball.
				Do ("frames 49");
				Assert.Null (Find ("Paddle"));
				Assert.NotNull (Find ("DeathParticles(Clone)"));
				Do ("frames 1");
				Assert.NotNull (Find ("Paddle"));
				Assert.NotNull (Find ("Ball"));
				Do ("enter DeadZone Ball");
				Do ("frames 50");
				// The third loss ends the game: the panel shows, time stops and LoadedLevel goes
				// back to 0.
				Do ("enter DeadZone Ball");
				Assert.NotNull (Find ("GameOver"));
				Assert.Equal (0, Time.timeScale);
				Assert.Equal (0, PlayerPrefs.GetInt ("LoadedLevel"));
				Do ("key Escape");
				Do ("frames 1");
				// Keys last one frame, so each Escape is a separate press. With the game over,
				// neither press restarts time, and 60 frames bring no respawn.
				Do ("key Escape");
				Do ("frames 60");
				Assert.Null (Find ("Paddle"));
				Assert.Equal (0, Time.timeScale);
				Do ("click /UI/GameOver/Retry");
				// Retry's load comes at the end of the next frame, and time runs again.
				Assert.Contains ("scene Level1", Do ("frames 1"));
				Assert.Equal (1, Time.timeScale);
		}

		[Fact]
		public void NothingRespawnsWhileTimeIsStopped ()
		{
				Do ("load Level1");
				Do ("enter DeadZone Ball");
				Do ("click /UI/PauseButton");
				// Each paused frame adds fixedDeltaTime times a zero time scale to the engine
				// clock, so the clock stands still and no respawn comes due.
				Do ("frames 100");
				Assert.Null (Find ("Paddle"));
				Do ("click /UI/PauseButton/PauseBG/Resume");
				Do ("frames 50");
				Assert.NotNull (Find ("Paddle"));
		}

		[Fact]
		public void PauseButtonAndEscapeStopAndResume ()
		{
				Do ("load Level1");
				Do ("click /UI/PauseButton");
				Assert.NotNull (Find ("PauseBG"));
				Assert.Null (Find ("Lives"));
				Assert.Equal (0, Time.timeScale);
				// Escape is read on the next frame and resumes the game. A second Escape pauses it
				// again.
				Do ("key Escape");
				Do ("frames 1");
				Assert.Null (Find ("PauseBG"));
				Assert.NotNull (Find ("Lives"));
				Assert.Equal (1, Time.timeScale);
				Do ("key Escape");
				Do ("frames 1");
				Assert.NotNull (Find ("PauseBG"));
				Do ("click /UI/PauseButton/PauseBG/Resume");
				Assert.Null (Find ("PauseBG"));
		}

		[Fact]
		public void MusicAndEffectsToggleTheirSpritesAndFlags ()
		{
				Do ("load Level1");
				Do ("click /UI/PauseButton");
				// Music starts off with empty prefs, so the first click turns it on and logs play
				// Music.
				Assert.Contains ("sound: play Music", Do ("click /UI/PauseButton/PauseBG/Music"));
				Assert.Equal ("Music", Image ("/UI/PauseButton/PauseBG/Music").sprite.name);
				Assert.Equal (1, PlayerPrefs.GetInt ("BackGroundMusic"));
				Assert.Contains ("sound: stop Music", Do ("click /UI/PauseButton/PauseBG/Music"));
				Assert.Equal ("Disabled", Image ("/UI/PauseButton/PauseBG/Music").sprite.name);
				Assert.Equal (0, PlayerPrefs.GetInt ("BackGroundMusic"));
				Do ("click /UI/PauseButton/PauseBG/Sound");
				Assert.Equal ("Sound", Image ("/UI/PauseButton/PauseBG/Sound").sprite.name);
				Assert.Equal (1, PlayerPrefs.GetInt ("EffectsMusic"));
				Do ("click /UI/PauseButton/PauseBG/Sound");
				Assert.Equal ("Disabled", Image ("/UI/PauseButton/PauseBG/Sound").sprite.name);
				Assert.Equal (0, PlayerPrefs.GetInt ("EffectsMusic"));
		}

		[Fact]
		public void ButtonsRetryNextAndLeaveTheLevel ()
		{
				Do ("load Level1");
				Do ("hit Brick1 Ball");
				Do ("hit Brick2 Ball");
				// Winning layout 0 and choosing Next stores LoadedLevel 1. It also reloads Level1
				// at the end of the next frame, with time running.
				Do ("click /UI/YouWon/Next");
				Assert.Contains ("scene Level1", Do ("frames 1"));
				Assert.Equal (1, PlayerPrefs.GetInt ("LoadedLevel"));
				Assert.Equal (1, Time.timeScale);
				Do ("hit Brick1 Ball");
				Do ("click /UI/PauseButton");
				Do ("click /UI/PauseButton/PauseBG/Retry");
				Do ("frames 1");
				// Retry rebuilds the level, so the brick that was hit is back in a fresh Bricks1
				// layout.
				Assert.NotNull (Find ("/Bricks1(Clone)/Brick1"));
				Assert.Equal (1, Time.timeScale);
				Do ("click /UI/PauseButton");
				Do ("click /UI/PauseButton/PauseBG/Menu");
				Assert.Contains ("scene Newmenu", Do ("frames 1"));
				Do ("load Level1");
				Do ("click /UI/PauseButton");
				Do ("click /UI/PauseButton/PauseBG/MainMenu");
				Assert.Contains ("scene StartMenu", Do ("frames 1"));
				Assert.Equal (1, Time.timeScale);
		}

		[Fact]
		public void RetryLeavesOneLevelWithThreeLives ()
		{
				Do ("load Level1");
				Do ("enter DeadZone Ball");
				Do ("click /UI/PauseButton");
				Do ("click /UI/PauseButton/PauseBG/Retry");
				Do ("frames 1");
				// Retry destroys the old scene, so only one GM remains and lives start again at 3.
				Assert.Single (Engine.scene, g => g.GetComponent<GM> () != null);
				Do ("enter DeadZone Ball");
				Assert.Equal ("Lives: 2", Text ("Lives"));
		}

		[Fact]
		public void PowerUpFallsAndTakesTheMaterialOfItsKind ()
		{
				Do ("load Level1");
				Do ("frames 10");
				// Starting from the origin, -1 after 10 frames of 0.02 s is a fall of 0.1 a frame,
				// or 5 a second.
				Assert.Equal (-1, Find ("PowerUp").transform.position.y, 3);
				Find ("PowerUp").GetComponent<PowerUp> ().SwitchPowerType (PowerType.Slow);
				Assert.Equal ("Slow", Find ("PowerUp").GetComponent<MeshRenderer> ().sharedMaterial.name);
				Do ("frames 115");
				Assert.Null (Find ("PowerUp"));
		}

		[Fact]
		public void PowerUpKeepsItsMaterialWithoutAMatchAndGoesOnlyOnThePaddle ()
		{
				Do ("load Level1");
				PowerUp powerUp = Find ("PowerUp").GetComponent<PowerUp> ();
				powerUp.mList.RemoveAll (m => m.name == "Expand");
				powerUp.SwitchPowerType (PowerType.Expand);
				Assert.Equal ("PowerUp", Find ("PowerUp").GetComponent<MeshRenderer> ().sharedMaterial.name);
				// The ball entering the power-up's trigger leaves the power-up in place; only the
				// paddle takes it.
				Do ("enter PowerUp Ball");
				Do ("frames 1");
				Assert.NotNull (Find ("PowerUp"));
				Do ("enter PowerUp Paddle");
				Do ("frames 1");
				Assert.Null (Find ("PowerUp"));
		}
}
