/*
 * Lets a GameObject carry one settable string value, Attr.
 */
using UnityEngine;

public class GameObjectAttr : MonoBehaviour
{
    public string Attr { get; set; }
}
