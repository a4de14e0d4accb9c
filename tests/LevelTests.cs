/*
 * Drives the Level1 chain and a set of hand-built trap, door, turret and enemy objects through the
 * test engine. Each test checks its effects by reading joints, bodies, animator flags and audio
 * after sending trigger messages or running frames. ChainTests loads Level1 and takes its Chain
 * component in the constructor. LevelObjectTests builds a player collider and a rock collider for
 * every test, then wires each trap's fields by hand.
 */
using UnityEngine;
using Xunit;
using static Program;

public class ChainTests : EngineTest
{
	Chain chain;

	public ChainTests ()
	{
		// Each test gets a fresh Level1, so stretching, reeling or cutting in one test does not
		// carry into the next.
		Load ("Level1");
		chain = Find ("Chain").GetComponent<Chain> ();
	}

	[Fact]
	public void ChainHangsFromAToBAndBreaksWhenStretched ()
	{
		Assert.Equal (4, chain.links.Count);
		// Links run from A to B: link 0 hangs from body A, each later link's first hinge holds the
		// one before, and the last link's second hinge ties it to B.
		Assert.True (chain.links [0].hingle1_IsActiveAndConnectedTo (Body ("A")));
		for (int i = 1; i < 4; i++)
			Assert.True (chain.links [i].hingle1_IsActiveAndConnectedTo (chain.links [i - 1].rb2D));
		Assert.True (chain.links [3].hingle2_IsExistActiveAndConnectedTo (Body ("B")));
		// Link 1 sits at (11.5, 3), which the swipe test relies on when it crosses x 11.5 from y 5
		// down to y 1.
		Assert.Equal (new Vector3 (11.5f, 3, 0), chain.links [1].obj.transform.position);

		// A 2-unit shift leaves the hinge enabled, but a second shift, 4 units in all, disables
		// it, so the break distance lies between the two.
		chain.links [2].obj.transform.position += new Vector3 (2, 0, 0);
		Engine.Frames ();
		Assert.True (chain.links [2].hingleJoint_1.enabled);
		chain.links [2].obj.transform.position += new Vector3 (2, 0, 0);
		Engine.Frames ();
		Assert.False (chain.links [2].hingleJoint_1.enabled);

		// After one frame the count drops from 4 to 3, so the chain removes destroyed links from
		// its list.
		Object.Destroy (chain.links [0].obj);
		Engine.Frames ();
		Assert.Equal (3, chain.links.Count);
	}

	[Fact]
	public void ControllerReelsAtEachEndAndSnapsOff ()
	{
		ChainController control = chain.chainController;
		// Reeling in at A for 30 frames adds one link at the front: the count goes from 4 to 5,
		// and the old first link, now at index 1, hangs from the new index 0.
		control.coilASpeed = 2;
		Engine.Frames (30);
		Assert.Equal (5, chain.links.Count);
		Assert.True (chain.links [1].hingle1_IsActiveAndConnectedTo (chain.links [0].rb2D));
		// Reeling out for 35 frames removes that link again and hinges the new first link back to
		// A; speed is zeroed so later frames change nothing.
		control.coilASpeed = -2;
		Engine.Frames (35);
		control.coilASpeed = 0;
		Assert.Equal (4, chain.links.Count);
		Assert.True (chain.links [0].hingle1_IsActiveAndConnectedTo (Body ("A")));

		// Kept because reeling at B appends after it: its second hinge is null while a link
		// follows it, and it is hinged to B again once that link is reeled back.
		LinkInfo last = chain.links [3];
		control.coilBSpeed = 2;
		Engine.Frames (30);
		Assert.Equal (5, chain.links.Count);
		Assert.True (chain.links [4].hingle1_IsActiveAndConnectedTo (last.rb2D));
		Assert.Null (last.hingleJoint_2);
		control.coilBSpeed = -2;
		Engine.Frames (35);
		control.coilBSpeed = 0;
		Assert.Equal (4, chain.links.Count);
		Assert.True (last.hingle2_IsExistActiveAndConnectedTo (Body ("B")));

		// Snapping off disables the end hinges rather than removing them.
		control.snapOffA ();
		control.snapOffB ();
		Assert.False (chain.links [0].hingleJoint_1.enabled);
		Assert.False (last.hingleJoint_2.enabled);
	}

