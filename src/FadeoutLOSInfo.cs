/*
 * Plain data pairing a collider and renderer with two material arrays and a needFadeOut flag.
 */
using UnityEngine;

public class FadeoutLOSInfo
{
	public Collider hitCollider = null;
	public Renderer renderer = null;
	public bool needFadeOut = true;
	public Material[] originalMaterials = null;
	public Material[] alphaMaterials = null;
}
