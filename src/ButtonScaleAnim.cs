/*
 * Drives the Animator's ButtonDown bool from pointer events, true on down and false on up. The
 * Animator is looked up once in Start; if it is missing, each event logs an error and does
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LuaFramework;
using LuaInterface;

public class ButtonScaleAnim : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Animator anim;

    void Start()
    {
        anim = transform.GetComponent<Animator>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {        
        if (anim == null)
        {
            Debug.LogError("没有动画组件Animator");
            return;
        }
        anim.SetBool("ButtonDown", true);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (anim == null)
        {
            Debug.LogError("没有动画组件Animator");
            return;
        }
        anim.SetBool("ButtonDown", false);
    }
}
