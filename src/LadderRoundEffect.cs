/*
 * Shows one round-number sprite and destroys its own root object once more than three seconds of
 * frame time have passed since Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class LadderRoundEffect : ComponentBase
{
    private UISprite m_RoundIcon;

    private string[] m_RoundArr;

    private float m_TotalTime;

    public override void Update()
    {
        this.m_TotalTime += Time.deltaTime;

        if (m_TotalTime > 3f)
        {
            GameObject.Destroy(this.rootObj);
        }
    }
    public override void Awake()
    {
        this.InitInspector();
    }
    private void InitInspector()
    {
        this.m_RoundArr = new string[] { "", "round1", "round2", "round3" };
        this.m_TotalTime = 0;

        List<GameObject> lstGameObj = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_RoundIcon = lstGameObj[0].GetComponent<UISprite>();
    }

    public void InitEffect(int nIndex)
    {
        // Index 0 selects an empty sprite name, and 1 to 3 select the round sprites.
        this.m_RoundIcon.spriteName = m_RoundArr[nIndex];
    }
}
