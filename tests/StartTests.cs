/*
 * Tests drive the example's scenes through the Play helpers: each one resets the shared engine
 * state, loads the menu or a level, advances frames with Step or Run, and then checks buttons,
 * controllers, gold and mission progress. The Early and Late controllers write into the shared
 * static inited list so that one test can check the order in which controllers are initialised.
 */
using System.Collections.Generic;
using Animals;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start, the menu, missions, items and cheats (J1, J2, J14, J15, J17).
/// </summary>
public class StartTests
{
    /// <summary>
    /// Static, so the controllers' Init can reach it without a reference. Each test that uses it
    /// clears it first, which is only sound because tests never run in parallel.
    /// </summary>
    public static List<string> inited = new List<string>();

    /// <summary>
    /// Records its GameObject's name once the base Init has run, so inited lists controllers in the
    /// order they were initialised.
    /// </summary>
    public class Early : Animals.Controller
    {
        public override void Init()
        {
            base.Init();
            inited.Add(name);
        }
    }

    /// <summary>
    /// Adds nothing to Early, but as a separate type it lets GetController&lt;Late&gt; be checked
    /// apart from Early.
    /// </summary>
    public class Late : Early
    {
    }

    [Fact]
    public void ControllersAreInitedDependenciesFirstAndFound()
    {
        Engine.Reset();
        inited.Clear();
        Engine.RegisterScene("Scene", () =>
        {
            Scenes.Make("Main").AddComponent<MainController>();
            // Late is created before Early but depends on it, so "Early" coming first in inited
            // shows that dependencies, not creation order, set the order of Init.
            Scenes.Make("Late").AddComponent<Late>().dependencies = new List<string> { "Early" };
            Scenes.Make("Early").AddComponent<Early>();
        });
        Engine.LoadScene("Scene");
        Engine.Step(3);

        Assert.Equal(new[] { "Early", "Late" }, inited);
        Assert.Equal("Late", MainController.instance.GetController<Late>().name);
        // GetController looks controllers up by type, so a type with no controller in the scene
        // gives null.
        Assert.Null(MainController.instance.GetController<GoldController>());
    }

    [Fact]
    public void MenuLocksWhatTheSaveLacksAndLoadsTheChosenLevel()
    {
        Play.Menu();
        Play.Click("Play");
        // With nothing unlocked, FANTAZY's button is not interactable and its lock image is shown.
        Assert.False(Play.Find<Button>("FANTAZY").interactable);
        Assert.True(Play.Find<ButtonLocation>("FANTAZY").lockImg.activeSelf);
        Play.Click("HILLS");
        Assert.True(Play.Shown("Wolf"));
        Assert.False(Play.Shown("Deer"));
        Play.Click("Wolf");
        Assert.True(Play.Find<Button>("MISSION").interactable);
        Play.Click("SURVIVLE");
        // The slider is taken before the frames run, so a value above zero after two steps shows
        // the load advanced over time; Run(0.5f) then lets the load finish.
        Slider progress = Play.Find<Loading>("Loading").Progress;
        Engine.Step(2);
        Assert.True(progress.value > 0);
        Engine.Run(0.5f);

        Assert.Contains(Engine.log, l => l.Contains("selectModeLocationAnimal") && l.Contains("HILLS"));
        Assert.Equal(AnimalController.EntityTypes.Wolf, Play.Controller<AnimalController>().currentPlayer.animalType);
        Assert.Equal(DataController.mode.SURVIVLE, Play.Controller<DataController>().currentPlayMode);
        // IsContain matches scene names case-sensitively: "HILLS" is found and "Hills" is not.
        Assert.True(Loading.IsContain("HILLS"));
        Assert.False(Loading.IsContain("Hills"));
    }

    [Fact]
    public void MissionListOpensMissionsUpToTheUnlockedOne()
    {
        Play.Menu();
        DataController data = Play.Controller<DataController>();
        data.Load(AnimalController.EntityTypes.Wolf, DataController.location.HILLS, DataController.mode.MISSION);
        // levelUnloced is kept for each animal and location pair. Wolf on HILLS is set to 1, Deer
        // on SAVANNA reads 0, and loading Wolf on HILLS again brings back the 1 that the mission
        // list then uses.
        data.levelUnloced = 1;
        data.Load(AnimalController.EntityTypes.Deer, DataController.location.SAVANNA, DataController.mode.MISSION);
        Assert.Equal(0, data.levelUnloced);
        data.Load(AnimalController.EntityTypes.Wolf, DataController.location.HILLS, DataController.mode.MISSION);
        Play.Click("Play");
        Play.Click("HILLS");
        Play.Click("Wolf");
        Play.Click("MISSION");

        // With levelUnloced at 1, Mission [2] is open, Mission [3] is shown but locked, and
        // Mission [4] is not shown at all.
        Assert.True(Play.Find<Button>("Mission [2]").interactable);
        Assert.False(Play.Find<Button>("Mission [3]").interactable);
        Assert.False(Play.Shown("Mission [4]"));
        Play.Click("Mission [2]");
        Engine.Run(0.5f);
        Assert.IsType<TaskKill>(Play.Controller<MissionController>().currentMission.currentTask);
    }

