/*
 * Static helpers that let script code drive Unity objects through plain floats, strings and
 * GameObject handles instead of vectors and components. Most methods find a component on the given
 * object and forward the call, doing nothing when it is absent. A separate group builds fight
 * assets: CreateFightEffect and CreateFightModel prepare inactive templates, and
 * InstantiateFightModel wraps a model in a named parent that CheckExistEffectInFightRole later
 * searches. CreateFightModel clones the shared mFightRoleUI, so SetFightRoleUI must be called
 * before it. GuideFingerMove, at the end, moves a guide object toward a target each frame.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;

/// <summary>
/// 对GameObject的一些简单操作
/// </summary>

public class GameObjectTool  
{
    /// <summary>
    /// Shared template for the UI panel that CreateFightModel clones under each model's
    /// "root/Boold" child; null until SetFightRoleUI runs.
    /// </summary>
    public static GameObject mFightRoleUI;
    /// <summary>
    /// Stores the template and deactivates it, so the template stays hidden and every clone made by
    /// Instantiate also starts inactive.
    /// </summary>
    public static void SetFightRoleUI(GameObject obj)
    {
        mFightRoleUI = obj;
        mFightRoleUI.SetActive(false);
    }

    /// <summary>
    /// Unity overloads == for its objects, so this is true both for a null reference and for an
    /// object already destroyed.
    /// </summary>
    public static bool IsDestroy(GameObject go)
    {
        return (go == null);
    }

    public static bool IsDestroy(Component comp)
    {
        return (comp == null);
    }

    /// <summary>
    /// Writes one transform property, chosen by type, from loose floats. w is read only for the two
    /// rotation cases, which take raw quaternion components rather than angles; z is ignored for
    /// size delta and pivot. The RT cases need a RectTransform on the object.
    /// </summary>
    public static void SetVector(GameObject obj, TransformOperateType type, float x, float y, float z, float w)
    {
        if (obj == null)
            return;
        var objTrans = obj.transform;
        RectTransform objRect = null;
        switch (type)
        {
            case TransformOperateType.Position:
                objTrans.position = new Vector3(x, y, z);
                break;
            case TransformOperateType.Rotation:
                objTrans.rotation = new Quaternion(x, y, z, w);
                break;
            case TransformOperateType.EulerAngles:
                objTrans.eulerAngles = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalPosition:
                objTrans.localPosition = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalRotation:
                objTrans.localRotation = new Quaternion(x, y, z, w);
                break;
            case TransformOperateType.LocalEulerAngles:
                objTrans.localEulerAngles = new Vector3(x, y, z);
                break;
            case TransformOperateType.LocalScale:
                objTrans.localScale = new Vector3(x, y, z);
                break;
            case TransformOperateType.RTPosition:
                objRect = obj.GetComponent<RectTransform>();
                objRect.anchoredPosition3D = new Vector3(x, y, z);
                break;
            case TransformOperateType.RTSizeDelta:
                objRect = obj.GetComponent<RectTransform>();
                objRect.sizeDelta = new Vector2(x, y);
                break;
            case TransformOperateType.RTPivot:
                objRect = obj.GetComponent<RectTransform>();
                objRect.pivot = new Vector2(x, y);
                break;
        }
    }

    /// <summary>
    /// Reads the property chosen by type into x, y, z, w. Every output starts at 0, so unused slots
    /// stay 0: w for all non-rotation cases, and z for size delta and pivot, whose Vector2 widens
    /// into v3 with z 0.
    /// </summary>
    public static void GetVector(GameObject obj, TransformOperateType type, out float x, out float y, out float z, out float w)
    {
        x = 0;
        y = 0;
        z = 0;
        w = 0;
        if (obj == null)
            return;

        var objTrans = obj.transform;
        RectTransform objRect = null;
        Vector3 v3 = Vector3.zero;
        switch (type)
        {
            case TransformOperateType.Position:
                v3 = objTrans.position;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.Rotation:
                Quaternion q = objTrans.rotation;
                x = q.x;
                y = q.y;
                z = q.z;
                w = q.w;
                break;
            case TransformOperateType.EulerAngles:
                v3 = objTrans.eulerAngles;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.LocalPosition:
                v3 = objTrans.localPosition;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.LocalRotation:
                Quaternion lq = objTrans.localRotation;
                x = lq.x;
                y = lq.y;
                z = lq.z;
                w = lq.w;
                break;
            case TransformOperateType.LocalEulerAngles:
                v3 = objTrans.localEulerAngles;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.LocalScale:
                v3 = objTrans.localScale;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.RTPosition:
                objRect = obj.GetComponent<RectTransform>();
                v3 = objRect.anchoredPosition3D;
                x = v3.x;
                y = v3.y;
                z = v3.z;
                break;
            case TransformOperateType.RTSizeDelta:
                objRect = obj.GetComponent<RectTransform>();
                v3 = objRect.sizeDelta;
                x = v3.x;
                y = v3.y;
                break;
            case TransformOperateType.RTPivot:
                objRect = obj.GetComponent<RectTransform>();
                v3 = objRect.pivot;
                x = v3.x;
                y = v3.y;
                break;
        }
    }


    public static void SetParent(GameObject obj,GameObject parent)
    {
        obj.transform.SetParent(parent.transform);
    }

    public static void Rotate(GameObject obj, float x, float y, float z)
    {
        obj.transform.Rotate(x, y, z);
    }
	
	/// <summary>
	/// Moves the object in its local space and then raises it back to y = 0 if the move left it
	/// below that plane; for example, a result at (2, -1, 5) becomes (2, 0, 5).
	/// </summary>
	public static void Translate(GameObject obj, float x, float y, float z)
	{
        var trans = obj.transform;
        trans.Translate(x, y, z);
        var pos = trans.position;
        if (pos.y < 0)
        {
            pos.y = 0;
            trans.position = pos;
        }
	}


    //根据名称更换层
    public static void ChangeLayer(GameObject obj, string layerName )
    {
        obj.layer = LayerMask.NameToLayer(layerName);
    }

    /// <summary>
    /// Sets the layer on obj and then recurses depth-first into every descendant, so the whole
    /// hierarchy ends on one layer.
    /// </summary>
    public static void ChangeTotalLayer(GameObject obj, string layerName)
    {
        obj.layer = LayerMask.NameToLayer(layerName);
        var trans = obj.transform;
        int count = trans.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = trans.GetChild(i);
            ChangeTotalLayer(child.gameObject, layerName);
        }
    }

    /// <summary>
    /// Loads a sprite by bundle and name and assigns it when the load callback fires. The callback
    /// checks image again because the component can be destroyed before the load finishes.
    /// </summary>
    public static void SetImage(GameObject go, string abName, string sTextureName)
    {
        if (go == null || string.IsNullOrEmpty(abName) || string.IsNullOrEmpty(sTextureName))
            return;

        var image = go.GetComponent<UnityEngine.UI.Image>();
        if (image == null)
        {
            Debug.LogError(go.name + "的预设的" + go.name + "对象并没有Image组件");
            return;
        }
        AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadSprite(abName, sTextureName, (objs) =>
        {
            if (objs[0] != null && image != null)
            {
                image.sprite = objs[0];
            }

        });
    }

    /// <summary>
    /// Copies obj's own height into the target point, so the object turns only about its vertical
    /// axis and does not tilt up or down.
    /// </summary>
    public static void LookAt( GameObject obj, GameObject target)
    {
        Vector3 pos = target.transform.position;
        pos.y = obj.transform.position.y;
        obj.transform.LookAt(pos);
    }

    /// <summary>
    /// Returns, as Euler angles in degrees, the rotation that turns the from direction onto the to
    /// direction; for example, from (1,0,0) to (0,0,1) is a turn about the y axis.
    /// </summary>
    public static void FromToRotation( float fromX, float fromY, float fromZ, float toX, float toY, float toZ, out float resultX, out float resultY, out float resultZ)
    {
        resultX = 0.0f;
        resultY = 0.0f;
        resultZ = 0.0f;
        var eulerAngles = Quaternion.FromToRotation(new Vector3(fromX,fromY,fromZ), new Vector3(toX,toY,toZ)).eulerAngles;
        resultX = eulerAngles.x;
        resultY = eulerAngles.y;
        resultZ = eulerAngles.z;
    }
    /// <summary>
    /// Converts a point from obj's local space into world space, including its position, rotation
    /// and scale.
    /// </summary>
    public static void TransformPoint(GameObject obj, float x, float y, float z, out float resultX, out float resultY, out float resultZ)
    {
        resultX = 0.0f;
        resultY = 0.0f;
        resultZ = 0.0f;
        var p = obj.transform.TransformPoint(x, y, z);
        resultX = p.x;
        resultY = p.y;
        resultZ = p.z;
    }

    /// <summary>
    /// An index equal to or above the child count returns null instead of letting GetChild throw.
    /// </summary>
    public static GameObject GetChild( GameObject obj, int index)
    {
        var trans = obj.transform;
        int childCount = trans.childCount;
        if (index >= childCount)
            return null;
        var child = trans.GetChild(index);
        if (child == null)
            return null;
        return child.gameObject;
    }

    /// <summary>
    /// path may contain '/' to walk several levels down, as CheckExistEffectInFightRole does.
    /// </summary>
    public static GameObject FindChild( GameObject obj, string path)
    {
        var trans = obj.transform;
        var child = trans.FindChild(path);
        if (child == null)
            return null;
        return child.gameObject;
    }

    /// <summary>
    /// Returns the first immediate child whose name contains name as a substring; an empty name
    /// matches the first child.
    /// </summary>
    public static GameObject ExistChild( GameObject obj, string name)
    {
        var trans = obj.transform;
        int count = trans.childCount;
        for (int i = 0; i < count; ++i)
        {
            var child = trans.GetChild(i);
            var childObj = child.gameObject;
            if (childObj.name.Contains(name))
                return childObj;
        }
        return null;
    }

    public static float Distance(float aX, float aY, float aZ, float bX, float bY, float bZ)
    {
        return Vector3.Distance(new Vector3(aX, aY, aZ),new Vector3(bX,bY,bZ));
    }

    /// <summary>
    /// Returns the width and height the Text component needs for its current content, or (0, 0)
    /// without a Text.
    /// </summary>
    public static void GetTextPreferre( GameObject obj, out float resultX, out float resultY)
    {
        resultX = 0.0f;
        resultY = 0.0f;
        var text = obj.GetComponent<UnityEngine.UI.Text>();
        if (text == null)
            return;
        resultX = text.preferredWidth;
        resultY = text.preferredHeight;
    }


    /// <summary>
    /// Sets wrap mode and speed on the named clip before playing it; speeds above 2 are clamped to
    /// 2, so 3.5 plays at 2. Nothing happens when the object, Animation or clip is absent.
    /// </summary>
    public static void PlayAni(GameObject obj, string name,float speed,WrapMode mode)
    {
        if (obj == null)
            return;
        if (speed > 2)
            speed = 2;
        var ani = obj.GetComponent<Animation>();
        if (ani == null)
            return;
        var ai = ani[name];
        if (ai == null)
            return;
        ai.wrapMode = mode;
        ai.speed = speed;
        ani.Play(name);
    }

    /// <summary>
    /// Same as PlayAni, but first sets the clip's time, so playback begins at that offset instead
    /// of the current one.
    /// </summary>
    public static void PlayerAniByTime(GameObject obj, string name,float time, float speed, WrapMode mode)
    {
        if (obj == null)
            return;
        if (speed > 2)
            speed = 2;
        var ani = obj.GetComponent<Animation>();
        if (ani == null)
            return;
        var ai = ani[name];
        if (ai == null)
            return;
        ai.time = time;
        ai.wrapMode = mode;
        ai.speed = speed;
        ani.Play(name);
    }

    public static void StopAni(GameObject obj)
    {
        if (obj == null)
            return;
        var ani = obj.GetComponent<Animation>();
        if (ani == null)
            return;
        ani.Stop();
    }

    public static bool IsPlayingAni(GameObject obj, string aniName)
    {
        if (obj == null)
            return false;
        var ani = obj.GetComponent<Animation>();
        if (ani == null)
            return false;
        return ani.IsPlaying(aniName);
    }

    /// <summary>
    /// Returns the clip length in seconds, or logs an error and returns 0 when the Animation or the
    /// named clip is missing.
    /// </summary>
    public static float GetAniTime(GameObject obj, string aniName)
    {
        var ani = obj.GetComponent<Animation>();
        if (ani == null || ani[aniName] == null)
        {
            LuaFramework.Util.LogError(obj.name + "GetAniTime不存在动画：" + aniName);
            return 0;
        }
        var ai = ani[aniName];
        return ai.length;
    }

    public static void PlayMovie(string movieName)
    {
        Handheld.PlayFullScreenMovie(movieName, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
    }

    public static void Quit()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Local scale, position and rotation are saved before SetParent and restored after it, because
    /// SetParent keeps the world pose and would otherwise change those local values; this keeps the
    /// effect's own offset relative to the new parent.
    /// </summary>
    public static void SpawnEffectAutoDestroy(string effectName, GameObject effect, float duration, GameObject parent)
    {
        var trans = effect.transform;
        var localScale = trans.localScale;
        var localPos = trans.localPosition;
        var localRot = trans.localRotation;
        trans.SetParent(parent.transform);
        trans.localScale = localScale;
        trans.localPosition = localPos;
        trans.localRotation = localRot;

        // Reuses an AutoDestroy already on the effect and adds one only when none exists, so
        // repeated calls on the same object don't stack components.
        var autoDestroy = effect.GetComponent<AutoDestroy>();
        if (autoDestroy == null)
        {
            autoDestroy = effect.AddComponent<AutoDestroy>();
        }
        autoDestroy.SetDelayTime(effectName, duration);
        effect.SetActive(true);
    }

    /// <summary>
    /// Places the effect at a world position without reparenting it, then arms the same timed
    /// AutoDestroy as SpawnEffectAutoDestroy.
    /// </summary>
    public static void SpawnEffectAutoDestroyInWorldPlace(string effectName, GameObject effect, float duration,float posX,float posY,float posZ)
    {
        effect.transform.position = new Vector3(posX, posY, posZ);
        var autoDestroy = effect.GetComponent<AutoDestroy>();
        if (autoDestroy == null)
        {
            autoDestroy = effect.AddComponent<AutoDestroy>();
        }
        autoDestroy.SetDelayTime(effectName, duration);
        effect.SetActive(true);
    }

    /// <summary>
    /// Wraps the effect in a new empty object with the same name. The effect stays active and the
    /// wrapper is deactivated, so activating the returned wrapper later shows the effect at once.
    /// </summary>
    public static GameObject CreateFightEffect(string effectName, GameObject effect)
    {
        effect.AddComponent<ParticleSystemHelper>();
        effect.AddComponent<AnimationHelper>();
        GameObject model = new GameObject();
        model.name = effectName;
        effect.name = effectName;
        effect.transform.SetParent(model.transform);
        LuaHelper.GetResManager().SetDontDestroyOnLoad(model);
        effect.SetActive(true);
        model.SetActive(false);
        return model;
    }

    /// <summary>
    /// Adds the helper components and, when the model has a "root/Boold" child, attaches a clone of
    /// mFightRoleUI there. The clone's local position and rotation are restored after SetParent for
    /// the same reason as in SpawnEffectAutoDestroy. The model ends inactive.
    /// </summary>
    public static void CreateFightModel(GameObject model,string name)
    {
        model.name = name;
        var trans = model.transform;
        model.AddComponent<AnimationHelper>();
        model.AddComponent<TransparentModel>();
        model.AddComponent<ScaleTool>();
        var bloodTrans = trans.FindChild("root/Boold");
        if (bloodTrans != null)
        {
            var bloodObj = UnityEngine.Object.Instantiate(mFightRoleUI);
            bloodObj.name = "FightRoleUIPanel";
            var bloodUITrans = bloodObj.transform;
            var localPos = bloodUITrans.localPosition;
            var localRot = bloodUITrans.localRotation;
            bloodUITrans.SetParent(bloodTrans);
            bloodUITrans.localPosition = localPos;
            bloodUITrans.localRotation = localRot;
        }
        LuaHelper.GetResManager().SetDontDestroyOnLoad(model);
        model.SetActive(false);
    }

    /// <summary>
    /// Does not clone the model: it activates it and moves it under a new parent named like the
    /// model. The parent is moved to (1000, 1000, 1000) after reparenting, so the model moves with
    /// it, and the whole new hierarchy is put on the "Role" layer.
    /// </summary>
    public static GameObject InstantiateFightModel(GameObject model)
    {
        model.SetActive(true);
        var trans = model.transform;
        GameObject parent = new GameObject();
        var parentTrans = parent.transform;
        trans.SetParent(parentTrans);
        parentTrans.position = new Vector3(1000,1000,1000);
        parent.name = model.name;
        LuaHelper.GetResManager().SetDontDestroyOnLoad(parent);
        ChangeTotalLayer(parent, "Role");
        return parent;
    }

    /// <summary>
    /// Parses "x|y|z" with the invariant culture; "1.5|2|-3" gives 1.5, 2 and -3. Any other number
    /// of parts leaves all three at 0, and a part that fails to parse gives 0.
    /// </summary>
    public static void SplitStringToVector(string a, out float resultX, out float resultY, out float resultZ)
    {
        resultX = 0.0f;
        resultY = 0.0f;
        resultZ = 0.0f;
        var splitResult = a.Split('|');
        if (splitResult.Length != 3)
            return;
        float.TryParse(splitResult[0], NumberStyles.Float, CultureInfo.InvariantCulture, out resultX);
        float.TryParse(splitResult[1], NumberStyles.Float, CultureInfo.InvariantCulture, out resultY);
        float.TryParse(splitResult[2], NumberStyles.Float, CultureInfo.InvariantCulture, out resultZ);
    }

    /// <summary>
    /// Splits on '|' into floats, so "0.2|0.5" gives [0.2, 0.5] and length 2. A null or empty
    /// string gives a single-entry array holding 0, with length 1; bad parts become 0.
    /// </summary>
    public static void SplitTime(string a,out float[] value,out int length)
    {
        length = 0;
        if (string.IsNullOrEmpty(a))
        {
            length = 1;
            value = new float[1];
            return;
        }
        var splitResult = a.Split('|');
        value = new float[splitResult.Length];
        for (int i=0;i<splitResult.Length;++i)
        {
            float.TryParse(splitResult[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i]);
        }
        length = splitResult.Length;
    }

    public static void ScaleScriptStart(GameObject obj,float startX,float startY,float startZ,float endX,float endY,float endZ,float time)
    {
        var scaleScript = obj.GetComponent<ScaleTool>();
        if (scaleScript == null)
            return;
        scaleScript.Show(obj, startX, startY, startZ, endX, endY, endZ, time);
    }

    public static void Transparent(GameObject obj)
    {
        var transparent = obj.GetComponent<TransparentModel>();
        if (transparent == null)
            return;
        transparent.Transparent();
    }

    public static void TransparentResume(GameObject obj)
    {
        var transparent = obj.GetComponent<TransparentModel>();
        if (transparent == null)
            return;
        transparent.Resume();
    }

    public static void FightRoleUILookAt(GameObject obj, GameObject target)
    {
        var lookAt = obj.GetComponent<LookAt>();
        if (lookAt == null)
            return;
        lookAt.target = target;
    }

    public static void CreateHUDText(GameObject obj, string content, int type, float scaleTime, float speed, float duration)
    {
        var hudText = obj.GetComponent<HUDTextFactory>();
        if (hudText == null)
            return;
        hudText.Create(content, type, scaleTime, speed, duration);
    }

    public static void ReleaseHUDText(GameObject obj)
    {
        var hudText = obj.GetComponent<HUDTextFactory>();
        if (hudText == null)
            return;
        hudText.Release();
    }

    /// <summary>
    /// Changes only the x of sizeDelta, keeping the height, for example a width for a bar.
    /// </summary>
    public static void SetRectTransformLength(GameObject obj, float length)
    {
        var rt = obj.GetComponent<RectTransform>();
        if (rt == null)
            return;
        var sizeDelta = rt.sizeDelta;
        sizeDelta.x = length;
        rt.sizeDelta = sizeDelta;
    }

    public static float GetRectTransformLength(GameObject obj)
    {
        var rt = obj.GetComponent<RectTransform>();
        if (rt == null)
            return 0;
        return rt.sizeDelta.x;
    }

    public static void SetFollowCameraSpeed(GameObject obj,float speed)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.SetSpeed(speed);
    }

    public static void SetFollowCameraMin(GameObject obj, float min)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.SetMin(min);
    }

    public static void SetFollowCameraMax(GameObject obj, float max)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.SetMax(max);
    }

    public static void SetFollowCameraReset(GameObject obj)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.Reset();
    }

    public static void SetFollowCameraEnable(GameObject obj,bool enable)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.enabled = enable;
    }

    public static void SetFollowCameraTarget(GameObject obj, GameObject target)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.SetTarGet(target);
    }

    public static void SetFollowCameraShieldTouch(GameObject obj, bool shield)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.ShieldTouch(shield);
    }

    public static void SetFollowCameraStopTouch(GameObject obj, bool stop)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.StopTouch(stop);
    }

    public static void SetFollowCameraHold(GameObject obj,float time)
    {
        var followCamera = obj.GetComponent<FollowCamera>();
        if (followCamera == null)
            return;
        followCamera.Hold(time);
    }

    /// <summary>
    /// Looks for a child named exactly effectName in three places: obj's immediate children and the
    /// children under "root/Boold" and "root/Bip01/Qua". Those paths start with obj.name because
    /// InstantiateFightModel gives the wrapper the same name as the model inside it.
    /// </summary>
    public static bool CheckExistEffectInFightRole(GameObject obj,string effectName)
    {
        if (obj == null)
            return false;
        var objTrans = obj.transform;
        int count = objTrans.childCount;
        for (int i=0;i< count;++i)
        {
            var child = objTrans.GetChild(i);
            if (child.name.Equals(effectName))
                return true;
        }
        var bloodTrans = objTrans.FindChild(obj.name + "/root/Boold");
        if (bloodTrans != null)
        {
            int bloodCount = bloodTrans.childCount;
            for (int i = 0; i < bloodCount; ++i)
            {
                var child = bloodTrans.GetChild(i);
                if (child.name.Equals(effectName))
                    return true;
            }
        }
        var rightHandTrans = objTrans.FindChild(obj.name + "/root/Bip01/Qua");
        if (rightHandTrans != null)
        {
            int handCount = rightHandTrans.childCount;
            for (int i = 0; i < handCount; ++i)
            {
                var child = rightHandTrans.GetChild(i);
                if (child.name.Equals(effectName))
                    return true;
            }
        }
        return false;
    }

    #region 控制移动和特效

    //战场角色移动，从当前位置移动到指定位置
    public static void SetRoleBehaviourMoveTo(GameObject obj, float x,float y, float z, float speed)
    {
        if (obj == null)
            return;
        var roleBehaviour = obj.GetComponent<RoleBehaviour>();
        if (roleBehaviour == null)
            return;
        roleBehaviour.MoveTo(x, y, z, speed);
    }
    //停止移动
    public static void SetRoleBehaviourStopMove(GameObject obj)
    {
        if (obj == null)
            return;
        var roleBehaviour = obj.GetComponent<RoleBehaviour>();
        if (roleBehaviour == null)
            return;
        roleBehaviour.StopMove();
    }
    //释放游动光效
    public static void SetRoleBehaviourReleaseEffect(GameObject obj)
    {
        if (obj == null)
            return;
        var roleBehaviour = obj.GetComponent<RoleBehaviour>();
        if (roleBehaviour == null)
            return;
        roleBehaviour.ReleaseEffect();
    }

    #endregion

    /// <summary>
    /// Switches every Mask and RectMask2D in obj and its active descendants: mask true enables the
    /// Mask and its Image, and false enables the RectMask2D instead. Missing partners are added so
    /// each object holds both and can switch back later.
    /// </summary>
    public static void SetMaskOrRectMask2D(GameObject obj,bool mask)
    {
        
        // Both arrays are collected before either loop, so components added in the first loop do
        // not appear in rs.
        var ms = obj.GetComponentsInChildren<Mask>();
        var rs = obj.GetComponentsInChildren<RectMask2D>();
        for (int i=0;i<ms.Length;++i)
        {
            var m = ms[i];
            m.enabled = mask;
            var go = m.gameObject;
            var image = go.GetComponent<UnityEngine.UI.Image>();
            if (image == null)
            {
                // A Mask clips through its Graphic, so an Image is added where none exists;
                // raycastTarget is turned off so this Image does not catch clicks.
                image = go.AddComponent<Image>();
            }
            image.enabled = mask;
            image.raycastTarget = false;
            var rectMask2D = go.GetComponent<UnityEngine.UI.RectMask2D>();
            if (rectMask2D == null)
            {
                rectMask2D = go.AddComponent<RectMask2D>();
            }
            rectMask2D.enabled = !mask;
        }
        for (int i=0;i<rs.Length;++i)
        {
            var r = rs[i];
            r.enabled = !mask;
            var go = r.gameObject;
            var m = go.GetComponent<Mask>();
            if (m == null)
            {
                m = go.AddComponent<Mask>();
            }
            m.enabled = mask;
            // The Mask still clips but its Image is not drawn.
            m.showMaskGraphic = false;
            var image = go.GetComponent<UnityEngine.UI.Image>();
            if (image == null)
            {
                image = go.AddComponent<Image>();
            }
            image.enabled = mask;
            image.raycastTarget = false;
        }
    }

    //新手引导小手
    public static void GuideStartMove(GameObject obj,float originX,float originY,float originZ,float targetX,float targetY,float targetZ)
    {
        var script = obj.GetComponent<GuideFingerMove>();
        if (script == null)
            return;
        script.StartMove(originX, originY, originZ, targetX, targetY, targetZ);
    }

    public static void GuideStopMove(GameObject obj)
    {
        var script = obj.GetComponent<GuideFingerMove>();
        if (script == null)
            return;
        script.StopMove();
    }

    public static void ParticleScaler(GameObject obj,float scale)
    {
    }

    /// <summary>
    /// Moves one step on the x-z plane from (mX, mZ) toward (tX, tZ); y is ignored. The step length
    /// is speed * elapse / 1000 and does not depend on the remaining distance. Example: speed 5,
    /// elapse 200, from (0, 0) to (3, 4): the direction (0.6, 0.8) times 5 times 0.2 gives (0.6,
    /// 0.8).
    /// </summary>
    public static void CalMovePos(float speed,float elapse,float mX,float mZ,float tX,float tZ,out float rX,out float rZ)
    {
        Vector3 moveNow = new Vector3(mX, 0, mZ);
        Vector3 moveTarget = new Vector3(tX, 0, tZ);
        Vector3 move = moveTarget - moveNow;
        // When both points coincide, Normalize leaves a zero vector, so the position is returned
        // unchanged.
        move.Normalize();
        move *= speed;
        move = (move * elapse) / 1000;
        moveNow += move;
        rX = moveNow.x;
        rZ = moveNow.z;
    }

    public static void Repel(GameObject obj,float height,float length,float duration)
    {
        if (obj == null)
            return;
        var roleBehaviour = obj.GetComponent<RoleBehaviour>();
        if (roleBehaviour == null)
            return;
        roleBehaviour.Repel(height, length, duration);
    }

    public static void StopRepel(GameObject obj)
    {
        if (obj == null)
            return;
        var roleBehaviour = obj.GetComponent<RoleBehaviour>();
        if (roleBehaviour == null)
            return;
        roleBehaviour.StopRepel();
    }

    /// <summary>
    /// Adds a ShadowController if missing and sets its height, so it can be called again on the
    /// same object without adding a second component.
    /// </summary>
    public static void SetShadow(GameObject obj, float height)
    {
        if (obj == null)
            return;
        var shadow = obj.GetComponent<ShadowController>();
        if (shadow == null)
        {
            shadow = obj.AddComponent<ShadowController>();
        }
        shadow.height = height;
    }
    
    /// <summary>
    /// Case-sensitive substring test against the graphics device name the system reports.
    /// </summary>
    public static bool IsGPU(string name)
    {
        string deviceName = SystemInfo.graphicsDeviceName;
        return deviceName.Contains(name);
    }
    
    public static string ReplaceString(string str ,string old,string need)
    {
        return str.Replace(old, need);
    }

    /// <summary>
    /// Unlike FightRoleUILookAt, this adds a LookAt when none exists before setting its target.
    /// </summary>
    public static void AddLookAt(GameObject obj,GameObject camera)
    {
        if (obj == null)
            return;
        var lookAt = obj.GetComponent<LookAt>();
        if (lookAt == null)
            lookAt = obj.AddComponent<LookAt>();
        lookAt.target = camera;
    }
}

/// <summary>
/// Moves its object in a straight line from an origin to a target at SPEED units per second once
/// StartMove has run; for example, a 10-unit path takes about 2 seconds. StopMove or arrival ends
/// the motion.
/// </summary>
public class GuideFingerMove : MonoBehaviour
{
    public const float MOVE_TIME = 1;
    public const float SPEED = 5;
    public Vector3 mOrigin;
    public Vector3 mTarget;
    public Vector3 mSpeed;
    /// <summary>
    /// True while Update should keep moving the object toward mTarget.
    /// </summary>
    public bool mUpdate;
    public float mStartTime;
    /// <summary>
    /// Snaps the object to the origin first, so every run starts from the same point whatever its
    /// last position was.
    /// </summary>
    public void StartMove(float originX,float originY,float originZ,float targetX,float targetY,float targetZ)
    {
        mOrigin = new Vector3(originX, originY, originZ);
        mTarget = new Vector3(targetX, targetY, targetZ);
        mUpdate = true;
        mStartTime = Time.time;
        transform.position = mOrigin;
    }

    public void StopMove()
    {
        mUpdate = false;
    }

    void Update()
    {
        if (mUpdate)
        {
            // MoveTowards never steps past mTarget and returns it exactly on the final step, which
            // lets the equality check below end the movement.
            var v3 = Vector3.MoveTowards(transform.position, mTarget, SPEED * Time.deltaTime);
            Debug.LogError("pos"+v3);
            transform.position = v3;
            if (v3 == mTarget)
            {
                mUpdate = false;
            }
        }
    }
}
