/*
 * Drives one row of a title list. Init resets the row, writes the title name (or shows an image
 * sprite or UI effect) and wires the click handler. After that, the Owned and Selected setters
 * switch which owned/unowned and normal/selected objects are visible. Awake first binds every
 * visual reference from the AttributeList by fixed index. m_tb decides the display mode: a null
 * row or Type 0 means text, and any other Type means a sprite or an effect.
 */
using UnityEngine;

using Shark;

/// <summary>
/// Row button for one title in a category list. Init must run before Selected is set, since
/// Selected reads m_tb to choose between the text and sprite display.
/// </summary>
public class SubTitleTableItemBtn : MonoBehaviour
{
	public GameObject m_wareFlag;
	public GameObject m_ownedObj;
	public GameObject	m_unOwnedObj;
	public GameObject	m_ownedSelectedObj;
	public GameObject	m_unOwnedSelectedObj;
	public UILabel m_ownedNormalNameLabel;
	public UILabel m_unownedNormalNameLabel;
	public UILabel m_ownedSelectedNameLabel;
	public UILabel m_unownedSelectedNameLabel;
	public UISprite m_imageNameSprite;
	public GameObject m_effectPoint;
    public GameObject m_redPoint;
    public Tab_TitleBase m_tb;
    public int Index { get; set; }
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData Data { get; set; }

    private bool m_owned;
    /// <summary>
    /// Setting this shows exactly one of m_ownedObj and m_unOwnedObj. It does not touch the
    /// selected-state objects, so write Selected afterwards to refresh those for the new ownership.
    /// </summary>
    public bool Owned
    {
        set
        {
            m_owned = value;
            m_ownedObj.SetActive( m_owned );
            m_unOwnedObj.SetActive( !m_owned );
        }
        get
        {
            return m_owned;
        }
    }

    private bool m_selected;
    /// <summary>
    /// The two selected-state objects are always switched opposite to each other, and the one
    /// matching Owned follows the new value. For example, Owned false and Selected true activates
    /// m_unOwnedSelectedObj and deactivates m_ownedSelectedObj.
    /// </summary>
    public bool Selected
    {
        set
        {
            m_selected = value;

            if ( Owned )
            {
                m_ownedSelectedObj.SetActive( m_selected );
                m_unOwnedSelectedObj.SetActive( !m_selected );
                
                // Labels are toggled only in text mode; for sprite titles, Init hides all four
                // labels and they stay hidden.
                if ( m_tb == null || m_tb.Type == 0 )
                {
                    m_ownedSelectedNameLabel.gameObject.SetActive( m_selected );
                    m_ownedNormalNameLabel.gameObject.SetActive( !m_selected );
                }
            }
            else
            {
                m_unOwnedSelectedObj.SetActive( m_selected );
                m_ownedSelectedObj.SetActive( !m_selected );
                
                if ( m_tb == null || m_tb.Type == 0 )
                {
                    m_unownedSelectedNameLabel.gameObject.SetActive( m_selected );
                    m_unownedNormalNameLabel.gameObject.SetActive( !m_selected );
                }
            }
        }
        get
        {
            return m_selected;
        }
    }

    void Awake()
    {
        SetAttributes();
    }

    /// <summary>
    /// Indices 0 to 11 of the AttributeList must follow this order in the prefab. These assignments
    /// replace any inspector values.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = base.GetComponent<AttributeList>();

        m_wareFlag = attrList.m_lstGameObj[0];
        m_ownedObj = attrList.m_lstGameObj[1];
        m_unOwnedObj = attrList.m_lstGameObj[2];
        m_ownedSelectedObj = attrList.m_lstGameObj[3];
        m_unOwnedSelectedObj = attrList.m_lstGameObj[4];
        
        m_ownedNormalNameLabel   = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_unownedNormalNameLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_ownedSelectedNameLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();
        m_unownedSelectedNameLabel = attrList.m_lstGameObj[8].GetComponent<UILabel>();
        
        m_imageNameSprite = attrList.m_lstGameObj[9].GetComponent<UISprite>();
        
