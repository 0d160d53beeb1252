/*
 * Switches an object's materials between their own look and an outline shader to show highlight
 * states. RendererCache keeps copies of one renderer's materials and their shaders, skipping
 * shaders on an ignore list. InGameHighlighter builds one cache per child renderer when
 * constructed, then setHighlight walks the live materials in the same order, restores each from
 * its copy and, for highlight states, swaps in the outline shader with a colour and thickness.
 * Both sides skip ignored shaders, so the cache position of each material must line up with the
 * count of non-ignored materials before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RendererCache{
	public Renderer rendererCache;
	public List<Material> matsCache = new List<Material>();
	public List<Shader> shaderCache = new List<Shader>();
	
	public RendererCache(Renderer inRenderer){
		init(inRenderer, new List<Shader>());
	}
	
	public RendererCache(Renderer inRenderer,List<Shader> inIgnoreList){
		init(inRenderer, inIgnoreList);
	}

	
	/// <summary>
	/// Each material is copied with new Material so later shader swaps on the live materials leave
	/// the copy unchanged; the shader is stored apart so NONE can put it back.
	/// </summary>
	private void init(Renderer inRenderer,List<Shader> inIgnoreList){
		rendererCache = inRenderer;
		foreach(Material mat in inRenderer.materials){
			if(!inIgnoreList.Contains(mat.shader)){
				matsCache.Add(new Material(mat));
				shaderCache.Add(mat.shader);
			}
			
		}
	}
}

public class InGameHighlighter : IHighlighter {
	private Renderer[] renderer;
	private HighlightType type;

	private List<RendererCache> cachedRenderer = new List<RendererCache>();
	
	private List<Shader> ignoreShaderList = new List<Shader>();
	
	// render options for highlighting
	private Shader shaderHighlight = Shader.Find("Toon/Lighted Outline");
	private float outlineThicknessHighlight = 0.02f;
	private Color outlineColorHighlight = new Color(1,1,1,0.4f);
	
	
	// render options for selecting
	private Shader shaderSelect = Shader.Find("Toon/Lighted Outline");
	private float outlineThicknessSelect = 0.02f;
	private Color outlineColorSelect = new Color(1,1,1,0.8f);
	
	public InGameHighlighter(GameObject inGO){
		ignoreShaderList.Add(Shader.Find("Transparent/Diffuse"));
		ignoreShaderList.Add(Shader.Find("Transparent/Cutout/Diffuse Cull Off"));
		ignoreShaderList.Add(Shader.Find("Transparent/Diffuse with Shadow"));
		ignoreShaderList.Add(Shader.Find("Particles/Additive"));
		ignoreShaderList.Add(Shader.Find("Particles/Additive (Soft)"));
		ignoreShaderList.Add(Shader.Find("Particles/Multiply"));
		
		// Passing true includes inactive children, and the cache list is filled in this same
		// order, so index i means the same renderer in both.
		renderer = inGO.GetComponentsInChildren<Renderer>(true);
		foreach(Renderer r in renderer){
			cachedRenderer.Add(new RendererCache(r,ignoreShaderList));
		}
	}
	
	public void setHighlight(HighlightType inType){
		type = inType;
		// b counts only non-ignored materials, matching how init filled matsCache; for materials A
		// (ignored), B, C, B gets b 0 and C gets b 1.
		int i = 0;
		int b = 0;
		switch(type){
		case HighlightType.NONE:
			i = 0;
			foreach(Renderer r in renderer){
				b = 0;
				foreach(Material m in r.materials){
					if(!isInIgnoreList(m.shader)){
						try{
							// Copying properties from the cached copy first clears outline values
							// set by an earlier state.
							m.CopyPropertiesFromMaterial(cachedRenderer[i].matsCache[b]);
							m.shader = cachedRenderer[i].shaderCache[b];
						}catch{
							Debug.LogError("Highlight Material Cache Error.");
						}
						b++;
					}
				}
				i++;
			}
			break;
		case HighlightType.NORMAL:
			i = 0;
			foreach(Renderer r in renderer){
				b = 0;
				foreach(Material m in r.materials){
					if(!isInIgnoreList(m.shader)){
						try{
							m.CopyPropertiesFromMaterial(cachedRenderer[i].matsCache[b]);
							// NORMAL and HOTSPOTED set the same shader, colour and thickness;
							// SELECTED differs only in outline alpha, 0.8 against 0.4.
							m.shader = shaderHighlight;
							m.SetColor("_OutlineColor",outlineColorHighlight);
							m.SetFloat("_Outline", outlineThicknessHighlight);
						}catch{
							Debug.LogError("Highlight Material Cache Error.");
						}
						b++;
					}
				}
				i++;
			}
			break;
		case HighlightType.SELECTED:
			i = 0;
			foreach(Renderer r in renderer){
				b = 0;
				foreach(Material m in r.materials){
					if(!isInIgnoreList(m.shader)){
						try{
							m.CopyPropertiesFromMaterial(cachedRenderer[i].matsCache[b]);
							m.shader = shaderSelect;
							m.SetColor("_OutlineColor",outlineColorSelect);
							m.SetFloat("_Outline", outlineThicknessSelect);
						}catch{
							Debug.LogError("Highlight Material Cache Error.");
						}
						b++;
						
					}
				}
				i++;
			}
			break;
		case HighlightType.HOTSPOTED:
			i = 0;
			foreach(Renderer r in renderer){
				b = 0;
				foreach(Material m in r.materials){
					if(!isInIgnoreList(m.shader)){
						try{
							m.CopyPropertiesFromMaterial(cachedRenderer[i].matsCache[b]);
							m.shader = shaderHighlight;
							m.SetColor("_OutlineColor",outlineColorHighlight);
							m.SetFloat("_Outline", outlineThicknessHighlight);
						}catch{
							Debug.LogError("Highlight Material Cache Error.");
						}
						b++;
					}
				}
				i++;
			}
			break;
		}
	}
	
	public HighlightType getHighlight(){
		return type;
	}
	
	public bool isInIgnoreList(Shader inShader){
		return ignoreShaderList.Contains(inShader);
	}
	
	/// <summary>
	/// Rebuilds the cache for the matching renderer from its current materials, then reapplies the
	/// current state so the new materials follow it.
	/// </summary>
	private void materialChanged(Renderer changedRenderer){
		for(int a = 0;a<cachedRenderer.Count;a++){
			if(cachedRenderer[a].rendererCache.Equals(changedRenderer)){
				cachedRenderer[a].matsCache = new List<Material>();
				cachedRenderer[a].shaderCache = new List<Shader>();
				foreach(Material mat in changedRenderer.materials){
					if(!isInIgnoreList(mat.shader)){
						cachedRenderer[a].matsCache.Add(new Material(mat));
						cachedRenderer[a].shaderCache.Add(mat.shader);
					}
					
				}
				setHighlight(type);
			}
		}
	}
	
	
	
	
}
