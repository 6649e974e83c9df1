/*
 * Caches a transform's game object, sprite renderer and 2D collider so callers reach all of them
 * through one wrapper.
 */
using UnityEngine;

public class IObject
{
	public Transform trans;
	public GameObject obj;
	public SpriteRenderer renderer;
	public Collider2D collider;
	public IObject(Transform trans) {
		this.trans = trans;
		obj = trans.gameObject;
		renderer = trans.GetComponent<SpriteRenderer> ();
		collider = trans.GetComponent<Collider2D> ();
	}
}
