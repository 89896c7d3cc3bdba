/*
 * Switches a character's renderers between a toon shader and a semi-transparent diffuse shader,
 * and separately swaps its skinned meshes to a shared petrifaction material and back. Both shaders
 * are looked up once into static fields shared by every instance. Transparent and Resume walk a
 * cached renderer list and rebuild it whenever an entry has been destroyed. Petrifaction records
 * each mesh's first material on its first call so that ResumePetrifaction can put it back; until
 * then ResumePetrifaction does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 透明效果
/// </summary>
public class TransparentModel : MonoBehaviour
{    
	Renderer[] mRenderers;
    static Shader toonLit;
    static Shader legacyShadersTransparentDiffuse;

    // 僵化材质替换
    List<SkinnedMeshRenderer> mSkinnedMeshRenderer;
    /// <summary>
    /// Runs parallel to mSkinnedMeshRenderer: index i holds the first material renderer i had when
    /// it was first captured.
    /// </summary>
    List<Material> mMaterial;

	// Awake, not Start: SetFightRoleTransparent adds this and calls Transparent at once.
	void Awake () 
	{
        if(toonLit == null)
        {
            toonLit = Shader.Find("Toon/Lit");
        }
        if (legacyShadersTransparentDiffuse == null)
        {
            legacyShadersTransparentDiffuse = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        }
    }
    
    public void Transparent()
    {
        if (mRenderers == null)
        {
            // Passing true includes inactive children, so hidden parts are switched as well.
            mRenderers = this.GetComponentsInChildren<Renderer>(true);
        }
        bool hasDestroyed = false;
        for (int i = 0; i < mRenderers.Length; i++)
        {
            if(mRenderers[i] == null)
            {
                hasDestroyed = true;
                continue;
            }
            // Only renderers currently on Toon/Lit change, so a second call leaves already
            // transparent ones alone.
            if(mRenderers[i].material.shader.name.Equals("Toon/Lit"))
            {
                mRenderers[i].material.shader = legacyShadersTransparentDiffuse;
                // Grey at 150/255, about 59% brightness, with alpha 100/255, about 39% opaque.
                mRenderers[i].material.SetColor("_Color", new Color(150 / 255.0f, 150 / 255.0f, 150 / 255.0f, 100 / 255.0f));
            }
        }
        if(hasDestroyed)
        {
            // A destroyed renderer was skipped on this pass; rebuilding the cache drops it for
            // later calls.
            mRenderers = this.GetComponentsInChildren<Renderer>(true);
        }
    }

    public void Resume()
    {
        if (mRenderers == null)
        {
            mRenderers = this.GetComponentsInChildren<Renderer>(true);
        }
        bool hasDestroyed = false;
        for (int i = 0; i < mRenderers.Length; i++)
        {
            if (mRenderers[i] == null)
            {
                hasDestroyed = true;
                continue;
            }

            if (mRenderers[i].material.shader.name.Equals("Legacy Shaders/Transparent/Diffuse"))
            {
                mRenderers[i].material.shader = toonLit;
                mRenderers[i].material.SetColor("_Color", new Color(150 / 255.0f, 150 / 255.0f, 150 / 255.0f, 1));
            }
        }
        if (hasDestroyed)
        {
            mRenderers = this.GetComponentsInChildren<Renderer>(true);
        }
    }

    public void Petrifaction()
    {
        if (mSkinnedMeshRenderer == null)
        {
            mSkinnedMeshRenderer = new List<SkinnedMeshRenderer>();
            mMaterial = new List<Material>();

            SkinnedMeshRenderer[] temp = this.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0; i < temp.Length; i++)
            {
                string name = temp[i].gameObject.name;

                // Objects named "shadow" are left out, so they keep their material and are never
                // restored.
                if (name.Equals("shadow"))
                {
                    continue;
                }
                mSkinnedMeshRenderer.Add(temp[i]);
                mMaterial.Add(temp[i].materials[0]);
                
            }
        }
        for (int i = 0; i < mSkinnedMeshRenderer.Count; i++)
        {
            SkinnedMeshRenderer smr = mSkinnedMeshRenderer[i];
            smr.materials[0] = FightGameObjectManager.GetInstance().mPetrifactionMat;
            smr.material = FightGameObjectManager.GetInstance().mPetrifactionMat;
        }
    }

    public void ResumePetrifaction()
    {
        if(mSkinnedMeshRenderer == null)
        {
            return;
        }
        for (int i = 0; i < mSkinnedMeshRenderer.Count; i++)
        {
            SkinnedMeshRenderer smr = mSkinnedMeshRenderer[i];
            Material mat = mMaterial[i];

            smr.materials[0] = mat;
            smr.material = mat;
        }
    }
}
