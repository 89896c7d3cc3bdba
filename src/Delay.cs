/*
 * Hides its object on Start and shows it again delayTime seconds later through Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1.0f;

    void Start()
    {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    [Beebyte.Obfuscator.Skip]
    private void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
