using System;
using System.Collections;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ResourceManager's additive level load, which the cutscene "Scene" command calls: loads the
/// level's bundle (its name, as ResourceManager names bundles) and adds the level to the open
/// scenes; done runs once the level is in.
/// </summary>
public static class ResourceManagerLevel
{
    public static void LoadLevelAdd(this ResourceManager resMgr, string levelName, Action done)
    {
        resMgr.LoadAsset<UnityEngine.Object>(levelName, new string[0], false, null, null);
        AsyncOperation op = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
        if (done != null)
        {
            resMgr.StartCoroutine(WaitLevel(op, done));
        }
    }

    static IEnumerator WaitLevel(AsyncOperation op, Action done)
    {
        yield return op;
        done();
    }
}
