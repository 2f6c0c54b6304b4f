/*
 * Shows the end of a job change. The static OnShowUI turns its first parameter into a
 * job-change-over event, and the handler loads the matching role texture into the effect. Once the
 * texture has loaded, the effect shows for two seconds, then an OK box sends the player back to
 * login. Awake must run first, because it builds the effect and the texture reference that the
 * handler uses.
 */
using Shark;
using System.Collections;
using UnityEngine;


public class ChangeMenPaiEndUILogic : ComponentBase 
{
    public GameObject ChangeEndEffectPrefab;

    public Transform  EffectParent;

    private GameObject ChangeEndEffect;

    private UITexture MenPaiTexture;

    public override void Awake()
    {
        AttributeList Script = rootObj.GetComponent<AttributeList>();

        // Slot 0 of the attribute list holds the effect prefab and slot 1 holds its parent; one
        // instance is created here under that parent.
        ChangeEndEffectPrefab = Script.m_lstGameObj[0];
        EffectParent = Script.m_lstGameObj[1].transform;

        ChangeEndEffect = GameObject.Instantiate(ChangeEndEffectPrefab, EffectParent);

        MenPaiTexture = ChangeEndEffect.transform.Find("RoleTexture").GetComponent<UITexture>();

        OnEnable();

    }

    public override void Dispose()
    {
        // Unregisters before the fields are nulled, so a later event cannot reach OnChangeEnd
        // through null references.
        OnDisable();

        ChangeEndEffectPrefab = null;

        EffectParent = null;

        ChangeEndEffect = null;

        MenPaiTexture = null;
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.EVENT_JOB_CHANGE_OVER, OnChangeEnd);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EVENT_JOB_CHANGE_OVER, OnChangeEnd);
    }

    private void OnChangeEnd(int nMenPai)
    {
        // A value of 3 loads Texture/ZhuanZhi/zhuanzhi_3 into the role texture, and OnLoadTexture
        // runs after the load.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/ZhuanZhi/zhuanzhi_"+nMenPai, MenPaiTexture, OnLoadTexture));
    }

    private void OnLoadTexture()
    {
        EffectParent.gameObject.SetActive(true);

        // The component's own coroutine, stopped when the window is disposed (hidden by another
        // window or closed), as it reads the window's objects.
        AddAndProcessCoroutine(Reconnect());
    }

    private IEnumerator Reconnect()
    {
        yield return new WaitForSeconds(2);

        EffectParent.gameObject.SetActive(false);

        MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{48006}"), null, ReconnectServer, NGUIText.Alignment.Left, null, 10, ReconnectServer);
    }

    private void ReconnectServer()
    {
        GameManager.Instance.BackToLogin();
    }

    public static void OnShowUI(bool bSucc, object[] param)
    {

        // Only param[0] is read; it is cast to int and broadcast to any registered OnChangeEnd.
        CEventManager.Instance.FireEvent<int>(EEventType.EVENT_JOB_CHANGE_OVER, (int)param[0]);

    }
}
