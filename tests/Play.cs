using Animals;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes for a test and plays the player's hands.
/// </summary>
static class Play
{
    public static void Menu()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Menu");
        Engine.Step();
    }

    /// <summary>
    /// Chooses in the menu scene's DataController, as the menu's buttons do, then loads the level.
    /// </summary>
    public static Player Level(DataController.mode mode = DataController.mode.SURVIVLE, int mission = 0)
    {
        Menu();
        DataController data = Controller<DataController>();
        data.Load(AnimalController.EntityTypes.Wolf, DataController.location.HILLS, mode);
        data.currentMission = mission;
        Engine.LoadScene("HILLS");
        Engine.Step();
        return Controller<AnimalController>().currentPlayer;
    }

    public static T Controller<T>() where T : Animals.Controller
    {
        return MainController.instance.GetController<T>();
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    public static void Click(string name)
    {
        Button button = Find<Button>(name);
        Assert.True(button.interactable, name + " is locked");
        button.onClick.Invoke();
        Engine.Step();
    }
}
