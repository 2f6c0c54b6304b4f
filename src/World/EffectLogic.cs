/*
 * Playing an effect takes two steps. PlayEffect records a pending load for the effect id and
 * queues an asset load; OnEffectLoad later attaches the instance, moves it from loading to playing
 * and schedules its removal if the row has a duration. Because loads are counted, a stop that
 * arrives during a load wins: StopEffect or ClearEffect drops the count, and an instance that
 * arrives afterwards is destroyed. The show flag and offset apply both to playing instances and to
 * ones that load later.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

/// <summary>
/// The effects played on one object, by Tab_Effect id: each is loaded through EffectLoadTask,
/// attached to the object's effect point, shown or hidden with the object's effect setting and
/// removed when its duration ends or it is stopped.
/// </summary>
public class EffectLogic : ComponentBase
{
    public delegate void PlayEffectDelegate(GameObject effectObj, object param);

    //播放方式(作为延迟毫秒数传入)
    public static class PlayStyle
    {
        public const int NORMAL = 0;
    }

    /// <summary>
    /// What a load carries back to its callback: the object to attach to, the table row, the
    /// caller's delegate and parameter, and delay and lifetime in milliseconds.
    /// </summary>
    public class AddEffectData
    {
        public GameObject _parentObj;
        public Tab_Effect _effectData;
        public PlayEffectDelegate _delPlayEffect;
        public object _param;
        public int DelayTime;
        public int DeleteTime;

        public AddEffectData(GameObject parentObj, Tab_Effect effectData, PlayEffectDelegate delPlayEffect, object param, int nDelayTime, int nDeleteTime)
        {
            _parentObj = parentObj;
            _effectData = effectData;
            _delPlayEffect = delPlayEffect;
            _param = param;
            DelayTime = nDelayTime;
            DeleteTime = nDeleteTime;
        }
    }

    /// <summary>
    /// Name of the child transform effects attach to; it is looked up first in the model and then
    /// in the effect root.
    /// </summary>
    private const string DEFAULT_BIND_POINT = "EffectPoint";

    private GameObject m_EffectRoot = null;
    private GameObject m_ModelRoot = null;
    private bool m_bShowEffect = true;
    private Vector3 m_EffectOffset = Vector3.zero;
    //正在播放的特效
    private Dictionary<int, List<GameObject>> m_PlayingEffects = new Dictionary<int, List<GameObject>>();
    //加载中的特效(停止后加载完成的直接删除)
    private Dictionary<int, int> m_LoadingEffects = new Dictionary<int, int>();
    //到时删除
    private List<KeyValuePair<GameObject, float>> m_TimedEffects = new List<KeyValuePair<GameObject, float>>();

    public override void Awake()
    {
        m_EffectRoot = rootObj;
        m_ModelRoot = null;
        m_bShowEffect = true;
        m_EffectOffset = Vector3.zero;
        m_PlayingEffects.Clear();
        m_LoadingEffects.Clear();
        m_TimedEffects.Clear();
    }

    public override void Dispose()
    {
        ClearEffect();
        m_EffectRoot = null;
        m_ModelRoot = null;
    }

    public override void Update()
    {
        // Walks backwards because expired entries are removed during the loop.
        for (int i = m_TimedEffects.Count - 1; i >= 0; --i)
        {
            if (Time.time >= m_TimedEffects[i].Value)
            {
                GameObject objEffect = m_TimedEffects[i].Key;
                m_TimedEffects.RemoveAt(i);
                RemoveEffectObj(objEffect);
            }
        }
    }

    public void InitEffect(GameObject objRoot, GameObject objModel = null, int nCharModelId = -1)
    {
        // Later loads attach under these roots, while effects already playing keep their current
        // parents.
        m_EffectRoot = objRoot;
        m_ModelRoot = objModel;
    }

    public bool IsHaveBindPoint(string strPoint)
    {
        return null != FindBindPoint(strPoint);
    }

    private Transform FindBindPoint(string strPoint)
    {
        Transform vFound = null;
        if (null != m_ModelRoot)
        {
            // The model is searched first, so a point with the same name on the model wins over
            // one under the effect root.
            vFound = FindChild(m_ModelRoot.transform, strPoint);
        }
        if (null == vFound && null != m_EffectRoot)
        {
            vFound = FindChild(m_EffectRoot.transform, strPoint);
        }
        return vFound;
    }

    private static Transform FindChild(Transform parent, string strName)
    {
        // Depth-first search that includes the starting transform itself and returns the first
        // match in child order.
        if (parent.name == strName)
        {
            return parent;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform vFound = FindChild(parent.GetChild(i), strName);
            if (null != vFound)
            {
                return vFound;
            }
        }
        return null;
    }

    public bool ContainsEffect(int nEffectId)
    {
        // An effect counts as present from the moment its load is queued, not only once it is
        // playing.
        return m_PlayingEffects.ContainsKey(nEffectId) || m_LoadingEffects.ContainsKey(nEffectId);
    }

    public void PlayEffect(int nEffectId, PlayEffectDelegate delPlayEffect = null, object param = null, object scaleParam = null)
    {
        Tab_Effect tabEffect = DataInstance<Tab_Effect>.Instance.GetDataById(nEffectId);
        // Unknown ids, and calls made before a root is set, do nothing and queue no load.
        if (null == tabEffect || null == m_EffectRoot)
        {
            return;
        }
        // TryGetValue leaves nCount at 0 for a new id, so the first call stores 1 and a second
        // overlapping call stores 2.
        int nCount;
        m_LoadingEffects.TryGetValue(nEffectId, out nCount);
        m_LoadingEffects[nEffectId] = nCount + 1;
        // The table values are multiplied by 1000 and truncated: 0.25 becomes 250 and 1.5 becomes
        // 1500.
        AddEffectData vData = new AddEffectData(m_EffectRoot, tabEffect, delPlayEffect, param,
            (int)(tabEffect.DelayTime * 1000), (int)(tabEffect.Duration * 1000));
        GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().CreateOne(tabEffect.Path, vData, OnEffectLoad, m_EffectRoot, scaleParam));
    }

    private void OnEffectLoad(string path, GameObject instGo, AddEffectData paramData, object scaleParam)
    {
        if (null == instGo)
        {
            return;
        }
        int nEffectId = paramData._effectData.EffectID;
        int nCount;
        //加载过程中被停止或者对象已经回收
        if (null == rootObj || !m_LoadingEffects.TryGetValue(nEffectId, out nCount))
        {
            Object.Destroy(instGo);
            return;
        }
        // Each arrival uses up one pending load: with a count of 2, the first arrival leaves 1 and
        // the second removes the id.
        if (nCount <= 1)
        {
            m_LoadingEffects.Remove(nEffectId);
        }
        else
        {
            m_LoadingEffects[nEffectId] = nCount - 1;
        }

        Transform bindPoint = FindBindPoint(DEFAULT_BIND_POINT);
        instGo.transform.parent = (null != bindPoint) ? bindPoint : m_EffectRoot.transform;
        instGo.transform.localPosition = m_EffectOffset;
        instGo.transform.localRotation = Quaternion.identity;
        // Only a boxed float changes the scale; anything else, including an int, gives scale 1.
        float fScale = (scaleParam is float) ? (float)scaleParam : 1f;
        instGo.transform.localScale = Vector3.one * fScale;
        // Uses the current show flag, so an effect that loads while effects are hidden starts
        // hidden.
        instGo.SetActive(m_bShowEffect);

        List<GameObject> lstEffect;
        if (!m_PlayingEffects.TryGetValue(nEffectId, out lstEffect))
        {
            lstEffect = new List<GameObject>();
            m_PlayingEffects.Add(nEffectId, lstEffect);
        }
        lstEffect.Add(instGo);

        if (paramData.DeleteTime > 0)
        {
            // The lifetime is counted from arrival and includes the delay: a delay of 250 and a
            // duration of 1500 remove the effect 1.75 seconds after it loads.
            m_TimedEffects.Add(new KeyValuePair<GameObject, float>(instGo, Time.time + (paramData.DelayTime + paramData.DeleteTime) / 1000f));
        }
        if (null != paramData._delPlayEffect)
        {
            // The caller's delegate runs last, after the instance has been parented, shown or
            // hidden, and registered.
            paramData._delPlayEffect(instGo, paramData._param);
        }
    }

    /// <summary>
    /// Stops every copy of the effect (or only the oldest one); effects still loading are dropped
    /// when they arrive.
    /// </summary>
    public void StopEffect(int nEffectId, bool bStopAll = true, bool bDestroy = false)
    {
        // Only a full stop cancels pending loads; stopping a single copy lets them arrive and
        // play.
        if (bStopAll)
        {
            m_LoadingEffects.Remove(nEffectId);
        }
        List<GameObject> lstEffect;
        if (!m_PlayingEffects.TryGetValue(nEffectId, out lstEffect))
        {
            return;
        }
        if (bStopAll)
        {
            for (int i = 0; i < lstEffect.Count; i++)
            {
                DestroyEffect(lstEffect[i], bDestroy);
            }
            lstEffect.Clear();
        }
        else if (lstEffect.Count > 0)
        {
            // Removes the first copy in the list, which is the earliest one to have finished
            // loading.
            DestroyEffect(lstEffect[0], bDestroy);
            lstEffect.RemoveAt(0);
        }
        if (lstEffect.Count == 0)
        {
            // Dropping the empty list keeps ContainsEffect false once nothing of this id plays or
            // loads.
            m_PlayingEffects.Remove(nEffectId);
        }
    }

    private void DestroyEffect(GameObject objEffect, bool bImmediate)
    {
        if (null == objEffect)
        {
            return;
        }
        if (bImmediate)
        {
            // DestroyImmediate removes the object at once, while Destroy waits until the end of
            // the current frame.
            Object.DestroyImmediate(objEffect);
        }
        else
        {
            Object.Destroy(objEffect);
        }
    }

    private void RemoveEffectObj(GameObject objEffect)
    {
        // Every id's list is searched, because a timed entry does not record its effect id.
        foreach (KeyValuePair<int, List<GameObject>> pair in m_PlayingEffects)
        {
            if (pair.Value.Remove(objEffect))
            {
                if (pair.Value.Count == 0)
                {
                    m_PlayingEffects.Remove(pair.Key);
                }
                // The dictionary may have just been changed, so the loop stops here instead of
                // continuing the enumeration.
                break;
            }
        }
        // The object is destroyed whether or not a list still held it.
        DestroyEffect(objEffect, false);
    }

    public void ClearEffect()
    {
        foreach (KeyValuePair<int, List<GameObject>> pair in m_PlayingEffects)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                DestroyEffect(pair.Value[i], false);
            }
        }
        m_PlayingEffects.Clear();
        // Clearing the loading counts makes loads still in flight destroy themselves on arrival.
        m_LoadingEffects.Clear();
        m_TimedEffects.Clear();
    }

    //血脉觉醒时原有特效全部去掉
    public void RemoveEffectOnAvtiveBlood()
    {
        ClearEffect();
    }

    public void SetShowEffect(bool bShow)
    {
        // Stored so that effects loaded later follow the same setting.
        m_bShowEffect = bShow;
        foreach (KeyValuePair<int, List<GameObject>> pair in m_PlayingEffects)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                // Skips entries whose objects have already been destroyed, since those compare
                // equal to null.
                if (null != pair.Value[i])
                {
                    pair.Value[i].SetActive(bShow);
                }
            }
        }
    }

    //坐骑等改变特效挂点高度
    public void SetEffectOffset(Vector3 vOffset)
    {
        // Stored for later loads as well; it is a local position relative to each effect's bind
        // point.
        m_EffectOffset = vOffset;
        foreach (KeyValuePair<int, List<GameObject>> pair in m_PlayingEffects)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (null != pair.Value[i])
                {
                    pair.Value[i].transform.localPosition = vOffset;
                }
            }
        }
    }
}
