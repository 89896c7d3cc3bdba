/*
 * Draws a test label each GUI pass at the configured font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotUpdate : MonoBehaviour {

	/// <summary>
	/// 字体大小
	/// </summary>
	public int fontSize = 25;

	void OnGUI() {
		GUI.skin.label.fontSize = fontSize;
		GUILayout.Label ("热更测试包");

	}

}
