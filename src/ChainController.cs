/*
 * Forwards the two coil speeds and the two snap calls to the Chain passed to the constructor, so
 * callers can drive a chain through this one object.
 */
using UnityEngine;

public class ChainController
{
	private Chain chain;

	public ChainController (Chain chain)
	{
		this.chain = chain;
	}

	public float coilASpeed
	{
		get
		{
			return chain.coilASpeed;
		}
		set
		{
			chain.coilASpeed = value;

		}
	}

	public float coilBSpeed
	{
		get
		{
			return chain.coilBSpeed;
		}
		set
		{
			chain.coilBSpeed = value;

		}
	}

	public void snapOffA ()
	{
		this.chain.snapOffA ();
	}

	public void snapOffB ()
	{
		this.chain.snapOffB();
	}
		
}