        m_effectPoint = attrList.m_lstGameObj[10];
        m_redPoint    = attrList.m_lstGameObj[11];
    }

    public void Init( int index, Tab_TitleBase tb, UIEventListener.VoidDelegate onClick )
    {
        Index = index;
        m_tb = tb;
        
        // Resetting ownership and selection lets a reused row start clean. Because m_tb is already
        // assigned, this Selected write uses the new title's display mode.
        Owned = false;
        Selected = false;
        
        // Clears any effect left by the title this row showed before, so effects do not pile up
        // under m_effectPoint.
        NGUITools.DestroyChildren( m_effectPoint.transform );

        if ( null != tb )
        {
            // For title ID 130000001, and only while it is the player's current title, the name is
            // built from the player's GuildName and GuildPosition through MakeGuildTitleName.
            if ( 130000001 == tb.ID &&
                 GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == tb.ID )
            {
                int index1 = GameManager.gameManager.PlayerDataPool.GuildPosition;
                m_ownedNormalNameLabel.text = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName( 
                                                          GameManager.gameManager.PlayerDataPool.GuildName, index1 );
            }
            else
            {
                m_ownedNormalNameLabel.text = tb.Name;
            }
            m_wareFlag.SetActive( GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == tb.ID );
            
            UIManager.Set1stLevelUILabelColorByQuality( m_ownedNormalNameLabel, tb.Quality );
        }
        else
        {
            m_wareFlag.SetActive( false );
            m_ownedNormalNameLabel.text = StrDictionary.GetClientDictionaryString( "#{1667028}" );
        }
        
        // A null tb is shown as text, like a type 0 title, using the dictionary string set above.
        if ( m_tb == null || m_tb.Type == 0 )
        {
            // The owned normal label is the source of text and colour, and the other three copy it
            // so every state reads the same. All four are switched on here; later Owned and
            // Selected writes decide which is visible.
            m_unownedSelectedNameLabel.text = m_ownedNormalNameLabel.text;
            m_unownedNormalNameLabel.text = m_ownedNormalNameLabel.text;
            m_ownedSelectedNameLabel.text = m_ownedNormalNameLabel.text;
            
            m_unownedSelectedNameLabel.color = m_ownedNormalNameLabel.color;
            m_unownedNormalNameLabel.color = m_ownedNormalNameLabel.color;
            m_ownedSelectedNameLabel.color = m_ownedNormalNameLabel.color;
            
            m_unownedSelectedNameLabel.gameObject.SetActive( true );
            m_unownedNormalNameLabel.gameObject.SetActive( true );
            m_ownedSelectedNameLabel.gameObject.SetActive( true );
            m_ownedNormalNameLabel.gameObject.SetActive( true );
            
            m_imageNameSprite.gameObject.SetActive( false ); 
        }
        else
        {
            // In sprite mode, the title's Icon names the sprite and all labels are hidden.
            m_imageNameSprite.spriteName = m_tb.Icon;
            
            m_unownedSelectedNameLabel.gameObject.SetActive( false );
            m_unownedNormalNameLabel.gameObject.SetActive( false );
            m_ownedSelectedNameLabel.gameObject.SetActive( false );
            m_ownedNormalNameLabel.gameObject.SetActive( false );
            
            m_imageNameSprite.gameObject.SetActive( true ); 
            
            // With an effect name, the effect is created under m_effectPoint from the UIEffect
            // path and replaces the sprite, which is hidden.
            if ( !string.IsNullOrEmpty( m_tb.EffectName ) )
            {
                EffectManager.Instance.CreateEffect( "UIEffect/" + m_tb.EffectName,
                                                     m_effectPoint,
                                                     0,
                                                     m_tb.EffectName,
                                                     -1,
                                                     null
                                                    );
                
                m_imageNameSprite.gameObject.SetActive( false ); 
            }
            else
            {
                m_imageNameSprite.gameObject.SetActive( true );                
            }
        }
        
        // Assigning rather than adding keeps a single click handler when Init runs again on the
        // same row.
        UIEventListener.Get( base.gameObject ).onClick = onClick;
    }
}
