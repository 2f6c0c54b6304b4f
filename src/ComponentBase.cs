/*
 * Manages a UI component bound to a GameObject through init, per-frame update and disposal, along
 * with its child components, coroutines and timers. ProcessInit binds the root object, builds the
 * "instanceId_name" key that ComponetFactory uses to register components, and calls Awake once.
 * ProcessUpdate visits children before the component's own Update. Children join through
 * CheckAndAddComp, which checks the factory registry first. ProcessDispose stops timers and
 * coroutines. For a hidden component it also removes the children, calls Dispose and hands the
 * component to ComponentPools through Recyle.
 */
using System;
using ProtoBuf;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public abstract partial class ComponentBase : IDisposable
{
    /// <summary>
    /// Starts true, so a component that is never shown is fully torn down by ProcessDispose;
    /// ShowOrHide(true) and Recyle set it false, which makes ProcessDispose stop after timers and
    /// coroutines.
    /// </summary>
    private bool compIsHide = true;
    /// <summary>
    /// Set by ProcessInit to the "instanceId_name" key; for example id 1234 and name "Bag" give
    /// "1234_Bag". ComponetFactory uses it to find and remove this component.
    /// </summary>
    private string compName = "";

    /// <summary>
    /// When false, Recyle does nothing unless called with true, so the component keeps its root
    /// object and is not pooled.
    /// </summary>
    public bool canDestory = true;

    public long InstanceId;
    public GameObject rootObj;
    public Transform rootTransform;

    AttributeList attrlistComp = null;
    /// <summary>
    /// Static and shared by all components; each ProcessInit overwrites it with the component being
    /// initialized.
    /// </summary>
    static ComponentBase inst = null;

    //手动设置的保持addview 状态的component 
    public bool IsPanel = false;

    /// <summary>
    /// When true, ComponetFactory removes this component from its registry without calling
    /// ProcessDispose.
    /// </summary>
    public bool fromGoBack = false;

    /// <summary>
    /// Created by ProcessInit; AddComp2Comp and DeleteChildObj index into it, so they must run
    /// after initialization.
    /// </summary>
    List<ComponentBase> allChildCompoent;
    List<IEnumerator> allCoroutineKeys;
    /// <summary>
    /// Keyed by timer name, or by a free number for unnamed timers (see AddTimer2Comp).
    /// </summary>
    Dictionary<string, Timer> allTimers;
    /// <summary>
    /// Pool flag: ComponentPools sets it true when handing the component out and false when taking
    /// it back.
    /// </summary>
    bool isActive;
    bool isInit;

    public virtual void Awake() { }
    public virtual void Update() { }
    public virtual void Dispose() { }

    public void ProcessUpdate() // 由Logicbase去驱动
    {
        // A component whose root was cleared by Recyle, or never set, updates neither itself nor
        // its children.
        if (rootObj == null)
            return;
        if (allChildCompoent != null)
        {
            // Children update depth-first, each before this component's own Update.
            for (int i = 0; i < allChildCompoent.Count; i++)
            {
                allChildCompoent[i].ProcessUpdate();
            }
        }
        Update();
    }
    public void ProcessDispose()
    {
        //移除所有定时器
        if (allTimers != null)
        {
            // Timers are removed from TimerManager so their callbacks cannot run after disposal.
            foreach (var t in allTimers)
            {
                TimerManager.Inst.RemoveTimer(t.Value);
            }
            allTimers = null;
        }
        //移除所有协程
        if (allCoroutineKeys != null)
        {
            // Coroutines are stopped through StartCoroutineManager by the same enumerator
            // reference that was started; the list itself is kept.
            for (int i = 0; i < allCoroutineKeys.Count; i++)
            {
                var n = allCoroutineKeys[i];
                if (n != null)
                {
                    StartCoroutineManager.inst.RemoveCoroute(n);
                }
            }
        }


        // A visible component stops here and keeps its children, its registration and its root
        // object.
        if (!compIsHide)
        {
            return;
        }

        //遍历销毁所有的子组件
        if (allChildCompoent != null)
        {
            for (int i = 0; i < allChildCompoent.Count; i++)
            {
                var r = allChildCompoent[i];
                if (r != null)
                {
                    // The factory drops the child's registration and disposes it unless the
                    // child's fromGoBack is set.
                    ComponetFactory.Inst.RemoveComponent(r);
                }
            }
            allChildCompoent = null;
        }
        // Clearing isInit lets a later ProcessInit run Awake again.
        isInit = false;

        if (IsPanel)
        {
            UIManager.Instance().RemoveComponentBase(this);
        }
        attrlistComp = null;

        // Subclass cleanup runs after the children are gone and before Recyle clears rootObj.
        Dispose();


        //这里调用删除自己
        Recyle();


    }
    //强制把改组件 初始化
    public void ForceProcessInit(GameObject obj = null)
    {
        // Each child is unregistered from the factory and disposed unless fromGoBack is set; the
        // list itself is left for ProcessInit to replace.
        if (allChildCompoent != null)
        {
            for (int i = 0; i < allChildCompoent.Count; i++)
            {
                if (allChildCompoent[i] != null)
                {
                    ComponetFactory.Inst.RemoveComponent(allChildCompoent[i]);
                }
            }
        }
        // Resetting isInit forces ProcessInit past its early return, so Awake runs again.
        isInit = false;
        if (obj != null)
        {
            rootObj = obj;
        }
        ProcessInit(obj);
    }

    public virtual ComponentBase ProcessInit(GameObject obj = null)
    {
        //当前组件已经初始化，不执行/
        if (isInit)
        {
            // Repeated calls return at once, so Awake runs at most once per initialization.
            return this;
        }
        if (obj != null)
        {
            rootObj = obj;
        }
        inst = this;
        // A new child list replaces the old one; ForceProcessInit removes the old children first.
        allChildCompoent = new List<ComponentBase>();
        if (rootObj != null)
        {
            // This key must match the one ComponetFactory builds from the same object, or lookups
            // by CompName miss; renaming the object after init changes the factory key but not
            // this one.
            compName = rootObj.GetInstanceID() + "_" + rootObj.name;
            rootTransform = rootObj.transform;
            // Null when the root object has no AttributeList; GetAttrList then returns null.
            attrlistComp = rootObj.GetComponent<AttributeList>();
        }
        Awake();
        isInit = true;
        return this;
    }

    #region 获取节点
    public UnityEngine.Transform[] GeneralAllChild()
    {
        return null;
    }

    #endregion
    #region 获取组件
    public ComponentBase GetComponent<T>(T tclass) where T : ComponentBase
    {
        return rootObj.GetComponent<T>();
    }
    #endregion
    #region 创建组件

    public T CreateComponent<T>(T cl, GameObject obj) where T : new()
    {
        return Activator.CreateInstance<T>();
    }

    #endregion
    #region 添加组件


    //做add
    public ComponentBase AddComp2Comp(ComponentBase com)
    {
        // Throws if ProcessInit has not run, since the list is null until then; duplicates are not
        // checked.
        allChildCompoent.Add(com);
        return com;
    }

    #endregion
    #region 添加和删除协程

    //添加协程
    public void AddAndProcessCoroutine(IEnumerator ie)
    {
        //先把ie加入列表中，不为null
        if (ie != null)
        {
            if (allCoroutineKeys == null)
            {
                allCoroutineKeys = new List<IEnumerator>();
            }
            // Started before being recorded, so ProcessDispose can later stop it by the same
            // reference.
            StartCoroutineManager.inst.ProcessFun(ie);
            allCoroutineKeys.Add(ie);
        }
    }

    #endregion
    #region 添加和移除定时器

    //创建或者添加对应的定时器
    public void CreateAndAddTimer(float delayStartTime, float delayOnceTime, int loopCount, bool isFrame
        , string timerName = ""
        , Timer.ProcessOnceCallBack callback1 = null, object o1 = null
        , Timer.FinishAllCallBack callback2 = null, object o2 = null)
    {
        //创建一个计时器
        var timer = TimerManager.Inst.CreateTimer(delayStartTime, delayOnceTime, loopCount, isFrame, timerName, callback1, o1, callback2, o2);
        AddTimer2Comp(timer);
    }
    //添加新的计时器
    public void AddTimer2Comp(Timer timer)
    {
        if (timer != null)
        {
            if (allTimers == null)
            {
                allTimers = new Dictionary<string, Timer>();
            }

            // Unnamed timers are keyed by the first free number from the current count. A named timer called "1" can collide
            // with one of these, and Dictionary.Add then throws.
            int n = allTimers.Count;
            // Example: keys "0" and "2" remain after "1" was removed, so Count is 2, "2" is taken
            // and the new unnamed timer gets "3".
            while (allTimers.ContainsKey(n.ToString()))
            {
                n++;
            }
            // A named timer uses its own name as key, so a second timer with the same name makes
            // Dictionary.Add throw.
            string key = string.IsNullOrEmpty(timer.timerName) ? n.ToString() : timer.timerName;
            allTimers.Add(key, timer);
        }
    }
    //检索组件中的计时器和移除计时器
    public void CheckAndRemoveTimer(string tkey)
    {
        if (allTimers == null)
        {
            return;
        }
        // Only the dictionary entry is dropped; unlike RemoveTimer, the timer stays in
        // TimerManager.
        Timer t;
        allTimers.TryGetValue(tkey, out t);
        if (t != null)
        {
            allTimers.Remove(tkey);
        }
    }
    //删除组件的对应定时器,从map表中
    public bool RemoveTimer(string timerName)
    {
        // Null or empty names return false without touching the map, as do names that are not
        // present.
        if (string.IsNullOrEmpty(timerName))
        {
            return false;
        }
        if (allTimers == null || allTimers.Count == 0)
        {
            return false;
        }
        Timer timer;
        allTimers.TryGetValue(timerName, out timer);
        if (timer == null)
        {
            return false;
        }
        allTimers.Remove(timerName);
        // Returns true only after the timer is gone from both this map and TimerManager.
        TimerManager.Inst.RemoveTimer(timer);
        return true;
    }
    #endregion


    //组件回收
    public void Recyle(bool b = false)
    {
        // Passing true forces recycling even when canDestory is false.
        if (!b && !canDestory)
        {
            return;
        }
        // Clearing rootObj stops ProcessUpdate and SetRootObjActive for this component, and
        // compIsHide false makes a later ProcessDispose stop after timers and coroutines.
        rootObj = null;
        compIsHide = false;
        rootTransform = null;
        // ComponentPools.inst is read directly here, not through GetInst.
        ComponentPools.inst.RemoveComponent(this);
    }

    //隐藏和显示
    public void SetRootObjActive(bool b)
    {
        if (rootObj == null)
        {
            return;
        }
        rootObj.SetActive(b);
        if (b)
        {
            // Listeners receive the root object's name, not the component.
            CEventManager.Instance.FireEvent<string>(EEventType.ON_COMP_SHOW, rootObj.name);
        }
        else
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ON_COMP_HIDE, rootObj.name);
        }
    }

    //设置显隐
    public void ShowOrHide(bool isShow)
    {
        // A false argument marks it hidden and deactivates it. A true argument marks it visible,
        // re-runs ProcessInit, which does nothing if it is already initialized, and activates it.
        if (!isShow)
        {
            compIsHide = true;
            SetRootObjActive(false);
            return;
        }
        compIsHide = false;
        ProcessInit();
        SetRootObjActive(true);
    }

    /// <summary>
    /// 添加子组件
    /// </summary>
    public T CheckAndAddComp<T>(GameObject obj
    , bool needInit = true
    , GameObject preObj = null)
        where T : ComponentBase
    {
        var component = CheckAndAddComp(obj, typeof(T), needInit, preObj);
        return (T)(object)component;
    }
    /// <summary>
    /// 添加子组件
    /// </summary>
    public ComponentBase CheckAndAddComp(GameObject obj
    , Type type
    , bool needInit = true
    , GameObject preObj = null)
    {
        // An existing registration for this object and type name is returned as is and is not
        // added to this component's child list.
        var comp = ComponetFactory.Inst.GetComponent(obj, type.Name);
        if (comp != null)
        {
            return comp;
        }
        comp = ComponetFactory.Inst.CheckAndCreateComponent(obj, type, needInit, preObj);
        // A newly created component becomes a child, so it is updated with this component and
        // removed when this one is disposed.
        return AddComp2Comp(comp);
    }

    /// <summary>
    /// 删除子组件
    /// </summary>
    public void DeleteChildObj(GameObject go, bool bImmediate)
    {
        // remove cmp
        for (int i = allChildCompoent.Count - 1; i >= 0; i--)
        {
            // Walking backwards keeps the indices valid while RemoveAt shrinks the list.
            var childcmp = allChildCompoent[i];
            // Unity's bool conversion skips children whose root is null or already destroyed.
            if (childcmp.rootObj)
            {
                if (childcmp.rootObj == go)
                {
                    ComponetFactory.Inst.RemoveComponent(childcmp);
                    allChildCompoent.RemoveAt(i);
                }
            }
        }

        // The object is destroyed whether or not any child component was bound to it.
        if (bImmediate)
            UnityEngine.Object.DestroyImmediate(go);
        else
            UnityEngine.Object.Destroy(go);
    }
    /// <summary>
    /// /getset方法
    /// </summary>

    public bool IsActive
    {
        get
        {
            return (isActive);
        }

        set
        {
            isActive = value;
        }
    }

    public string CompName
    {
        get
        {
            return compName;
        }
    }

    /// <summary>
    /// Returns the component most recently passed through ProcessInit, or whatever was last
    /// assigned.
    /// </summary>
    public static ComponentBase Inst
    {
        get
        {
            return inst;
        }
        set
        {
            inst = value;
        }
    }


    //获取组件的属性
    public AttributeList GetAttrList()
    {
        return attrlistComp;
    }

    //判断obj的object name是否相等
    public Boolean IsEqualObjName(string str)
    {
        // With no root object the name is empty, so only an empty string matches.
        return str == GetRootObjName();
    }

    String GetRootObjName()
    {
        if (rootObj == null)
        {
            return "";
        }
        return rootObj.name;
    }
}
