/*
 * Holds a move flag and a serialized list of XuanZhuanJYMove components, with no behaviour of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework {
    public class ControlXZMove : MonoBehaviour
    {
        [HideInInspector]
        public bool isMove = false;

        [SerializeField]
        public List<XuanZhuanJYMove> sphereList = new List<XuanZhuanJYMove>();
    }
}