	[Fact]
	public void MouseSwipeCutsTheLinkItCrosses ()
	{
		// The held swipe from (11.5, 5) to (11.5, 1) crosses only link 1 at (11.5, 3), so links 0
		// and 2 keep their hinges.
		Engine.mousePosition = new Vector3 (11.5f, 5, 0);
		Engine.Press (KeyCode.Mouse0);
		Engine.Frames ();
		Engine.mousePosition = new Vector3 (11.5f, 1, 0);
		Engine.Frames ();
		Assert.False (chain.links [1].hingleJoint_1.enabled);
		Assert.True (chain.links [0].hingleJoint_1.enabled && chain.links [2].hingleJoint_1.enabled);
		// The Cutter line's second point stays at the swipe's start.
		Assert.Equal (new Vector3 (11.5f, 5, 0), Find ("Cutter").GetComponent<LineRenderer> ().GetPosition (1));

		GameObject other = With<HingeJoint2D> (Make ("Other"));
		// An object that is not a chain link keeps its hinge enabled when passed to CutMe.
		Chain.CutMe (other);
		Assert.True (other.GetComponent<HingeJoint2D> ().enabled);
	}
}

public class LevelObjectTests : EngineTest
{
	Collider2D player, rock;

	public LevelObjectTests ()
	{
		player = With<CapsuleCollider2D> (Make ("P", 3, 4, "player")).GetComponent<Collider2D> ();
		rock = With<BoxCollider2D> (Make ("Rock")).GetComponent<Collider2D> ();
	}

	/// <summary>
	/// A kinematic body with a disabled AudioSource lets a test see a trap fire, either when the
	/// body stops being kinematic or when the sound gets enabled.
	/// </summary>
	static GameObject Falling (string name)
	{
		GameObject obj = With<AudioSource> (With<Rigidbody2D> (Make (name)));
		obj.GetComponent<Rigidbody2D> ().isKinematic = true;
		obj.GetComponent<AudioSource> ().enabled = false;
		return obj;
	}

	[Fact]
	public void FallingTrapsDrop ()
	{
		BridgeBlock bridge = Make ("Bridge").AddComponent<BridgeBlock> ();
		bridge.block1 = Falling ("Block1");
		bridge.block2 = Falling ("Block2");
		Enter (bridge, player);
		Assert.False (Body ("Block1").isKinematic || Body ("Block2").isKinematic);

		// This trap fires on the rock collider, not the player.
		Make ("Ball").AddComponent<Enemy_bal> ().bal = Falling ("Bal");
		Enter (Find ("Ball"), rock);
		Assert.False (Body ("Bal").isKinematic);

		Kletka kletka = Make ("Kletka").AddComponent<Kletka> ();
		kletka.kletka = Falling ("Cage");
		kletka.kol = With<Animator> (Make ("Kol"));
		Enter (kletka, player);
		Assert.False (Body ("Cage").isKinematic);
		Assert.True (Anim ("Kol").GetBool ("in") && Find ("Cage").GetComponent<AudioSource> ().enabled);

		// With tree2 set, the tree releases its parent's body and enables its own sound;
		// AnimatedTrapsFire covers tree1, which animates the parent instead.
		TreesBreak tree = Falling ("Tree").AddComponent<TreesBreak> ();
		tree.parent = Falling ("TreeParent");
		tree.tree2 = true;
		Enter (tree, player);
		Assert.False (Body ("TreeParent").isKinematic);
		Assert.True (Find ("Tree").GetComponent<AudioSource> ().enabled);

		CircleStone stone = Make ("Stone").AddComponent<CircleStone> ();
		stone.CircleStoneObject = Falling ("CircleStone");
		Engine.Frames (10);
		Enter (stone, player);
		// The volume is between 1.6 and 1.7 after 250 frames and between 1.3 and 1.4 after 100
		// more, so it falls over time.
		Engine.Frames (250);
		Assert.InRange (Find ("CircleStone").GetComponent<AudioSource> ().volume, 1.6f, 1.7f);
		Engine.Frames (100);
		Assert.InRange (Find ("CircleStone").GetComponent<AudioSource> ().volume, 1.3f, 1.4f);
	}

