/*
 * Holds the shared test base plus the screen and player tests, run on a test engine with the
 * example's scenes. xUnit builds a new instance per test, so EngineTest's constructor resets the
 * engine, sets up the scenes and clears the static Controller.TriggerEditObject before every test.
 * The assembly attribute turns off parallel runs so tests do not share that engine state at once.
 * Tests load a scene, drive it through controller calls, simulated keys or trigger messages, and
 * run frames. They then read scene objects, animator flags and PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with the example's scenes and no saves.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest ()
	{
		Engine.Reset ();
		Scenes ();
		// This static flag is set by touching an editObject and outlives scene loads, so it is
		// cleared before each test.
		Controller.TriggerEditObject = false;
	}

	protected static GameObject Find (string name) { return GameObject.Find (name); }
	protected static Animator Anim (string name) { return Find (name).GetComponent<Animator> (); }
	/// <summary>
	/// Accepts a GameObject or a component on one, and sends OnTriggerEnter2D with the collider to
	/// the scripts on that object.
	/// </summary>
	protected static void Enter (Object obj, Collider2D collider) { (obj as GameObject ?? ((Component)obj).gameObject).SendMessage ("OnTriggerEnter2D", collider); }
	protected static Rigidbody2D Body (string name) { return Find (name).GetComponent<Rigidbody2D> (); }
}

public class ScreenTests : EngineTest
{
	[Fact]
	public void LogoLoadsMenuAfterThreeSeconds ()
	{
		Load ("Logo");
		// At 0.02 s a frame, 145 frames is 2.9 s and 155 is 3.1 s, which brackets the three-second
		// wait.
		Engine.Frames (145);
		Assert.Equal ("Logo", SceneManager.GetActiveScene ().name);
		Engine.Frames (10);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void MenuButtonLoadsItsLevel ()
	{
		Load ("Menu");
		// Calling the button's LoadScene directly skips UI input; the new scene is active after
		// one frame.
		Find ("Level1Button").GetComponent<loadScene> ().LoadScene ();
		Engine.Frames ();
		Assert.Equal ("Level1", SceneManager.GetActiveScene ().name);
		Assert.NotNull (Find ("PlayerWrap"));
	}

	[Fact]
	public void MapsPanelOpensAndCloses ()
	{
		Load ("Menu");
		OpenMenus menus = Find ("Menu").GetComponent<OpenMenus> ();
		menus.OpenMaps ();
		Assert.True (Anim ("Maps").GetBool ("in"));
		menus.CloseMap ();
		Assert.True (Anim ("Maps").GetBool ("Out"));
	}

	[Theory]
	[InlineData (49, true)]
	[InlineData (50, false)]
	public void MapShowsSavedProgressAndUnlocksAtHalf (int progress, bool locked)
	{
		// A saved 49 keeps NextLevelBlock active and 50 hides it, so the next map unlocks at 50
		// percent; map 1's label reads its own key.
		PlayerPrefs.SetInt ("mapidprogress0", progress);
		PlayerPrefs.SetInt ("mapidprogress1", 80);
		Load ("Menu");
		Assert.Equal ("Progress : " + progress + "%", Find ("Map0").GetComponent<Text> ().text);
		Assert.Equal (locked, Find ("NextLevelBlock").activeSelf);
		Assert.Equal ("Progress : 80%", Find ("Map1").GetComponent<Text> ().text);
	}

	[Fact]
	public void ProgressTriggerIsShownInTheMenu ()
	{
		Load ("Level1");
		// A trigger from the DeadPoint collider records no progress; after Reach the menu shows 50
		// percent for map 0 and unlocks the next map.
		Enter (Find ("Progress"), Find ("DeadPoint").GetComponent<Collider2D> ());
		Assert.Equal (0, PlayerPrefs.GetInt ("mapidprogress0"));
		Reach (Find ("Progress"));
		Load ("Menu");
		Assert.Equal ("Progress : 50%", Find ("Map0").GetComponent<Text> ().text);
		Assert.False (Find ("NextLevelBlock").activeSelf);
	}

	[Fact]
	public void EpisodeEndRecordsTheEpisodeAndReturnsToMenu ()
	{
		Load ("Level1");
		Reach (Find ("EpisodeEnd"));
		Assert.True (Anim ("Canvas").GetBool ("end"));
		Assert.Equal (1, StartGame.StartEpisodeNumber);
		Engine.Frames (105);
		Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
		// -3 is the new-game spawn x from PlayerSpawnsNewOrAtTheCheckpoint, so ending an episode
		// resets the saved checkpoint.
		Assert.Equal (-3, PlayerPrefs.GetFloat ("PointPositionX"));
		// Loading the menu sets the cleared episode number back to 1.
		StartGame.StartEpisodeNumber = 0;
		Load ("Menu");
		Assert.Equal (1, StartGame.StartEpisodeNumber);
	}
}

public class PlayerTests : EngineTest
{
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void ScreenButtonFacesAndWalksThePlayer (bool right)
	{
		Load ("Level1");
		Controller controller = Find ("Controller").GetComponent<Controller> ();
		// The y velocity of 5 set below must survive, because walking replaces only x, with plus
		// or minus speed.
		controller.right = right;
		controller.left = !right;
		controller.speed = 2;
		Body ("PlayerWrap").velocity = new Vector2 (0, 5);
		controller.OnPointerDown (new PointerEventData ());
		Engine.Frames ();
		// The scale's sign follows the direction; the animator's right flag is set for walking
		// either way and is cleared on pointer up.
		Assert.Equal (right ? 0.6764933f : -0.6764933f, Find ("Player").transform.localScale.x);
		Assert.Equal (new Vector2 (right ? 2 : -2, 5), Body ("PlayerWrap").velocity);
		Assert.True (Anim ("Player").GetBool ("right"));
		controller.OnPointerUp (new PointerEventData ());
		Assert.False (Anim ("Player").GetBool ("right"));
	}

	[Fact]
	public void ArrowKeysWalkAndSpaceJumps ()
	{
		Load ("Level1");
		Engine.Press (KeyCode.RightArrow);
		Engine.Frames ();
		// Arrow keys walk at x speed 1, and Space sets a vertical velocity of 24.
		Assert.Equal (1, Body ("PlayerWrap").velocity.x);
		Assert.True (Anim ("Player").GetBool ("right"));
		Engine.Release (KeyCode.RightArrow);
		Engine.Frames ();
		Assert.False (Anim ("Player").GetBool ("right"));
		Engine.Press (KeyCode.Space);
		Engine.Frames ();
		Assert.True (Anim ("Player").GetBool ("jump"));
		Assert.Equal (24, Body ("PlayerWrap").velocity.y, 3);
	}

	[Fact]
	public void JumpButtonWaitsEightTenthsOfASecond ()
	{
		Load ("Level1");
		Controller controller = Find ("Controller").GetComponent<Controller> ();
		// The second call is ignored, and so is the third after 20 frames (0.4 s at 0.02 s a
		// frame). After 21 more frames, 0.82 s in all, a call is accepted and the vertical
		// velocity reaches 48.
		controller.Jump ();
		controller.Jump ();
		Engine.Frames (20);
		controller.Jump ();
		Assert.Equal (24, Body ("PlayerWrap").velocity.y, 3);
		Engine.Frames (21);
		controller.Jump ();
		Assert.Equal (48, Body ("PlayerWrap").velocity.y, 3);
	}

	[Fact]
	public void NewGameDeletesEverySave ()
	{
		Load ("Level1");
		Reach (Find ("DeadPoint"));
		PlayerPrefs.SetInt ("pro", 1);
		Find ("Controller").GetComponent<Controller> ().DeleteAllSaves ();
		// Reaching the checkpoint set FirstStart to 1, so a zero sum proves DeleteAllSaves cleared
		// both keys.
		Assert.Equal (0, PlayerPrefs.GetInt ("FirstStart") + PlayerPrefs.GetInt ("pro"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void PlayerSpawnsNewOrAtTheCheckpoint (bool resumed)
	{
		// Resuming needs FirstStart 1 plus a saved position and lives; without them the player
		// starts at (-3, -1) with 3 lives. The z of 20 holds either way, and with 1 life the life3
		// icon is hidden.
		if (resumed) {
			PlayerPrefs.SetInt ("FirstStart", 1);
			PlayerPrefs.SetFloat ("PointPositionX", 4);
			PlayerPrefs.SetFloat ("PointPositionY", 2);
			PlayerPrefs.SetInt ("lifes", 1);
		}
		Load ("Level1");
		Assert.Equal (resumed ? new Vector3 (4, 2, 20) : new Vector3 (-3, -1, 20), Find ("PlayerWrap").transform.position);
		Assert.Equal (resumed ? 1 : 3, Character.lifes);
		Assert.Equal (!resumed, Find ("life3").activeSelf);
	}

	[Fact]
	public void CameraFollowsAndZoomsAndBackgroundsMoveAgainst ()
	{
		Load ("Level1");
		Find ("PlayerWrap").transform.position = new Vector3 (200, -1, 20);
		Engine.Frames ();
		// At player x 200 the camera sits 2 to the right, 0.1 below and at z -50, and zooms in; at
		// x 100 it switches to zoomOut. The backgrounds end at x -10 and -21, against the camera's
		// move to the right.
		Assert.Equal (new Vector3 (202, -1.1f, -50), Find ("Camera").transform.position);
		Assert.True (Anim ("Camera").GetBool ("zoomIn"));
		Assert.Equal (-10, Find ("Background1").transform.position.x, 3);
		Assert.Equal (-21, Find ("Background2").transform.position.x, 3);
		Find ("PlayerWrap").transform.position = new Vector3 (100, -1, 20);
		Engine.Frames ();
		Assert.False (Anim ("Camera").GetBool ("zoomIn"));
		Assert.True (Anim ("Camera").GetBool ("zoomOut"));
	}

	[Fact]
	public void CheckpointSavesItsPosition ()
	{
		Load ("Level1");
		Reach (Find ("DeadPoint"));
		// The checkpoint saves FirstStart 1, the current 3 lives and its own position (-1, -1).
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstStart"));
		Assert.Equal (3, PlayerPrefs.GetInt ("lifes"));
		Assert.Equal (-1, PlayerPrefs.GetFloat ("PointPositionX"));
		Assert.Equal (-1, PlayerPrefs.GetFloat ("PointPositionY"));
	}

	[Fact]
	public void HazardTakesALifeAndReloadsAtTheCheckpoint ()
	{
		Load ("Level1");
		Reach (Find ("DeadPoint"));
		GameObject wrap = Find ("PlayerWrap");
		// Dying swaps in the ragdoll, disables the wrap's collider and saves one life fewer at
		// once. The dead window shows by 100 frames, and by 152 the scene has reloaded with a new
		// wrap at the checkpoint and 2 lives.
		Reach (Find ("Hazard"));
		Assert.True (Find ("Ragdoll").activeSelf && !Find ("Player").activeSelf);
		Assert.False (wrap.GetComponent<CapsuleCollider2D> ().enabled);
		Assert.Equal (2, PlayerPrefs.GetInt ("lifes"));
		Engine.Frames (100);
		Assert.True (Anim ("DeadWindow").GetBool ("dead"));
		Assert.Same (wrap, Find ("PlayerWrap"));
		Engine.Frames (52);
		Assert.NotSame (wrap, Find ("PlayerWrap"));
		Assert.Equal (new Vector3 (-1, -1, 20), Find ("PlayerWrap").transform.position);
		Assert.Equal (2, Character.lifes);
	}

	[Theory]
	[InlineData (0, true)]
	[InlineData (1, false)]
	public void NoLivesLeftEndsTheGameUnlessPro (int pro, bool gameOver)
	{
		PlayerPrefs.SetInt ("FirstStart", 1);
		PlayerPrefs.SetInt ("pro", pro);
		Load ("Level1");
		Assert.Equal (pro > 0, Find ("infinity").activeSelf);
		GameObject wrap = Find ("PlayerWrap");
		// With no lifes key saved, one hazard ends the game: DeadInfoemation shows, FirstStart
		// resets to 0 and the level does not reload within 155 frames. With pro, the count goes to
		// -1 and the level reloads instead.
		Reach (Find ("Hazard"));
		Assert.Equal (gameOver, Find ("DeadInfoemation").activeSelf);
		Assert.Equal (gameOver ? 0 : 1, PlayerPrefs.GetInt ("FirstStart"));
		Engine.Frames (155);
		Assert.Equal (gameOver, wrap == Find ("PlayerWrap"));
		Assert.Equal (gameOver ? 0 : -1, Character.lifes);
	}

	[Fact]
	public void EditObjectSwapsTheWalkAnimation ()
	{
		Load ("Level1");
		GameObject edit = With<BoxCollider2D> (Make ("Edit", tag: "editObject"));
		// Staying in an editObject trigger sets editIdle, and walking then sets editStage1 instead
		// of right; leaving clears the static flag and editIdle.
		Find ("PlayerWrap").SendMessage ("OnTriggerStay2D", edit.GetComponent<Collider2D> ());
		Assert.True (Anim ("Player").GetBool ("editIdle"));
		Engine.Press (KeyCode.RightArrow);
		Engine.Frames ();
		Assert.True (Anim ("Player").GetBool ("editStage1"));
		Assert.False (Anim ("Player").GetBool ("right"));
		Find ("PlayerWrap").SendMessage ("OnTriggerExit2D", edit.GetComponent<Collider2D> ());
		Assert.False (Controller.TriggerEditObject);
		Assert.False (Anim ("Player").GetBool ("editIdle"));
	}

	[Fact]
	public void SpearIsSpawnedThenThrown ()
	{
		Spear spear = Make ("Spear", 3, 0).AddComponent<Spear> ();
		spear.character = With<Animator> (Make ("Character"));
		spear.CharacterSpearSpown = Make ("SpearSpawn", 1, 0);
		spear.SpearPrefab = With<Rigidbody2D> (Make ("SpearPrefab", active: false));
		spear.SpearPrefab.GetComponent<Rigidbody2D> ().isKinematic = true;
		// The first click spawns a clone at the spawn point (1, 0) and sets the character's spear
		// flag; the second click leaves the clone there. The clone stays kinematic through 11
		// frames and moves at (10, 0) two frames later.
		spear.gameObject.SendMessage ("OnMouseDown");
		Rigidbody2D thrown = Body ("SpearPrefab(Clone)");
		spear.gameObject.SendMessage ("OnMouseDown");
		Assert.Equal (new Vector3 (1, 0, 0), thrown.transform.position);
		Assert.True (Anim ("Character").GetBool ("spear"));
		Engine.Frames (11);
		Assert.True (thrown.isKinematic);
		Engine.Frames (2);
		Assert.Equal (new Vector2 (10, 0), thrown.velocity);
	}
}
