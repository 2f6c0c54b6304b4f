using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A shared list of components; its size limit is checked only in RemoveComponent.
/// </summary>
class ComponentPools
{
    public static ComponentPools inst;
    public static ComponentPools GetInst()
    {
        if (inst == null)
        {
            inst = new ComponentPools(10);
        }

        return inst;
    }

    public int maxSize = 10;
    public List<ComponentBase> allNoActiveComps = new List<ComponentBase>();

    public ComponentPools(int _maxSize)
    {
        maxSize = _maxSize;
    }

    /// <summary>
    /// 取出新的cmp
    /// </summary>
    public ComponentBase GetComponentInPools(GameObject obj, Type ttype)
    {
        // With an empty list a new component is created; it enters the list only when released.
        if (allNoActiveComps.Count == 0)
        {
            return CreateOneComponent(obj, ttype);
        }
        else
        {
            return GetOneComponent(obj, ttype);
        }
    }
    //没有一个新的cmp
    //创建一个新的cmp
    public ComponentBase CreateOneComponent(GameObject obj, Type ttype)
    {
        var newComp = HotUtils.Create(ttype, obj);
        newComp.IsActive = true;
        return newComp;
    }
    //池子中添加组件
    void AddComponent(ComponentBase comp)
    {
        if (comp != null)
        {
            allNoActiveComps.Add(comp);
        }
    }


    //创建一个新的cmp,让旧的cmp持有
    //从pools中一个旧的cmp
    public ComponentBase GetOneComponent(GameObject obj, Type ttype)
    {
        for (int i = 0; i < allNoActiveComps.Count; i++)
        {
            var oldC = allNoActiveComps[i];
            if (oldC.IsActive == false)
            {
                // CompName is the "instanceId_name" key set in ProcessInit, while ttype.ToString()
                // is a type name, so a recycled component is not handed out again: Recyle leaves it
                // with compIsHide false, and ProcessDispose would then never dispose it a second time.
                if (oldC.CompName == ttype.ToString())
                {
                    oldC.IsActive = true;
                    allNoActiveComps.RemoveAt(i);
                    return oldC;
                }
            }
        }

        //如果没有找到，就重新生成一个组件
        return CreateOneComponent(obj, ttype);
    }


    //删除组件 ,放入对象池
    public void RemoveComponent(ComponentBase comp)
    {
        // Once the list holds maxSize entries, further components are dropped and left to the
        // garbage collector.
        if (allNoActiveComps.Count >= maxSize)
        {
            comp = null;
            return;
        }

        if (comp != null)
        {
            comp.IsActive = false;
            allNoActiveComps.Add(comp);
        }
    }

}