	[Fact]
	public void AnimatedTrapsFire ()
	{
		Enter (With<EnemyStaticObject1> (With<Animator> (Make ("Static"))), rock);
		Assert.True (Anim ("Static").GetBool ("in"));

		MoreKol more = Make ("More").AddComponent<MoreKol> ();
		GameObject[] kols = new GameObject[6];
		for (int i = 0; i < 6; i++)
			kols [i] = With<Animator> (Make ("Kol" + i));
		(more.kol1, more.kol2, more.kol3, more.kol4, more.kol5, more.kol6) = (kols [0], kols [1], kols [2], kols [3], kols [4], kols [5]);
		Enter (more, player);
		Assert.All (kols, k => Assert.True (k.GetComponent<Animator> ().GetBool ("in")));

		Make ("One").AddComponent<_MoreKol_One> ().kol = With<Animator> (Make ("KolOne"));
		Enter (Find ("One"), player);
		Assert.True (Anim ("KolOne").GetBool ("out"));

		Make ("Smoke").AddComponent<smoke> ().Parent = With<Animator> (Make ("SmokeParent"));
		Enter (Find ("Smoke"), player);
		Assert.True (Anim ("SmokeParent").GetBool ("in"));

		TreesBreak tree = With<AudioSource> (Make ("Tree")).AddComponent<TreesBreak> ();
		tree.parent = With<Animator> (Make ("TreeParent"));
		tree.ParticleSystem = Make ("Particles", active: false);
		tree.tree1 = true;
		Enter (tree, player);
		Assert.True (Anim ("TreeParent").GetBool ("in") && Find ("Particles").activeSelf);
	}

	[Fact]
	public void DoorOpensWhileSomethingIsIn ()
	{
		door d = With<Animator> (Make ("Door")).AddComponent<door> ();
		d.DoorWrapper = With<Animator> (Make ("DoorWrapper"));
		Enter (d, player);
		// Leaving clears the in flag on both door and wrapper, and a collision staying on the door
		// sets both again.
		d.gameObject.SendMessage ("OnTriggerExit2D", player);
		Assert.False (Anim ("Door").GetBool ("in") || Anim ("DoorWrapper").GetBool ("in"));
		d.gameObject.SendMessage ("OnCollisionStay2D", new Collision2D ());
		Assert.True (Anim ("Door").GetBool ("in") && Anim ("DoorWrapper").GetBool ("in"));
	}

	[Fact]
	public void TurretAimsAndShootsWhileThePlayerIsIn ()
	{
		ShootAI turret = Make ("Turret").AddComponent<ShootAI> ();
		turret.BulletPrefab = With<bullet> (With<Rigidbody2D> (Make ("Bullet", active: false)));
		turret.ShooSpawn = Make ("Spawn");
		Enter (turret, player);
		Engine.Frames (100);
		// The expected angle is that of (3, 4), the numbers Make got for the player: Atan2(4, 3)
		// is about 53.13 degrees, so the rotation is about -36.87 degrees about z.
		Assert.Equal (Quaternion.Euler (0, 0, Mathf.Atan2 (4, 3) * Mathf.Rad2Deg - 90), turret.transform.rotation);
		Engine.Frames (130);
		// (6, 8) is (3, 4) scaled to length 10. The bullet is gone within 55 more frames, and
		// after the player leaves, no new one appears in 250 frames.
		Assert.Equal (new Vector2 (6, 8), Body ("Bullet(Clone)").velocity);
		Engine.Frames (55);
		Assert.Null (Find ("Bullet(Clone)"));
		turret.gameObject.SendMessage ("OnTriggerExit2D", player);
		Engine.Frames (250);
		Assert.Null (Find ("Bullet(Clone)"));
	}

	[Fact]
	public void BirdTurnsAroundAndTorqueEnemySpins ()
	{
		// With timer 0.5 the bird flips localScale.x to -1 on the first frame and back to 1 within
		// 10 more, by which point it is at x -0.9. It flips to -1 again within 30 more.
		Make ("Bird").AddComponent<bird> ().timer = 0.5f;
		Engine.Frames ();
		Assert.Equal (-1, Find ("Bird").transform.localScale.x);
		Engine.Frames (10);
		Assert.Equal (-0.9f, Find ("Bird").transform.position.x, 3);
		Assert.Equal (1, Find ("Bird").transform.localScale.x);
		Engine.Frames (30);
		Assert.Equal (-1, Find ("Bird").transform.localScale.x);

		TorqueEnemy enemy = With<Rigidbody2D> (Make ("Torque")).AddComponent<TorqueEnemy> ();
		Engine.Frames (5);
		// The enemy does not spin until active is set; 10 frames later its angular velocity is 1.
		Assert.Equal (0, Body ("Torque").angularVelocity);
		enemy.active = true;
		Engine.Frames (10);
		Assert.Equal (1, Body ("Torque").angularVelocity, 3);
	}
}
