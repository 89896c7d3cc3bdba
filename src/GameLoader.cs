/*
 * Reads the main scene bundle from StreamingAssets, XOR-decrypts its bytes in place, then loads
 * the bundle from memory. Once the bundle is loaded, it loads the main scene by name. Any read or
 * load error is logged and stops the coroutine.
 */
using System.Collections;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour {
    IEnumerator Start() {
        WWW www = new WWW(Application.streamingAssetsPath + "/" + AppConst.MainSceneBundle.ToLower () + ".unity3d");
        yield return www;
        if (!string.IsNullOrEmpty (www.error)) {
            Debug.LogError ("读取0场景数据错误:" + www.error);

            yield break;
        }
        byte[] sceneData = www.bytes;
        //资源解密
        Util.XOREncryptionData(sceneData, "YOUR_ENCRYPTION_KEY");
        AssetBundleCreateRequest request = AssetBundle.LoadFromMemoryAsync(sceneData);
        yield return request;

        AssetBundle sceneBundle = request.assetBundle;   
        if (sceneBundle == null) {
            Debug.LogError ("读取0场景数据错误:ab为空");
            yield break;
        }
        // The scene name resolves only because the bundle loaded above stays in memory.
        SceneManager.LoadScene (AppConst.MainSceneName, LoadSceneMode.Single);
    }
}
