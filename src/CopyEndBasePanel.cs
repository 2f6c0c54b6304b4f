/*
 * Defines the shared base for copy result panels. The parent UI calls Init with its own reference
 * and the server message, calls UpdateReturnBtnCountDownTxt on each countdown tick, and calls
 * CountDownEnd when the timer expires. Init throws unless a subclass overrides it, while the other
 * hooks do nothing by default.
 */
using UnityEngine;

public class CopyEndBasePanel : ComponentBase
{
    /// <summary>
    /// Set by each subclass's Init, and used to start the countdown and to close the result UI.
    /// </summary>
    protected PveCopyEndUI m_parent;
    //各种类型副本结算通用接口
    public virtual void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        // Every concrete result panel must override Init; calling this base version throws.
        throw new System.Exception("CopyEndBasePanel Init need implement");
    }
    public virtual void UpdateReturnBtnCountDownTxt(int counter) 
    {
    
    }
    public virtual void CountDownEnd() 
    {
        
    }
    public virtual void MaskOnClck() 
    {
    
    }
  


}
