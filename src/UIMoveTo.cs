/*
 * Moves a UI element in a straight line after a delay, then hides it when it arrives. Move stores
 * the start, end, delay and duration, and sets needUpdate. Update then adds up elapsed time and
 * places the element along the line. AddMoveTo starts the move at a role's on-screen position,
 * found through the scene camera and converted into canvas coordinates, and ends at a target
 * element's anchoredPosition.
 */
using UnityEngine;

public class UIMoveTo : MonoBehaviour
{
    public Vector2 from;
    public Vector2 to;
    public float waitingTime;
    public float startTime;
    public float duration;


    public bool needUpdate = false;

    public RectTransform mRectTransform;

    void Start()
    {
        mRectTransform = this.transform as RectTransform;
    }

    void Update()
    {
        if (!needUpdate)
            return;


        // startTime holds elapsed time since Move, including the delay.
        startTime += Time.deltaTime;


        if (startTime < waitingTime)
            return;

        //匀速移动
        Vector2 toPos = Vector2.Lerp(from, to, (startTime-waitingTime) / duration);

        mRectTransform.anchoredPosition = toPos;

        // Lerp clamps t at 1, so the position becomes exactly `to` and this check passes at the
        // end of the move.
        if (mRectTransform.anchoredPosition == to)
        {
            needUpdate = false;
            this.gameObject.SetActive(false);
            
        }
    }

	/// <summary>
	/// The z parts of both vectors are dropped when they are stored as Vector2.
	/// </summary>
	public void Move(Vector3 f, Vector3 t, float wt, float dura)
    {
        from = f;
        to = t;
        waitingTime = wt;
        duration = dura;
        startTime = 0;

        needUpdate = true;
    }



    public static void AddMoveTo(GameObject master, int roleID, GameObject canvas,GameObject uiCamera, GameObject sceneCamera, float wt, float dura, GameObject target)
    {

        Vector3 heroScreenPos = GetMasterScreenPosition(roleID, uiCamera,sceneCamera);

        Vector2 from = GetLocalPointInRectangle(canvas.GetComponent<Canvas>(), uiCamera.GetComponent<Camera>(), heroScreenPos);
  
        RectTransform masterRectTransform = master.transform as RectTransform;
        
        masterRectTransform.anchoredPosition = from;

        RectTransform targetRectTransform = target.transform as RectTransform;

        // The target's anchoredPosition is used as-is as the end point. It only lines up when the
        // mover and the target are measured in the same parent and anchor setup.
        Vector2 anchoredPosition = targetRectTransform.anchoredPosition;
        
        UIMoveTo moveTo = master.GetComponent<UIMoveTo>();

        if (moveTo == null)
        {
            moveTo = master.AddComponent<UIMoveTo>();
        }

        moveTo.Move(from, anchoredPosition, wt, dura);
    }

    public static Vector3 GetMasterScreenPosition(int roleID, GameObject uiCamera, GameObject sceneCamera)
    {
        // If the model or either camera is missing, the method returns (1,1,1), so the move starts
        // near the bottom-left of the screen.
        GameObject heroGO = FightGameObjectManager.GetInstance().GetModelParent(roleID);
        if(heroGO == null)
        return Vector3.one;

        Camera  uiCameraComp= uiCamera.GetComponent<Camera>();

        if(uiCameraComp == null)
            return Vector3.one;

        Camera  sceneCameraComp= sceneCamera.GetComponent<Camera>();

        if(sceneCameraComp == null)
            return Vector3.one;

        Vector3 worldPos = heroGO.transform.position;

        return sceneCameraComp.WorldToScreenPoint(worldPos);
    }

    public static Vector2 GetLocalPointInRectangle(Canvas canvas, Camera uiCamera, Vector3 screenPos)
    {
        if (canvas == null || uiCamera == null)
        {
            return Vector3.zero;
        }

        Vector2 localPos = Vector2.zero;

        // The result is relative to the canvas rect's pivot. If the canvas or camera is missing,
        // the zero vector is returned instead.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, screenPos, uiCamera, out localPos);
        return localPos;
    }
}
