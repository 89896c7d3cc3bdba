/*
 * Spins a UI element about its local z axis each frame once SetSpeed enables the component. While
 * the stop flag is set, it holds the element at zero rotation instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
public class RotateDisk : MonoBehaviour {

	RectTransform rotateObj;
	int z = 0;
	float speed = 10;
	int index = 1;
	bool isMRotate = false;

	void Awake()
	{
		this.enabled =false;
		rotateObj = this.gameObject.GetComponent<RectTransform>();
	}

	void Update () 
	{
		//为什么频繁创建self.myRectTransform.localEulerAngles 这个对象
		//如果用Lua实现Update 无法缓存GetComponent().localEulerAngles
		//为避免发生隐式内存消耗 进行修改
		z -= 45;
		if (isMRotate)
		{
			this.transform.localEulerAngles = Vector3.zero;
			return;
		}
		// Only the axis direction matters, so each frame turns by speed degrees about the negative
		// z axis; speed is per frame, not per second.
		rotateObj.transform.Rotate(new Vector3(0, 0, z ),speed);
	}

	public void SetSpeed(float s,bool isRotate)
	{
		speed = s;
		this.enabled =true;
		isMRotate = isRotate;
	}

	public void StopRotate(bool isRotate)
	{
		isMRotate = isRotate;
	}
}
}
