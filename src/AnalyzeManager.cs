/*
 * Holds one instance of each analysis logic, keyed by EAnalyzeLogiceId. InitLogics builds them
 * all, so their constructors (such as the table scan in AnalyzeLogicZuoJi) run at that point, and
 * TryGetLogic hands back the stored instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class AnalyzeManager {

    private Dictionary<Games.GlobeDefine.EAnalyzeLogiceId, AnalyzeLogic> m_dictAnalyzeLogic;

    public AnalyzeManager() {
         m_dictAnalyzeLogic = new Dictionary<Games.GlobeDefine.EAnalyzeLogiceId, AnalyzeLogic>();
    }

    /// <summary>
    /// Must run before any lookup, since the dictionary starts empty. A second call throws, because
    /// Dictionary.Add rejects a key that is already present.
    /// </summary>
    public void InitLogics() {
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.QIANGHUA, new AnalyzeLogicQiangHua());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.TITLE, new AnalyzeLogicTitle());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.CHIBANG, new AnalyzeLogicChiBang());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.SUICONG, new AnalyzeLogicSuiCong());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.ZUOJI, new AnalyzeLogicZuoJi());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.SHENBING, new AnalyzeLogicShenBing());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.XIANGQIAN, new AnalyzeLogicBaoShi());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.ZHUAN, new AnalyzeLogicShenWen());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.BAOJI_SB, new AnalyzeLogicBaoJiSB());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.SKILL, new AnalyzeLogicSkill());
        m_dictAnalyzeLogic.Add(Games.GlobeDefine.EAnalyzeLogiceId.BAOJI, new AnalyzeLogicCommonShenQi());
    }

    public AnalyzeLogic TryGetLogic(Games.GlobeDefine.EAnalyzeLogiceId eLogicId) {

        AnalyzeLogic pLogic = null;
        // TryGetValue leaves pLogic null for an id that was never registered, so callers must
        // check the result for null.
        this.m_dictAnalyzeLogic.TryGetValue(eLogicId, out pLogic);

        return pLogic;
    }
}
