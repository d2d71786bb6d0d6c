using Animals;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The car level menu, zombie kills, the lose trigger and popups (J19–J22).
/// </summary>
public class CarZombieTests
{
    static MenuController CarMenu(int highestLevelStory = 0)
    {
        Engine.Reset();
        PlayerPrefs.SetInt("highestLevelStory", highestLevelStory);
        MenuController menu = null;
        Engine.RegisterScene("CarMenu", () =>
        {
            menu = Scenes.Make("Menu").AddComponent<MenuController>();
            menu.garage = Scenes.Make("Garage", null, false);
            menu.gm = menu.garage.AddComponent<GarageMenu>();
            menu.gm.cars = new GameObject[16];
            for (int i = 0; i < menu.gm.cars.Length; i++)
            {
                menu.gm.cars[i] = Scenes.Make(((CarType)i).ToString(), menu.garage.transform);
            }
            menu.garageUI = new[] { Scenes.Make("Paint"), Scenes.Make("Wheels") };
            menu.loadScreen = Scenes.Make("LoadScreen", null, false);
            menu.lvl_opened = new Sprite();
            menu.lvl_buttons = new Button[27];
            for (int i = 0; i < 27; i++)
            {
                menu.lvl_buttons[i] = Scenes.MakeButton("Level" + (i + 1), null);
                menu.lvl_buttons[i].interactable = false;
                Scenes.MakeText("Text", menu.lvl_buttons[i].transform).enabled = false;
                Scenes.MakeImage("Lock", menu.lvl_buttons[i].transform);
            }
        });
        Engine.RegisterScene("City", () => Scenes.Make("Road"));
        Engine.LoadScene("CarMenu");
        Engine.Step();
        return menu;
    }

    [Fact]
    public void StoryLevelSetsItsCarAndCareerShowsTheGarage()
    {
        MenuController menu = CarMenu();
        menu.SetGameRegimeStory();
        menu.LoadLevel(4);
        menu.OnLevelButtonClick();
        Assert.Equal(CarType.Hummer, menu.carType);
        Assert.True(menu.gm.cars[(int)CarType.Hummer].activeSelf);
        Assert.False(menu.gm.cars[(int)CarType.PickUp1].activeSelf);
        Assert.False(menu.garageUI[0].activeSelf);

        menu.SetGameRegimeCareer();
        menu.OnLevelButtonClick();
        Assert.True(menu.garageUI[0].activeSelf);
    }

    [Fact]
    public void ReleaseBuildOpensLevelsUpToTheSavedHighest()
    {
        MenuController menu = CarMenu(3);
        menu.SetGameRegimeStory();
        menu.OnSceneChonsen("City");

        Assert.True(menu.lvl_buttons[2].interactable);
        Assert.False(menu.lvl_buttons[3].interactable);
        Assert.Same(menu.lvl_opened, menu.lvl_buttons[2].GetComponent<Image>().sprite);

        menu.LoadLevel(3);
        menu.StartGame();
        Engine.Step();
        Assert.NotNull(GameObject.Find("Road"));
        Assert.Equal(3, PlayerPrefs.GetInt("missionLevel"));
        Assert.Equal((int)GameRegime.Story, PlayerPrefs.GetInt("GameRegime"));
    }

    [Fact]
    public void ZombieKillsAreCountedOnlyByHitsAndEnoughFinishTheLevel()
    {
        Play.Level();
        TaskController kills = GameManager.instance.taskController;
        kills.zombieToKill = 1;
        PlayerData.GameRegime = GameRegime.Story;
        PlayerData.missionLevel = 5;
        PlayerData.highestLevelStory = 5;

        GameObject.Find("WildDeer").GetComponent<DmgTaker>().TakeDMG(99999, false);
        Engine.Step();
        Assert.Equal(0, kills.counterOfDeadZombie);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.True(TapSound.Instance.source.isPlaying);

        GameObject.Find("Boar").GetComponent<DmgTaker>().TakeDMG(100);
        Engine.Step();
        Assert.Equal("1/1", kills.counterText.text);
        Assert.True(kills.levelComplete.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("highestLevelStory"));
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("Blood(Clone)"));
    }

    [Fact]
    public void PlayerEnteringTheLoseTriggerLoses()
    {
        Player player = Play.Level();
        player.transform.position = Play.Find<Transform>("Cliff").position;
        Engine.Step(2);

        Assert.True(Play.Shown("ScreenLose"));
        Assert.Contains(Engine.log, l => l.Contains("LoseEnterToLoseTrigger"));
    }

    [Fact]
    public void PopupFadesOverItsLastSecondAndReturnsToThePool()
    {
        Engine.Reset();
        InGamePopup popup = null;
        Engine.RegisterScene("Popup", () =>
        {
            Scenes.Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
            Scenes.Make("Pool").AddComponent<MonoPull>();
            GameObject go = Scenes.Make("Popup");
            popup = go.AddComponent<InGamePopup>();
            popup.text = go.AddComponent<TextMesh>();
            go.AddComponent<MeshRenderer>();
            popup.speed = 1;
        });
        Engine.LoadScene("Popup");
        popup.Show(Vector3.zero, Color.red, "12", 3);
        Engine.Run(1.9f);
        Assert.Equal(1, popup.text.color.a);
        Engine.Run(0.6f);
        Assert.Equal(0.5f, popup.text.color.a, 1);
        Engine.Run(0.6f);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Contains(popup.gameObject, MonoPull.Instance.pool["Popup"]);
    }
}