    [Fact]
    public void MissionTasksRunInTurnAndCompletionPaysAndUnlocks()
    {
        Player player = Play.Level(DataController.mode.MISSION, 0);
        Mission mission = Play.Controller<MissionController>().currentMission;
        // Mission 0 starts with an eat task. This spot is next to food, and the 0.2 seconds let
        // the Eat button take effect.
        player.transform.position = new Vector3(1.5f, 0.5f, 0);
        Engine.Run(0.2f);
        Play.Click("Eat");
        Assert.IsType<TaskReach>(mission.currentTask);
        // Gold is paid only when the whole mission is done, so it stays 0 after the first task.
        Assert.Equal(0, Play.Controller<GoldController>().gold);

        player.transform.position = Play.Find<Transform>("Finish").position + new Vector3(0, 0.5f, 1);
        Engine.Step();

        // Reaching Finish ends the last task, which pays 50 gold, raises levelUnloced to 1 and
        // shows the victory screen, all in one frame.
        Assert.Null(mission.currentTask);
        Assert.Equal(50, Play.Controller<GoldController>().gold);
        Assert.Equal(1, Play.Controller<DataController>().levelUnloced);
        Assert.True(Play.Shown("ScreenVictory"));
        Play.Click("NextMission");
        Engine.Run(0.5f);
        Assert.IsType<TaskKill>(Play.Controller<MissionController>().currentMission.currentTask);
    }

    [Fact]
    public void KillTaskCountsOnlyItsTypes()
    {
        Player player = Play.Level(DataController.mode.MISSION, 1);
        DmgDealer dealer = player.GetComponent<DmgDealer>();
        GameObject.Find("WildDeer").GetComponent<DmgTaker>().TakeDMG(100, dealer);
        // A kill of the wrong type leaves progress at 0. The Boar kill ends the mission and pays
        // 80 gold.
        Assert.Equal(0, Play.Controller<MissionController>().currentMission.currentTask.progress);
        GameObject.Find("Boar").GetComponent<DmgTaker>().TakeDMG(100, dealer);
        Engine.Step();
        Assert.True(Play.Shown("ScreenVictory"));
        Assert.Equal(80, Play.Controller<GoldController>().gold);
    }

    [Fact]
    public void LastMissionHidesTheNextMissionButton()
    {
        Player player = Play.Level(DataController.mode.MISSION, 2);
        player.transform.position = Play.Find<Transform>("Coin").position;
        Engine.Step(2);

        Assert.True(Play.Shown("ScreenVictory"));
        // Mission 2 is the last mission, so victory hides NextMission.
        Assert.False(Play.Shown("NextMission"));
    }

    [Fact]
    public void CoinAddsGoldAndOnlyAListedItemCounts()
    {
        // The default is survival mode; picking up the coin adds 1 gold and destroys it.
        Player player = Play.Level();
        player.transform.position = Play.Find<Transform>("Coin").position;
        Engine.Step(2);
        Assert.Equal(1, Play.Controller<GoldController>().gold);
        Assert.Null(GameObject.Find("Coin"));

        player = Play.Level(DataController.mode.MISSION, 2);
        GameObject listed = GameObject.Find("Coin");
        // The copy is not in the task's list, so touching it leaves progress at 0. Touching the
        // listed coin counts 1 and takes it out of items.
        GameObject other = Object.Instantiate(listed, new Vector3(10, 0.5f, 10), Quaternion.identity);
        TaskPickUpItem task = (TaskPickUpItem)Play.Controller<MissionController>().currentMission.currentTask;
        task.items.Add(listed.GetComponent<Item>());
        player.transform.position = other.transform.position;
        Engine.Step(2);
        Assert.Equal(0, task.progress);
        player.transform.position = listed.transform.position;
        Engine.Step(2);
        Assert.Equal(1, task.progress);
        Assert.Empty(task.items);
    }

    [Fact]
    public void CheatsShowInDevelopmentBuildsOnly()
    {
        Play.Level(DataController.mode.MISSION, 0);
        Assert.False(Play.Shown("Cheats"));

        // Sets the development-build flag and loads HILLS directly, skipping the menu.
        Engine.Reset();
        Debug.isDebugBuild = true;
        Scenes.Register();
        Engine.LoadScene("HILLS");
        Engine.Step();
        Assert.True(Play.Shown("Cheats"));
        Player player = Play.Controller<AnimalController>().currentPlayer;
        float baseForce = player.movementForce;
        Play.Click("Speed2");
        Play.Find<Cheats>("Cheats").SetPlayerSpeed(1.5f);
        // SetPlayerSpeed scales the base force rather than the force Speed2 set, so the result is
        // baseForce × 1.5.
        Assert.Equal(baseForce * 1.5f, player.movementForce);

        Play.Click("ToFinish");
        // While the eat task is open, ToFinish moves the player to (0, 0.5, 0); once it is done,
        // ToFinish lands within 10 units of Finish.
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        player.transform.position = new Vector3(1.5f, 0.5f, 0);
        Engine.Run(0.2f);
        Play.Click("Eat");
        Play.Click("ToFinish");
        Assert.True(Vector3.Distance(player.transform.position, Play.Find<Transform>("Finish").position) <= 10);
    }
}
