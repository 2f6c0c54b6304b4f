/*
 * Each frame, shows or hides the countdown panel and writes the time left until the copy scene's
 * end time as mm:ss. In the EQianFaMoKu scene the panel is hidden once the boss HP reaches 0; in
 * other scenes it is shown.
 */
using System;

using UnityEngine;

public class CopySceneCountDown : ComponentBase
{
    public UILabel m_CountDownLabel;
    public GameObject m_CountPanel;

    // Use this for initialization
    public override void Awake()
    {
        m_CountDownLabel = rootTransform.Find("Panel/Label").GetComponent<UILabel>();
        m_CountPanel = rootTransform.Find("Panel").gameObject;
    }
    

    // Update is called once per frame
    public override void Update()
    {
        long endTime = GameManager.gameManager.PlayerDataPool.CurCopySceneEndTime;
        if (GameManager.gameManager.RunningScene == (int)ESceneId.EQianFaMoKu)
        {
            if (GameManager.gameManager.PlayerDataPool.QianFaMoKuData.BossHP == 0)
            {
                m_CountPanel.SetActive(false);
            }
            else
            {
                m_CountPanel.SetActive(true);
            }
        }
        else
        {
            m_CountPanel.SetActive(true);
        }

        if (endTime > 0)
        {
            DateTime curTime = new DateTime(endTime);
            // Server time is multiplied by 10000, treating it as milliseconds turned into DateTime
            // ticks, so it can be compared with endTime, which is read directly as ticks.
            DateTime serTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);

            if (serTime < curTime)
            {
                TimeSpan ts = curTime - serTime;
                // Only the Minutes and Seconds parts are shown, so 1 h 5 min 3 s displays as
                // 05:03. Once the end time passes, the label keeps its last text.
                m_CountDownLabel.text = (ts.Minutes > 9 ? "" : "0") + ts.Minutes
                    + ":" + (ts.Seconds > 9 ? "" : "0") + ts.Seconds;
            }
        }
        
    }
}
