using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chain of links between the ends A and B. Each link is hinged to the one before it, the first to
/// A, and the last also to B. Links come from linkPrefabs in turn.
/// </summary>
public class Chain : MonoBehaviour
{
	public GameObject A;
	public GameObject B;
	public GameObject[] linkPrefabs;
	public RigidBody2DSettings settings = new RigidBody2DSettings ();
	/// <summary>
	/// Lengths per second: above 0 reels links out at that end, below 0 reels them in.
	/// </summary>
	public float coilASpeed;
	public float coilBSpeed;
	public List<LinkInfo> links = new List<LinkInfo> ();
	public ChainController chainController;

	Rigidbody2D rbA;
	Rigidbody2D rbB;
	Vector3 direction;
	Quaternion rotation;
	float coiledA;
	float coiledB;

	void Awake ()
	{
		chainController = new ChainController (this);
	}

	/// <summary>
	/// Lays as many links as fit along the line from A to B.
	/// </summary>
	void Start ()
	{
		rbA = A.GetComponent<Rigidbody2D> ();
		rbB = B.GetComponent<Rigidbody2D> ();
		Vector3 line = B.transform.position - A.transform.position;
		direction = line.normalized;
		rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg);

		LinkInfo prev = null;
		float left = 0;
		for (int id = 0; left + Width (id) <= line.magnitude; id = prev.prefabIdNext) {
			LinkInfo link = NewLink (id, left, links.Count);
			link.hingleJoint_1 = prev == null ? Hinge (link, -link.widthHalf, rbA, 0) : Hinge (link, -link.widthHalf, prev.rb2D, prev.widthHalf);
			prev = link;
			left = link.rightBorder;
		}
		if (prev != null)
			prev.hingleJoint_2 = Hinge (prev, prev.widthHalf, rbB, 0);
	}

	void Update ()
	{
		coiledA = CoilA (coiledA + coilASpeed * Time.deltaTime);
		coiledB = CoilB (coiledB + coilBSpeed * Time.deltaTime);
		foreach (LinkInfo link in links) {
			Break (link.hingleJoint_1);
			Break (link.hingleJoint_2);
		}
	}

	/// <summary>
	/// Each time the coiled length reaches a link's width, a link is added at A or taken away.
	/// </summary>
	float CoilA (float coiled)
	{
		LinkInfo first = LinkAtA ();
		if (first == null)
			return 0;
		if (coiled >= Width (first.prefabIdPrev)) {
			LinkInfo link = NewLink (first.prefabIdPrev, first.leftBorder - Width (first.prefabIdPrev), links.IndexOf (first));
			link.hingleJoint_1 = Hinge (link, -link.widthHalf, rbA, 0);
			first.hingleJoint_1.connectedBody = link.rb2D;
			first.hingleJoint_1.connectedAnchor = new Vector2 (link.widthHalf, 0);
			return coiled - link.widthScaled;
		}
		if (coiled <= -first.widthScaled) {
			LinkInfo next = links.Find (l => l.hingle1_IsActiveAndConnectedTo (first.rb2D));
			if (next != null) {
				next.hingleJoint_1.connectedBody = rbA;
				next.hingleJoint_1.connectedAnchor = new Vector2 ();
			}
			Destroy (first.obj);
			return coiled + first.widthScaled;
		}
		return coiled;
	}

	float CoilB (float coiled)
	{
		LinkInfo last = LinkAtB ();
		if (last == null)
			return 0;
		if (coiled >= Width (last.prefabIdNext)) {
			LinkInfo link = NewLink (last.prefabIdNext, last.rightBorder, links.IndexOf (last) + 1);
			link.hingleJoint_1 = Hinge (link, -link.widthHalf, last.rb2D, last.widthHalf);
			link.hingleJoint_2 = Hinge (link, link.widthHalf, rbB, 0);
			Destroy (last.hingleJoint_2);
			last.hingleJoint_2 = null;
			return coiled - link.widthScaled;
		}
		if (coiled <= -last.widthScaled) {
			LinkInfo prev = links.Find (l => last.hingle1_IsActiveAndConnectedTo (l.rb2D));
			if (prev != null)
				prev.hingleJoint_2 = Hinge (prev, prev.widthHalf, rbB, 0);
			Destroy (last.obj);
			return coiled + last.widthScaled;
		}
		return coiled;
	}

	/// <summary>
	/// A hinge whose anchor points are more than breakDistance apart lets go.
	/// </summary>
	void Break (HingeJoint2D hinge)
	{
		if (hinge != null && hinge.enabled && (hinge.transform.TransformPoint (hinge.anchor) - hinge.connectedBody.transform.TransformPoint (hinge.connectedAnchor)).sqrMagnitude > settings.breakDistanceSqrt)
			hinge.enabled = false;
	}

	float Width (int prefabId)
	{
		return linkPrefabs [prefabId].GetComponent<BoxCollider2D> ().size.x * linkPrefabs [prefabId].transform.localScale.x;
	}

	/// <summary>
	/// Places a link of the prefab along the chain from leftBorder on, at index in the list.
	/// </summary>
	LinkInfo NewLink (int prefabId, float leftBorder, int index)
	{
		GameObject prefab = linkPrefabs [prefabId];
		LinkInfo link = new LinkInfo ();
		link.prefabId = prefabId;
		link.prefabIdNext = (prefabId + 1) % linkPrefabs.Length;
		link.prefabIdPrev = (prefabId + linkPrefabs.Length - 1) % linkPrefabs.Length;
		link.obj = Instantiate (prefab, A.transform.position, rotation);
		link.width = prefab.GetComponent<BoxCollider2D> ().size.x;
		link.widthHalf = link.width / 2f;
		link.updateScaleAndScaleProps (prefab.transform.localScale.x, prefab.transform.localScale.y);
		link.leftBorder = leftBorder;
		link.rightBorder = leftBorder + link.widthScaled;
		link.obj.transform.position = A.transform.position + direction * (leftBorder + link.widthScaledHalf);

		link.rb2D = link.obj.AddComponent<Rigidbody2D> ();
		link.rb2D.mass = settings.mass;
		link.rb2D.drag = settings.linearDrag;
		link.rb2D.angularDrag = settings.angularDrag;
		link.rb2D.gravityScale = settings.grav;
		link.obj.AddComponent<Link> ().removeMeFromList = obj => links.RemoveAll (l => l.obj == obj);
		links.Insert (index, link);
		return link;
	}

	/// <summary>
	/// Hinges the link at anchorX (its own units) to the body at connectedX of that body.
	/// </summary>
	HingeJoint2D Hinge (LinkInfo link, float anchorX, Rigidbody2D body, float connectedX)
	{
		HingeJoint2D hinge = link.obj.AddComponent<HingeJoint2D> ();
		hinge.anchor = new Vector2 (anchorX, 0);
		hinge.connectedBody = body;
		hinge.connectedAnchor = new Vector2 (connectedX, 0);
		return hinge;
	}

	LinkInfo LinkAtA ()
	{
		return links.Find (l => l.hingle1_IsActiveAndConnectedTo (rbA));
	}

	LinkInfo LinkAtB ()
	{
		return links.Find (l => l.hingle2_IsExistActiveAndConnectedTo (rbB));
	}

	public void snapOffA ()
	{
		LinkInfo first = LinkAtA ();
		if (first != null)
			first.hingleJoint_1.enabled = false;
	}

	public void snapOffB ()
	{
		LinkInfo last = LinkAtB ();
		if (last != null)
			last.hingleJoint_2.enabled = false;
	}

	/// <summary>
	/// Cuts a link off the link before it: its first hinge is hingleJoint_1. Anything else is left alone.
	/// </summary>
	public static void CutMe (GameObject obj)
	{
		if (obj.GetComponent<Link> () != null)
			obj.GetComponent<HingeJoint2D> ().enabled = false;
	}
}
