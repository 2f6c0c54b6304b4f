/*
 * A map marker for a teammate that shows either a normal or a leader sprite, both taken from the
 * sprite AttributeList.
 */
using UnityEngine;

public class TeamerPoint : ComponentBase
{
    public UISprite m_normalTeamerIcon;
    public UISprite m_leaderTeamerIcon;

    public override void Awake()
    {
        var attrList    = GetAttrList().m_lstSprite;
        m_normalTeamerIcon  = attrList[0];
        m_leaderTeamerIcon  = attrList[1];
    }

    void Start ()
    {}


    void Update ()
    {}
    public void ShowIcon(bool isLeader)
    {
        rootObj.SetActive(true);
        // The two sprites are mutually exclusive. GetOnShowIconSprite checks the normal one first
        // and returns null when both are hidden.
        m_normalTeamerIcon.gameObject.SetActive(!isLeader);
        m_leaderTeamerIcon.gameObject.SetActive(isLeader);
    }
    public UISprite GetOnShowIconSprite()
    {
        if (m_normalTeamerIcon.gameObject.activeSelf)
            return m_normalTeamerIcon;
        if (m_leaderTeamerIcon.gameObject.activeSelf)
            return m_leaderTeamerIcon;
        return null;
    }
    public void HideAllIcon()
    {
        rootObj.SetActive(false);
        m_normalTeamerIcon.gameObject.SetActive(false);
        m_leaderTeamerIcon.gameObject.SetActive(false);
    }
}
