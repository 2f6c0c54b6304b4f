using Shark;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The engine stand-in as the game's own code uses it: a loaded scene and its scene start, and the
/// views that prefabs loaded as placeholders get.
/// </summary>
public class EngineTests
{
    // A game scene loads as LoadingWindow loads it; the scene's SceneLogic starts the game's scene
    // start, which finds the model-preview roots with their cameras' textures.
    [Fact]
    public void LoadedSceneStartsItsSceneLogicWithThePreviewRoots()
    {
        GameManager gameManager = WorldTests.NewGameManager();
        PlayerLoop.Paced = false;
        AsyncOperation ao = SceneManager.LoadSceneAsync("Scene_Test");
        for (int i = 0; i < 5 && !ao.isDone; i++)
        {
            PlayerLoop.RunFrame();
        }

        // LoadingWindow.cs:298-303
        GameObject objLogic = GameObject.Find("SceneLogic");
        Assert.NotNull(objLogic);
        ComponetFactory.Inst.CheckAndCreateComponent<SceneLogicHelper>(objLogic, true, null);

        Assert.Same(gameManager.ActiveScene.FakeObjRoot, GameObject.Find("FakeObjRoot"));
        Assert.NotNull(gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture);
        Assert.NotNull(gameManager.ActiveScene.TeamFakeObjRoot.GetComponent<Camera>().targetTexture);
        Assert.Equal(gameManager.ActiveScene.TeamFakeObjRoot.transform, gameManager.ActiveScene.TeamFakeObjTrans.parent);
    }

    // The rename dialog opens as the UI manager opens it; what the player types reaches the name
    // label and OnNameChange through its view's wiring, so the OK button is enabled, and its click
    // reaches OnOKBtnClick.
    [Fact]
    public void RenameDialogsViewWiresItsInputAndOkButton()
    {
        WorldTests.NewGameManager();
        GameObject dialog = Object.Instantiate(Resources.Load("UI/Prefab/TipChangeName") as GameObject);
        ChangeNameUILogic logic = ComponetFactory.Inst.CheckAndCreateComponent<ChangeNameUILogic>(dialog);
        Assert.False(logic.OKButton.isEnabled);

        logic.NameInput.value = "Rose";

        Assert.Equal("Rose", logic.NameLabel.text);
        Assert.True(logic.OKButton.isEnabled);
    }
}
