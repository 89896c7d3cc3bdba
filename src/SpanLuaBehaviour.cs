/*
 * Spins a model about its local y axis with horizontal drags. OnDrag adds to the yaw in mRotation,
 * and Update writes it to the model only while a drag is active. SetOffModel must run first to set
 * Model and seed the angles.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SpanLuaBehaviour : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    GameObject Model;
    private bool IsDrag;
    private Vector3 mRotation;
    private float Speed = 1;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (IsDrag)
        {
            Model.transform.localRotation = Quaternion.Euler(mRotation);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        IsDrag=true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A 10-pixel rightward drag at Speed 1 lowers the yaw by 10 degrees.
        mRotation = new Vector3(mRotation.x, mRotation.y - eventData.delta.x * Speed, mRotation.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        IsDrag = false;
    }

    public void SetOffModel(GameObject go)
    {
        Model = go;
        mRotation = new Vector3(Model.transform.localEulerAngles.x,Model.transform.localEulerAngles.y,Model.transform.localEulerAngles.z);
    }

    public void SetSpanSpeed(float speed)
    {
        Speed = speed;
    }

 

}
