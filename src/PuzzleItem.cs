/*
 * One answer entry in the puzzle quiz: Init shows its text, stores its string and mission ids and
 * the owning PuzzleLogic, and resets the right and wrong markers and the background sprite.
 */
using UnityEngine;

public class PuzzleItem : ComponentBase
{
    void Start()
    {
    }

    public void Init(string text , int nStrId , int nMissionId , PuzzleLogic vPuzzleLogic)
    {
        rootTransform.GetComponentInChildren<UILabel>().text = text ;
        m_nStrId = nStrId;
        m_nMissionId = nMissionId;

        m_RightGameObject.SetActive(false);
        m_WrongGameObject.SetActive(false);

        rootObj.GetComponent<UISprite>().enabled = true;

        m_PuzzleLogic = vPuzzleLogic;
    }

    public void OnItemClick()
    { 
    }

    public GameObject m_RightGameObject;
    public GameObject m_WrongGameObject;

    private int m_nStrId;
    private int m_nMissionId;

    private PuzzleLogic m_PuzzleLogic;
}
