/*
 * Scrolls this object along one local axis in a loop over models laid out under seven numbered
 * child roots. Awake caches children "1" to "7" as roots, hides them and stores the start
 * position. SetModel parents models under one root and records that root's wrap range. Show
 * activates a root and starts movement for it, and Close hides it. Each Update translates by
 * speed, wraps the coordinate between 0 and the range, and reports local x through Util.CallFunc
 * with nameFuc and "ShowName".
 */
using UnityEngine;
using System.Collections.Generic;

public class MCAutoMove : MonoBehaviour {

	private Vector3 originPos = Vector3.zero;

	public string nameFuc = string.Empty;
	public float speed = 0.05f;
	public Vector3 mPos = Vector3.zero;
	public int orientation = 1;

	private Dictionary<int,Transform> roots;
	private Dictionary<int,float> ranges;
	private bool isShow = false;
	private int curIndex;

	void Awake () {
		roots = new Dictionary<int, Transform>();
		ranges = new Dictionary<int, float>();
		for(int i = 0;i < 7;i++){
			int index = i+1;
			Transform model = transform.FindChild(index.ToString());
			model.gameObject.SetActive(false);
			roots.Add(index,model);
		}
		originPos = transform.localPosition;
		// Show sets isShow before activating the object, so when that activation triggers the
		// first Awake the object stays visible.
		if(!isShow){
			gameObject.SetActive(false);
		}
	}

	void Update () {
		// Nothing moves until SetModel has recorded a range for the current index.
		if(!ranges.ContainsKey(curIndex))return;
		Vector3 pos = Vector3.zero;
		// 1 is right, 2 left, 3 up and 4 down; any other value leaves pos at zero, so nothing
		// moves.
		switch(orientation){
		case 1:
			pos = Vector3.right;
			break;
		case 2:
			pos = Vector3.left;
			break;
		case 3:
			pos = Vector3.up;
			break;
		case 4:
			pos = Vector3.down;
			break;
		default:
			break;
		}
		transform.Translate(pos * speed * Time.deltaTime);
		float value = 0;
		switch(orientation){
		case 1:
		case 2:
			value = transform.localPosition.x;
			break;
		case 3:
		case 4:
			value = transform.localPosition.y;
			break;
		default:
			break;
		}
		float positiveValue = ranges[curIndex];
		float negativeValue = 0;
		// Wrap example with a range of 45: under orientation 1, x passes 45 and snaps to 0; under
		// orientation 2, x drops to 0 or below and snaps to 45.
		if(value >= positiveValue){
			Vector3 newPos = transform.localPosition;
			switch(orientation){
			case 1:
			case 2:
				newPos.x = negativeValue;
				break;
			case 3:
			case 4:
				newPos.y = negativeValue;
				break;
			default:
				break;
			}
			transform.localPosition = newPos;
		}
		if(value <= negativeValue){
			Vector3 newPos = transform.localPosition;
			switch(orientation){
			case 1:
			case 2:
				newPos.x = positiveValue;
				break;
			case 3:
			case 4:
				newPos.y = positiveValue;
				break;
			default:
				break;
			}
			transform.localPosition = newPos;
		}
		LuaFramework.Util.CallFunc(nameFuc,"ShowName",new object[]{transform.localPosition.x});
	}

	public void SetSpeed(float newSpeed){
		speed = newSpeed;
	}

	public void SetOrientation(int orien){
		orientation = orien;
	}

	public void SetModel(GameObject[] objs,int index){
		Transform root = roots[index];
		List<GameObject> models = new List<GameObject>();
		// A clone of the first object is appended after the originals. Example: three objects give
		// slots at 0, -15, -30 and -45 and a range of (4 - 1) * 15 = 45. Null entries are skipped
		// without taking a slot.
		GameObject go = Instantiate(objs[0]);
		models.AddRange(objs);
		models.Add(go);
		int slotCount = 0;
		for(int i = 0; i < models.Count; ++i)
		{
			GameObject obj = models[i];
			if(null == obj){
				continue;
			}
			Transform tf = obj.transform;
			// Assigning parent keeps world transform values, so local scale and rotation are saved
			// here and put back after the move.
			Vector3 curScale = tf.localScale;
			Quaternion curRotation = tf.localRotation;
			tf.parent = root;
			switch(orientation){
			case 1:
			case 2:
				tf.localPosition = new Vector3(slotCount * -15,0,0);
				break;
			case 3:
			case 4:
				tf.localPosition = new Vector3(0,slotCount * -15,0);
				break;
			default:
				break;
			}
			// mPos.x ends up holding the x of the last placed slot.
			mPos.x = tf.localPosition.x;
			tf.localRotation = curRotation;
			tf.localScale = curScale;
			slotCount++;
		}
        if (ranges.ContainsKey(index))
        {
            ranges[index] = (slotCount - 1) * 15;
        }
        else
        {
            ranges.Add(index, (slotCount - 1) * 15);
        }

    }

	public void Show(int index){
		isShow = true;
		if(gameObject){
			gameObject.SetActive(true);
			transform.localPosition = originPos;
			curIndex = index;
			Transform root = roots[curIndex];
			root.gameObject.SetActive(true);
		}
	}

	public void Close(){
		isShow = false;
		if(gameObject){
			gameObject.SetActive(false);
			Transform root = roots[curIndex];
			root.gameObject.SetActive(false);
		}
	}
}
