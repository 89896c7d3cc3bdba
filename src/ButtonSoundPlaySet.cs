using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The other half of ButtonSoundPlay: SetType picks the sound effect named by the SoundName, and a
/// press on the button plays it through the SoundManager.
/// </summary>
public partial class ButtonSoundPlay : IPointerDownHandler
{
    public void SetType(SoundName type)
    {
        playSoundName = type.ToString();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (soundmgr != null)
        {
            soundmgr.PlayEffect(playSoundName);
        }
    }
}
