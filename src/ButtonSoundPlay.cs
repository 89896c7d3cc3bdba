/*
 * Declares the sound choices and a partial component whose Start passes the Inspector-chosen
 * audioName to SetType, then fetches the SoundManager through LuaHelper.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LuaFramework;
using LuaInterface;

public enum SoundName
{
    IconPress = 1,//按钮点击
    Swith = 2,//切换标签
}
public partial class ButtonSoundPlay : MonoBehaviour, IPointerUpHandler
{
    public SoundName audioName;
    private SoundManager soundmgr = null;
    string playSoundName = "IconPress";
    void Start()
    {
        SetType(audioName);
        soundmgr = LuaHelper.GetSoundManager();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
