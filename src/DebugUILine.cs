/*
 * Debug helper: when isCheckPointOverGameObject is set, each left mouse press logs whether the
 * pointer is over an EventSystem object, or warns that no EventSystem exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DebugUILine : MonoBehaviour {

    public enum DebugUILineMode { Off, RuntimeAndEditor, EditorOnly }

    private static Vector3[] fourCorners = new Vector3[4];

    public bool isCheckPointOverGameObject = false;

    public Color color = Color.blue;

    public DebugUILineMode debugMode = DebugUILineMode.EditorOnly;

    void OnDrawGizmos()
    {
        if (debugMode == DebugUILineMode.Off)
            return;
        if (debugMode == DebugUILineMode.EditorOnly && Application.isEditor && Application.isPlaying)
            return;
    }

    void Update()
    {
        if(isCheckPointOverGameObject)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (EventSystem.current != null)
                {
                    // Logs the name of the current EventSystem's own GameObject and passes that
                    // object as the log context, so clicking the entry selects it.
                    if (EventSystem.current.IsPointerOverGameObject())
                        Debug.Log(EventSystem.current.gameObject.name, EventSystem.current.gameObject);
                }
                else
                {
                    Debug.Log("您还没有任何物体添加 EventSystem 组件");
                }
            }
        }
    }
}
