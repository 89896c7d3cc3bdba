/*
 * Rotates a ring of sibling objects one slot to the left or right when one of them is clicked.
 * Every object shares the sphereList and isMove flag of the ControlXZMove on its parent. A click
 * first computes each object's target position and type from its neighbour. It then tells the Lua
 * panel which object will take the Selct slot and sets isMove, so each object's Update moves it
 * toward its target.
 */
using UnityEngine;
using System.Collections.Generic;
namespace LuaFramework
{
    public class XuanZhuanJYMove : MonoBehaviour
    {
        public Vector3 nextPostion;
        public MoveType moveType;
        public string namePanel = "XuanZhuanJYPanel";
        private MoveType nextMoveType;
        private List<XuanZhuanJYMove> sphereList;
        /// <summary>
        /// Starts at 3 and is overwritten with the name of whichever object moves into the Selct
        /// slot.
        /// </summary>
        private int index=3;
        void Awake()
        {
            // Takes the parent's list reference in Awake, so the parent must carry ControlXZMove
            // with sphereList already assigned.
            sphereList = transform.parent.GetComponent<ControlXZMove>().sphereList;
        }
        public void OnClick()
        {
            if (moveType == MoveType.Left)
            {
                LeftMove();
            }
            else if (moveType == MoveType.Right)
            {
                RightMove();
            }
            else
            {
                // A click on an object that is neither Left nor Right, such as the Selct one, does
                // nothing and leaves isMove unchanged.
                return;
            }
            transform.parent.GetComponent<ControlXZMove>().isMove = true;
        }
        void LeftMove()
        {
            // Each element takes the type and position of the next one, and the last wraps to
            // element 0. With four elements, element 3 takes element 0's slot.
            for (int i = 0; i < sphereList.Count; i++)
            {
                if (i + 1 < sphereList.Count)
                {
                    sphereList[i].nextMoveType = sphereList[i + 1].moveType;
                    sphereList[i].nextPostion = sphereList[i + 1].transform.position;
                }
                else
                {
                    sphereList[i].nextMoveType = sphereList[0].moveType;
                    sphereList[i].nextPostion = sphereList[0].transform.position;
                }

            }
            // Runs only after every target is set, so the check sees the new types. The object's
            // name must parse as an integer or int.Parse throws.
            for (int i = 0; i < sphereList.Count; i++)
            {
                if (sphereList[i].nextMoveType == MoveType.Selct)
                {
                    index = int.Parse(sphereList[i].name);
                    Util.CallFunc(namePanel, "OnXuanZhuanJingLing",index);
                }
            }
        }
        void RightMove()
        {
            // Mirror of LeftMove: each element takes its predecessor's slot, and element 0 wraps
            // to the last. Only current positions and types are read, so walking backwards does
            // not change the result.
            for (int i = sphereList.Count-1; i >= 0; i--)
            {
                if (i - 1 >=0)
                {
                    sphereList[i].nextMoveType = sphereList[i - 1].moveType;
                    sphereList[i].nextPostion = sphereList[i - 1].transform.position;
                }
                else
                {
                    sphereList[i].nextMoveType = sphereList[sphereList.Count-1].moveType;
                    sphereList[i].nextPostion = sphereList[sphereList.Count-1].transform.position;
                }

            }
            for (int i = 0; i < sphereList.Count; i++)
            {
                if (sphereList[i].nextMoveType == MoveType.Selct)
                {
                    index = int.Parse(sphereList[i].name);
                    Util.CallFunc(namePanel, "OnXuanZhuanJingLing", index);
                }
            }

        }
        void Update()
        {
            if (transform.parent.GetComponent<ControlXZMove>().isMove)
            {
                // At 20 units per second, a 0.05 s frame moves the object 1 unit.
                float step = 20* Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, nextPostion, step);
                // The type switches once the object is within 10 units, before it arrives.
                // Movement continues toward the target for as long as isMove stays true.
                if (System.Math.Abs(Vector3.Distance(transform.position, nextPostion)) <= 10)
                {
                    moveType = nextMoveType;
                }
            }
        }
    }
}
