/*
 * Keeps a loaded AssetBundle together with one asset taken from it and a reference count, which
 * starts at zero unless the caller passes one.
 */
using UnityEngine;

public class AssetBundleInfo
{
    public AssetBundle m_AssetBundle;
    public UnityEngine.Object m_Asset;
    public int m_ReferencedCount;

    public AssetBundleInfo(AssetBundle assetBundle, int refCount)
    {
        m_AssetBundle = assetBundle;
        m_ReferencedCount = refCount;
    }
    public AssetBundleInfo(AssetBundle assetBundle)
    {
        m_AssetBundle = assetBundle;
        m_ReferencedCount = 0;
    }
    public void SetAsset(UnityEngine.Object asset)
    {
        this.m_Asset = asset;
    }
}
