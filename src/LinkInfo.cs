/*
 * Serializable per-link data: prefab ids, raw and scaled widths, border positions, the body and up
 * to two hinge joints.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LinkInfo
{
	public GameObject obj;
	/// <summary>
	/// -1 is the default for all three ids.
	/// </summary>
	public int prefabId = -1;
	public int prefabIdNext = -1;
	public int prefabIdPrev = -1;
	public float width;
	public float widthHalf;
	public float widthScaled;
	public float widthScaledHalf;
	public float leftBorder;
	public float rightBorder;

	public Rigidbody2D rb2D;
	public HingeJoint2D hingleJoint_1;
	public HingeJoint2D hingleJoint_2;

	public LinkInfo ()
	{
		
	}

	/// <summary>
	/// Sets the object's scale and recomputes the scaled widths. With width 2 and sX 0.5,
	/// widthScaled becomes 1 and widthScaledHalf 0.5.
	/// </summary>
	public void updateScaleAndScaleProps( float sX, float sY)
	{
		obj.transform.localScale = new Vector3 (sX, sY, 1);
		widthScaled = width * sX;
		widthScaledHalf = widthScaled / 2f;

	}

	/// <summary>
	/// hingleJoint_1 must be assigned before this is called, because it is read without a null
	/// check.
	/// </summary>
	public bool hingle1_IsActiveAndConnectedTo( Rigidbody2D rb2)
	{
		return hingleJoint_1.enabled && hingleJoint_1.connectedBody == rb2;
	}

	/// <summary>
	/// Returns false if joint 2 is null, so links with a single hinge can be queried.
	/// </summary>
	public bool hingle2_IsExistActiveAndConnectedTo( Rigidbody2D rb2 )
	{
		return hingleJoint_2!=null && hingleJoint_2.enabled && hingleJoint_2.connectedBody == rb2;
	}

    
}




/// <summary>
/// Serializable physics defaults for links: drag, mass, angular drag, gravity scale and break
/// distance.
/// </summary>
[System.Serializable]
public class RigidBody2DSettings 
{
	public float linearDrag;
	public float mass=1;
	public float angularDrag=0.05f;
	public float grav =1f;
	public float breakDistance = 3f;
	/// <summary>
	/// Stored as its own field holding 3 squared, so changing breakDistance leaves it at 9.
	/// </summary>
	public float breakDistanceSqrt = 3f*3f;


	public RigidBody2DSettings()
	{
		
	}	
}
