/*
 * Swaps a renderer's materials for copies that support outlines and fades their _OutlineColor
 * alpha in or out each tick. When a fade-out ends, the original materials are put back. Only child
 * renderers tagged Outline are used. startOutline caches the originals and queues a fade-in;
 * stopOutline queues a fade-out only for cached renderers. resetAll runs on game reset, restores
 * every queued renderer and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutlineController : CtrlBase {

	public Material outlineMaterialDiffuse;
	public Material outlineMaterialTransparent;

	public float fadeSpeed = 2f;

	/// <summary>
	/// startOutline and stopOutline move a renderer between these two lists, so it is never in
	/// both.
	/// </summary>
	private List<Renderer> _fadeOutRenderers = new List<Renderer>();
	private List<Renderer> _fadeInRenderers = new List<Renderer>();
	
	/// <summary>
	/// Original sharedMaterials for each renderer whose materials were swapped for outlined copies.
	/// </summary>
	private Dictionary<Renderer,Material[]> _rendererCache = new Dictionary<Renderer,Material[]>();
	
	private static OutlineController _myInstance = null;
	
	public void Awake(){
		_myInstance = this;
	}
	
	public static OutlineController getInstance(){
		return _myInstance;
	}
	
	public void Start(){
		Manager.playerControllers.Add(this);
		Manager.eResetGame -= resetAll;
		Manager.eResetGame += resetAll;
	}
	
	public override void ticked(){
		for(int a = _fadeOutRenderers.Count - 1;a >= 0;a--){
			// A renderer is finished only when no _OutlineColor material still has alpha left to
			// change; one with no such material finishes on its first tick.
			bool remove = true;
			foreach(Material m in _fadeOutRenderers[a].materials){
				if(m.HasProperty("_OutlineColor")){
					Color c = m.GetColor("_OutlineColor");
					if(c.a > 0){
						m.SetColor("_OutlineColor",new Color(c.r,c.g,c.b,c.a - fadeSpeed*Time.deltaTime));
						remove = false;
					}
				}
			}
			if(remove){
				// Restoring also removes the cache entry, so a later startOutline builds new
				// outlined copies.
				resetMaterial(_fadeOutRenderers[a]);
				_fadeOutRenderers.RemoveAt(a);
			}
		}
		
		for(int a = _fadeInRenderers.Count - 1;a >= 0;a--){
			bool remove = true;
			foreach(Material m in _fadeInRenderers[a].materials){
				if(m.HasProperty("_OutlineColor")){
					Color c = m.GetColor("_OutlineColor");
					if(c.a < 1){
						m.SetColor("_OutlineColor",new Color(c.r,c.g,c.b,c.a + fadeSpeed*Time.deltaTime));
						remove = false;
					}
				}
			}
			if(remove){
				// A finished fade-in stays outlined and cached; only its queue entry is dropped.
				_fadeInRenderers.RemoveAt(a);
			}
		}
	}
	
	private void resetAll(){
		foreach(Renderer r in _fadeOutRenderers){
			resetMaterial(r);
		}
		foreach(Renderer r in _fadeInRenderers){
			resetMaterial(r);
		}
		_fadeOutRenderers = new List<Renderer>();
		_fadeInRenderers = new List<Renderer>();
		_rendererCache = new Dictionary<Renderer,Material[]>();
	}
	
	public void startOutline(GameObject obj)
	{
		if(obj != null){
			// Passing true includes inactive children.
			Renderer[] rs = obj.GetComponentsInChildren<Renderer>(true);
			foreach(Renderer r in rs){
				// Renderers already fading in are skipped, so their cached originals are not
				// overwritten.
				if(r.tag == "Outline" && !_fadeInRenderers.Contains(r)){
					setOutlineMaterial(r);
					_fadeOutRenderers.Remove(r);
					_fadeInRenderers.Add(r);
				}
			}
		}
	}
	
	public void stopOutline(GameObject obj){
		if(obj != null){
			Renderer[] rs = obj.GetComponentsInChildren<Renderer>(true);
			foreach(Renderer r in rs){
				
				// A cache entry is required, so renderers that were never outlined are not queued
				// for restoring.
				if(r.tag == "Outline" && _rendererCache.ContainsKey(r) && !_fadeOutRenderers.Contains(r)){
					_fadeInRenderers.Remove(r);
					_fadeOutRenderers.Add(r);
				}
			}
		}
	}
	
	private void setOutlineMaterial(Renderer r){
		try{
			if(!_rendererCache.ContainsKey(r) && r != null){
				// The originals are cached before materials is read, because reading
				// Renderer.materials makes per-renderer copies.
				_rendererCache.Add(r,r.sharedMaterials);
				Material[] mats =r.materials;
				for(int i = 0;i<mats.Length;i++){
					mats[i] = getOutlinedMat(mats[i]);
				}
				r.materials = mats;
				
				for(int i = 0;i<mats.Length;i++){
					r.materials[i].name = _rendererCache[r][i].name;
				}
			}
		} catch {
		}
	}
	
	/// <summary>
	/// Refreshes the cache from the current shared materials and outlines them again. A cached
	/// renderer that is in neither fade list gets alpha 1 at once, as after a finished fade-in.
	/// </summary>
	public void overwriteOutlineMaterial(Renderer r){
		try{
			if(_rendererCache.ContainsKey(r) && r != null){
				_rendererCache[r] = r.sharedMaterials;
				Material[] mats =r.materials;
				for(int i = 0;i<mats.Length;i++){
					mats[i] = getOutlinedMat(mats[i]);
					
				}
				r.materials = mats;
				for(int i = 0;i<mats.Length;i++){
					r.materials[i].name = _rendererCache[r][i].name;
				}
				if(!_fadeInRenderers.Contains(r) && !_fadeOutRenderers.Contains(r)){
					foreach(Material m in r.materials){
						if(m.HasProperty("_OutlineColor")){
							Color c = m.GetColor("_OutlineColor");
							m.SetColor("_OutlineColor",new Color(c.r,c.g,c.b,1));
						}
					}
				}
			}
		} catch {
		}
	}
	
	private Material getOutlinedMat(Material sourceMat){
		Material outlinedMat = null;
 		
		// Picks an outline template by shader name and copies the texture and color into it;
		// toon-lit shaders also carry over their _Ramp texture.
		switch(sourceMat.shader.name){
			case("Toon/Lighted Outline"):
			case("Toon/Lighted"):
			outlinedMat = new Material(outlineMaterialDiffuse);
			outlinedMat.mainTexture = sourceMat.mainTexture;
				outlinedMat.color = sourceMat.color;
			outlinedMat.SetTexture("_Ramp",sourceMat.GetTexture("_Ramp"));
			break;
			case("Toon/LightedTransparent"):
			outlinedMat = new Material(outlineMaterialTransparent);
			outlinedMat.mainTexture = sourceMat.mainTexture;
				outlinedMat.color = sourceMat.color;
			break;
			case("Diffuse"):
				outlinedMat = new Material(outlineMaterialDiffuse);
				outlinedMat.mainTexture = sourceMat.mainTexture;
				outlinedMat.color = sourceMat.color;
			break;
			default:
			// Unknown shaders return the source material itself, so the name assignment below
			// changes nothing.
			outlinedMat= sourceMat;
			break;
		}
		outlinedMat.name = sourceMat.name;
		return outlinedMat;
	}
	
	private void resetMaterial(Renderer r){
		if(r != null){
			// Puts the cached originals back and forgets the renderer; r must have a cache entry.
			r.materials = _rendererCache[r];
			_rendererCache.Remove(r);
		}
	}
}
