/*
 * Base component whose subclasses supply their own spawn and unspawn handlers.
 */
using UnityEngine;

public abstract class ReusbleObject : MonoBehaviour, IReusable
{
	public abstract void OnSpawn ();
	public abstract void OnUnspawn ();
}
