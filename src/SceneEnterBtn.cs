/*
 * Drives a scene-entry button. Awake pulls its widgets from the root's AttributeList by slot
 * index, and callers then toggle the normal or gray background, the current-scene marker, the
 * name, the level text and a boss-count badge. The badge shows "x" and the count only when the
 * count is positive, and the group variant can swap its icon using server festival settings.
 */
using UnityEngine;

public class SceneEnterBtn : ComponentBase
{
    public enum eStatus
    {
        NORMAL = 0,
        GRAY = 1
    }

    GameObject m_currentSign = null;
    GameObject m_normalBg = null;
    GameObject m_grayBg = null;
    UILabel m_grayNameLabel = null;
    UILabel m_normalNameLabel = null;
    UILabel m_levelLabel = null;

    public Shark.Tab_SceneClass m_sc = null;
	
	GameObject m_Boss	= null;
	UILabel m_BossNum = null;
    UISprite m_BossIcon = null;
	override public void Awake()
	{
		SetAttributes();
	}

    /// <summary>
    /// Slots 0 to 7 of m_lstGameObj and slot 0 of m_lstSprite must follow this order on the prefab,
    /// or the wrong widgets get bound.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList al = rootObj.GetComponent<AttributeList>();
        m_currentSign = al.m_lstGameObj[0];
        m_normalBg = al.m_lstGameObj[1];
        m_grayBg = al.m_lstGameObj[2];
        m_grayNameLabel = al.m_lstGameObj[3].GetComponent<UILabel>();
        m_normalNameLabel = al.m_lstGameObj[4].GetComponent<UILabel>();
        m_levelLabel = al.m_lstGameObj[5].GetComponent<UILabel>();
        m_Boss = al.m_lstGameObj[6];
		m_BossNum = al.m_lstGameObj[7].GetComponent<UILabel>();
        m_BossIcon = al.m_lstSprite[0];
    }

    /// <summary>
    /// A defined status leaves exactly one background active; any other enum value changes nothing.
    /// </summary>
    public void ShowBtn(eStatus status)
    {
        switch (status)
        {
            case eStatus.NORMAL:
            {
                m_normalBg.SetActive(true);
                m_grayBg.SetActive(false);
                break;
            }
            case eStatus.GRAY:
            {
                m_normalBg.SetActive(false);
                m_grayBg.SetActive(true);
                break;
            }
        }
    }

    public void ShowCurrentSign(bool isShow)
    {
        m_currentSign.SetActive(isShow);
    }

    /// <summary>
    /// Both labels get the name, so it is right whichever background ShowBtn made visible.
    /// </summary>
    public void SetCityName(string name)
    {      
		m_grayNameLabel.text = name;
		m_normalNameLabel.text = name;
    }

    public void SetLevelLimit(string levelLimit)
    {
        m_levelLabel.text = levelLimit;
    }

	public void SetBossNum(int Num)
	{	
		// Nothing happens when the count label is unbound. A Num of 3 shows "x3", and 0 or less
		// hides the badge.
		if(m_BossNum != null)
		{
			if(Num > 0)
			{
                m_BossIcon.spriteName = "FestivalMonsterNum";
				m_Boss.gameObject.SetActive(true);
				m_BossNum.text = "x" + Num.ToString() ;
			}
			else
			{
				m_Boss.gameObject.SetActive(false);
			}
		}
    }

    public void SetGroupPointNum(int Num, int BossNum)
    {
        if (m_BossNum != null)
        {
            if (Num > 0)
            {
                m_BossIcon.spriteName = "FestivalMonsterNum";
                ServerConfig sc = GameManager.gameManager.ServerCfg;
                Shark.Tab_FestivalDic td = Shark.DataInstance<Shark.Tab_FestivalDic>.Instance.GetDataById(sc.FesGroupTAId);
                // The icon is replaced only when the festival row exists and FesGroupIndex is 0 to
                // 3; otherwise the sprite set just above stays.
                if (td != null && sc.FesGroupIndex >= 0 && sc.FesGroupIndex <= 3)
                {
                    m_BossIcon.spriteName = td.MiniMapIconList[sc.FesGroupIndex];
                }
                m_Boss.gameObject.SetActive(true);
                m_BossNum.text = "x" + Num.ToString();
            }
            else
            {
                // With no group points, the badge is hidden only if BossNum is also zero or less,
                // so a badge shown for bosses stays up.
                if (BossNum <= 0)
                {
                    m_Boss.gameObject.SetActive(false);
                }
            }
        }
    }
}
