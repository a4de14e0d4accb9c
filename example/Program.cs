// The start: plays the engine's part on the stand-in in stubs/. It builds what the scenes would
// hold, steps frames and feeds input for one short play, and prints what a player would see.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Step order matters: the scene builders are registered before the first load. Each check
	/// reads objects by name, because a scene load removes every object and builds new ones.
	/// </summary>
	public static void Main ()
	{
		Scenes ();
		Load ("Logo");
		// 155 frames of 0.02 s move the game clock 3.1 s. Coroutines waiting up to that long
		// resume, and any scene they load is built at the end of its frame.
		Engine.Frames (155);
		Console.WriteLine ("After the logo: " + SceneManager.GetActiveScene ().name + ", " + MapText ());
		GameObject.Find ("Menu").GetComponent<OpenMenus> ().OpenMaps ();
		Console.WriteLine ("Maps panel opened: " + GameObject.Find ("Maps").GetComponent<Animator> ().GetBool ("in"));
		GameObject.Find ("Level1Button").GetComponent<loadScene> ().LoadScene ();
		Engine.Frames (2);
		Console.WriteLine ("Level button pressed: " + SceneManager.GetActiveScene ().name + ", " + PlayerText ());

		// Press puts the key in both held and down. Down is cleared at the end of the next frame,
		// so GetKeyDown is true for exactly that one frame.
		Engine.Press (KeyCode.Space);
		Engine.Frames ();
		Engine.Release (KeyCode.Space);
		Console.WriteLine ("Space: jump, speed up " + Body ().velocity.y);
		Body ().velocity = new Vector2 ();
		WalkTo ("DeadPoint");
		Console.WriteLine ("Walked right to the checkpoint: " + PlayerText () + ", camera target at x " + GameObject.Find ("Camera").transform.position.x.ToString ("0.0"));
		WalkTo ("Hazard");
		Console.WriteLine ("Hit the hazard: ragdoll " + GameObject.Find ("Ragdoll").activeSelf + ", lives left " + Character.lifes + (GameObject.Find ("DeadInfoemation").activeSelf ? ", no lives left: game over" : ""));
		Engine.Frames (155);
		Console.WriteLine ("3 s later: " + PlayerText ());

		Chain chain = GameObject.Find ("Chain").GetComponent<Chain> ();
		Console.WriteLine ("Chain: " + chain.links.Count + " links from A to B");
		// ScreenToWorldPoint returns its input unchanged, so these mouse coordinates are world
		// coordinates.
		Engine.mousePosition = new Vector3 (11.5f, 5, 0);
		Engine.Press (KeyCode.Mouse0);
		// Press, move and release each get a frame of their own, so the script sees a down frame,
		// a drag frame and an up frame.
		Engine.Frames ();
		Engine.mousePosition = new Vector3 (11.5f, 1, 0);
		Engine.Frames ();
		Engine.Release (KeyCode.Mouse0);
		Engine.Frames ();
		// The chain from x 10 to 14 holds 4 links of width 1, centred at x 10.5, 11.5, 12.5 and
		// 13.5. A swipe at x 11.5 therefore crosses the second link. FindIndex gives -1 when no
		// first hinge is disabled, so this prints 0.
		Console.WriteLine ("Mouse swipe down through x 11.5: link " + (chain.links.FindIndex (l => !l.hingleJoint_1.enabled) + 1) + " cut");

		// There are no collisions here, so the trigger is sent directly without walking to x 3 and
		// x 5.
		Reach (GameObject.Find ("Progress"));
		Reach (GameObject.Find ("EpisodeEnd"));
		Console.WriteLine ("Progress trigger and episode end passed: episode " + StartGame.StartEpisodeNumber);
		// 110 frames are 2.2 s of game time.
		Engine.Frames (110);
		Console.WriteLine ("Back in the " + SceneManager.GetActiveScene ().name + ": " + MapText ());
	}

	/// <summary>
	/// A builder runs only at the end of the frame its scene is loaded. Awake is held back until
	/// the whole scene is built, so fields set after AddComponent are in place when Awake runs.
	/// </summary>
	public static void Scenes ()
	{
		Engine.AddScene ("Logo", () => new GameObject ("Logo").AddComponent<StartSceneLogo> ());
		Engine.AddScene ("Menu", Menu);
		Engine.AddScene ("Level1", Level);
	}

	public static void Load (string scene)
	{
		// LoadScene only records the name. The first frame swaps the scene in at its end, and the
		// second frame runs Start and the first Update.
		SceneManager.LoadScene (scene);
		Engine.Frames (2);
	}

	/// <summary>
	/// The engine's physics: tells the player and the object that they touch.
	/// </summary>
	public static void Reach (GameObject obj)
	{
		GameObject player = GameObject.Find ("PlayerWrap");
		// Each side gets the other's first Collider2D. If an object has none, null is passed.
		player.SendMessage ("OnTriggerEnter2D", obj.GetComponent<Collider2D> ());
		obj.SendMessage ("OnTriggerEnter2D", player.GetComponent<Collider2D> ());
	}

	/// <summary>
	/// Holds the right arrow until the player reaches the object, then stops the player there.
	/// </summary>
	static void WalkTo (string name)
	{
		GameObject obj = GameObject.Find (name);
		Engine.Press (KeyCode.RightArrow);
		while (GameObject.Find ("PlayerWrap").transform.position.x < obj.transform.position.x)
			Engine.Frames ();
		Engine.Release (KeyCode.RightArrow);
		// The extra frame lets the key release be seen, since up holds only in that frame.
		Engine.Frames ();
		Body ().velocity = new Vector2 ();
		Reach (obj);
	}

	static Rigidbody2D Body ()
	{
		return GameObject.Find ("PlayerWrap").GetComponent<Rigidbody2D> ();
	}

	static string PlayerText ()
	{
		Vector3 at = GameObject.Find ("PlayerWrap").transform.position;
		return "player at (" + at.x.ToString ("0.0") + ", " + at.y.ToString ("0.0") + ") with " + Character.lifes + " lives";
	}

	static string MapText ()
	{
		return GameObject.Find ("Map0").GetComponent<Text> ().text + ", next map " + (GameObject.Find ("NextLevelBlock").activeSelf ? "locked" : "unlocked");
	}

	/// <summary>
	/// An inactive object gets no Start or Update, no movement and no raycast hits, but Find still
	/// returns it.
	/// </summary>
	public static GameObject Make (string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		GameObject obj = new GameObject (name);
		obj.transform.position = new Vector3 (x, y, 0);
		obj.tag = tag;
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// Returns the object rather than the component, so several With calls can be nested.
	/// </summary>
	public static GameObject With<T> (GameObject obj) where T : Component, new()
	{
		obj.AddComponent<T> ();
		return obj;
	}

	static void Menu ()
	{
		With<StartGame> (Make ("Menu")).AddComponent<OpenMenus> ().Maps = With<Animator> (Make ("Maps"));
		ProgressMap map = With<Text> (Make ("Map0")).AddComponent<ProgressMap> ();
		map.textProgress = map.gameObject;
		map.NextLevelBlock = Make ("NextLevelBlock");
		map = With<Text> (Make ("Map1")).AddComponent<ProgressMap> ();
		map.textProgress = map.gameObject;
		map.MapId = 1;
		map.lastMap = true;
		Make ("Level1Button").AddComponent<loadScene> ().SceneName = "Level1";
	}

	static void Level ()
	{
		GameObject camera = With<Camera> (With<Animator> (Make ("Camera", tag: "MainCamera")));
		// The tag "player" is the one TriggerProgressMap checks before it stores progress.
		GameObject wrap = With<CapsuleCollider2D> (With<Rigidbody2D> (Make ("PlayerWrap", tag: "player")));
		GameObject player = With<Animator> (Make ("Player"));
		player.transform.parent = wrap.transform;
		Character character = wrap.AddComponent<Character> ();
		character.SceneName = "Level1";
		character.targetObject = camera;
		character.solid1 = Make ("Background1");
		character.solid2 = Make ("Background2");
		character.Player = player;
		character.PlayerRegDoll = Make ("Ragdoll", active: false);
		character.DeadWindow = With<Animator> (Make ("DeadWindow"));
		character.DeadInfoemation = Make ("DeadInfoemation", active: false);
		character.lifeWrapper = Make ("lifeWrapper");
		character.infinity = Make ("infinity", active: false);
		character.lifesImg = new[] { Make ("life1", active: false), Make ("life2", active: false), Make ("life3", active: false) };
		Controller controller = Make ("Controller").AddComponent<Controller> ();
		controller.PlayerWrap = wrap;
		controller.Player = player;

		// Points lie at x -1, 1, 3 and 5 in the order the walk, which only goes right, meets them.
		With<BoxCollider2D> (Make ("DeadPoint", -1, -1, "DeadPoint"));
		With<BoxCollider2D> (Make ("Hazard", 1, -1, "dead-object"));

		Chain chain = Make ("Chain").AddComponent<Chain> ();
		chain.A = Make ("A", 10, 3);
		chain.A.AddComponent<Rigidbody2D> ().isKinematic = true;
		chain.B = Make ("B", 14, 3);
		chain.B.AddComponent<Rigidbody2D> ().isKinematic = true;
		// Instantiate makes active copies of this inactive prefab. Its width of 1 is its size 1
		// times its scale 1.
		GameObject link = Make ("Link", active: false);
		link.AddComponent<BoxCollider2D> ().size = new Vector2 (1, 0.4f);
		chain.linkPrefabs = new[] { link };
		With<CutMouse> (With<LineRenderer> (Make ("Cutter")));

		// MapId stays 0, so this writes ProgressArray[0] and key mapidprogress0. MapId must be
		// below 2, the array's length.
		TriggerProgressMap progress = With<BoxCollider2D> (Make ("Progress", 3, -1)).AddComponent<TriggerProgressMap> ();
		progress.progress = 50;
		endEpisode end = With<BoxCollider2D> (Make ("EpisodeEnd", 5, -1)).AddComponent<endEpisode> ();
		end.ConvasWindow = With<Animator> (Make ("Canvas"));
		end.EpisodeNumber = 1;
		end.StartPoint = Make ("StartPoint", -3, -1);
	}
}
