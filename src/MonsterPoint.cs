/*
 * Binds a minimap marker's parts on Awake. It reads the root object's AttributeList and takes, by
 * slot index, the main and red point sprites, the name label and the effect object.
 */
using UnityEngine;
using Shark;
public class MonsterPoint:ComponentBase {
    public UISprite m_mainPointSprite;
    public UISprite m_redPointSprite;
    public UILabel m_nameLabel;
    public GameObject m_effect;
    public Shark.Tab_MiniMap m_data;
    public override void Awake() {
		this.SetAttributes();
	}
    private void SetAttributes() {
        AttributeList al = this.rootObj.GetComponent<AttributeList>();
        this.m_mainPointSprite = al.m_lstGameObj[0].GetComponent<UISprite>();
        this.m_redPointSprite = al.m_lstGameObj[1].GetComponent<UISprite>();
        this.m_nameLabel = al.m_lstGameObj[2].GetComponent<UILabel>();
        this.m_effect = al.m_lstGameObj[3];
    }
}
