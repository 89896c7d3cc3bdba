using UnityEngine;

/// <summary>
/// Moves a scene object (root) to where a UI object (target) shows: after startMoveTime it goes in
/// a straight line from where it stood (from) to the scene point under the target (to), in
/// totalTime seconds; moveTime counts the time moved, startFlag is set while it moves.
/// </summary>
public class MoveWorldToUI : MonoBehaviour
{
    public GameObject target;
    public Camera uiCamera;
    public Camera sceneCamera;
    public Transform root;
    public Vector3 from;
    public Vector3 to;
    public float moveTime;
    public float totalTime;
    public float startMoveTime;
    public bool startFlag;

    /// <summary>
    /// Moves root (this object, unless MoveToUI named another) to target after delay seconds, in
    /// time seconds.
    /// </summary>
    public void Set(GameObject target, float delay, float time, Camera sceneCamera, Camera uiCamera)
    {
        this.target = target;
        this.sceneCamera = sceneCamera;
        this.uiCamera = uiCamera;
        if (root == null)
            root = transform;
        from = root.position;
        to = GetTargetPosition();
        moveTime = 0f;
        totalTime = time;
        startMoveTime = Time.time + delay;
        startFlag = true;
    }

    public void Set(GameObject target, float delay, float time, GameObject sceneCamera, GameObject uiCamera)
    {
        Set(target, delay, time, sceneCamera.GetComponent<Camera>(), uiCamera.GetComponent<Camera>());
    }

    /// <summary>
    /// The scene point, at root's depth before the scene camera, that shows where the UI camera
    /// shows the target.
    /// </summary>
    public Vector3 GetTargetPosition()
    {
        Transform mover = root != null ? root : transform;
        Vector3 screen = uiCamera.WorldToScreenPoint(target.transform.position);
        screen.z = sceneCamera.WorldToScreenPoint(mover.position).z;
        return sceneCamera.ScreenToWorldPoint(screen);
    }

    /// <summary>
    /// Moves root to target: adds this component to root and starts it.
    /// </summary>
    public static void MoveToUI(GameObject target, GameObject root, float delay, float time, GameObject sceneCamera, GameObject uiCamera)
    {
        MoveWorldToUI move = root.GetComponent<MoveWorldToUI>();
        if (move == null)
            move = root.AddComponent<MoveWorldToUI>();
        move.root = root.transform;
        move.Set(target, delay, time, sceneCamera, uiCamera);
    }

    void Update()
    {
        if (!startFlag || Time.time < startMoveTime)
            return;
        moveTime += Time.deltaTime;
        float t = totalTime > 0f ? Mathf.Clamp01(moveTime / totalTime) : 1f;
        root.position = Vector3.Lerp(from, to, t);
        if (t >= 1f)
            startFlag = false;
    }
}
