using System.Linq;
using Animals;
using UnityEngine;
using Xunit;

/// <summary>
/// The player animal, eating, stats, fights, family, the squad, the wildlife pool and sounds
/// (J3–J13, J16).
/// </summary>
public class CreatureTests
{
    static GameObject Boar()
    {
        return GameObject.Find("Boar");
    }

    [Fact]
    public void PlayerWalksWithTheAxisAndJumpsUpAndDown()
    {
        Player player = Play.Level();
        Vector3 start = player.transform.position;
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.5f);
        Assert.Equal(start.z + 2.5f, player.transform.position.z, 1);
        Assert.True(player.animator.GetBool("isWalking"));
        Input.SetAxis("Vertical", 0);
        Engine.Step();
        Assert.False(player.animator.GetBool("isWalking"));

        Input.PressButton("Jump");
        Engine.Run(0.5f);
        Assert.True(player.isJumping);
        Assert.True(player.transform.position.y > start.y + 1);
        Engine.Run(0.6f);
        Assert.False(player.isJumping);
        Assert.Equal(start.y, player.transform.position.y, 1);

        // The ground is looked for raycastLength below: higher up there is no jump.
        player.transform.position = start + new Vector3(1, 3, 1);
        Input.PressButton("Jump");
        Engine.Step();
        Assert.False(player.isJumping);
    }

    [Fact]
    public void EatButtonShowsNearFoodAndRestores()
    {
        Player player = Play.Level();
        Hunger hunger = player.GetComponent<Hunger>();
        Thirst thirst = player.GetComponent<Thirst>();
        Assert.False(Play.Shown("Eat"));
        hunger.currentValue = 50;
        thirst.currentValue = 50;
        player.transform.position = new Vector3(1.5f, 0.5f, 0);
        Engine.Run(0.2f);
        Play.Click("Eat");
        Assert.Equal(70, hunger.currentValue);
        Assert.Null(GameObject.Find("Carrot"));

        player.transform.position = new Vector3(-30, 0.5f, -30);
        Engine.Run(0.2f);
        Play.Click("Drink");
        Play.Click("Drink");
        Assert.Equal(100, thirst.currentValue);
        Assert.NotNull(GameObject.Find("Lake"));
    }

    [Fact]
    public void FoodFilterHidesOtherFood()
    {
        Player player = Play.Level();
        FoodConsumer consumer = player.GetComponent<FoodConsumer>();
        consumer.foodFilter.Add(Play.Find<Food>("Lake"));
        player.transform.position = new Vector3(1.5f, 0.5f, 0);
        Engine.Run(0.2f);
        Assert.False(Play.Shown("Eat"));
    }

    [Fact]
    public void HungerAtZeroLosesTheGame()
    {
        Player player = Play.Level();
        Hunger hunger = player.GetComponent<Hunger>();
        // Disabled and enabled again, it still drains 1 every 2 seconds.
        hunger.enabled = false;
        hunger.enabled = true;
        int before = hunger.currentValue;
        Engine.Run(4.1f);
        Assert.Equal(before - 2, hunger.currentValue);
        hunger.currentValue = 1;
        Engine.Run(2.5f);

        Assert.True(Play.Shown("ScreenLose"));
        Assert.Contains(Engine.log, l => l.Contains("LoseSurvivleHunger"));
    }

    [Fact]
    public void AttackHitsOnlyInsideTheZoneWithCooldownAndAKillPays()
    {
        Player player = Play.Level();
        GameObject.Find("Boar").transform.position = new Vector3(50, 0.5f, 50);
        GameObject deer = GameObject.Find("WildDeer");
        DmgTaker deerHP = deer.GetComponent<DmgTaker>();
        deer.transform.position = player.transform.position + new Vector3(0, 0, 1.5f);
        Engine.Step(2);
        DmgDealer dealer = player.GetComponent<DmgDealer>();
        Assert.Contains(deerHP, dealer.dmgTakers);
        deer.transform.position = player.transform.position + new Vector3(0, 0, -3);
        Engine.Step();
        Assert.DoesNotContain(deerHP, dealer.dmgTakers);
        Play.Click("Attack");
        Assert.Equal(40, deerHP.currentHP);

        deer.transform.position = player.transform.position + new Vector3(0, 0, 1.5f);
        Engine.Step();
        Play.Click("Attack");
        Assert.Equal(20, deerHP.currentHP);
        Assert.True(Play.Controller<GUIController>().attackCD.cdImage.fillAmount > 0.9f);
        deer.transform.position = player.transform.position + new Vector3(0, 0, 1.5f);
        Play.Click("Attack");
        Assert.Equal(20, deerHP.currentHP);

        Engine.Run(1.1f);
        deer.transform.position = player.transform.position + new Vector3(0, 0, 1.5f);
        Engine.Step();
        Play.Click("Attack");
        Assert.Null(GameObject.Find("WildDeer"));
        Assert.NotNull(GameObject.Find("Meat(Clone)"));
        Assert.Equal(1, player.GetComponent<Experience>().currentLvl);
    }

    [Fact]
    public void NeutralFleesAndEnemyFightsBack()
    {
        Player player = Play.Level();
        DmgDealer dealer = player.GetComponent<DmgDealer>();
        NPC deer = Play.Find<NPC>("WildDeer");
        deer.GetComponent<DmgTaker>().TakeDMG(1, dealer);
        Assert.Equal(NPC.behaviorType.runAway, deer.currentBehaivorType);
        float before = Vector3.Distance(deer.transform.position, player.transform.position);
        Engine.Run(1);
        Assert.True(Vector3.Distance(deer.transform.position, player.transform.position) > before + 1);

        GameObject boar = Boar();
        boar.GetComponent<DmgTaker>().TakeDMG(1, dealer);
        Engine.Run(5);
        Assert.True(player.GetComponent<DmgTaker>().currentHP < 100);

        // A hit squad member's mates turn on the attacker.
        SquadLeader squad = player.GetComponent<SquadLeader>();
        NPC guard = Object.Instantiate(Boar()).GetComponent<NPC>();
        NPC mate = Object.Instantiate(Boar()).GetComponent<NPC>();
        squad.addMemberToSquad(guard);
        squad.addMemberToSquad(mate);
        guard.GetComponent<DmgTaker>().TakeDMG(1, Boar().GetComponent<DmgDealer>());
        Assert.Equal(Boar().GetComponent<DmgTaker>(), mate.GetComponent<DmgDealer>().currentTarget);
    }

    [Fact]
    public void PlayersDeathLosesTheGame()
    {
        Player player = Play.Level();
        player.GetComponent<DmgTaker>().TakeDMG(1000, Boar().GetComponent<DmgDealer>());
        Engine.Step();

        Assert.True(Play.Shown("ScreenLose"));
        Assert.Contains(Engine.log, l => l.Contains("LoseSurvivleHP"));

        // The animals the reload destroys drop nothing.
        Play.Click("Restart");
        Engine.Step();
        Assert.Equal(100, Play.Controller<AnimalController>().currentPlayer.GetComponent<DmgTaker>().currentHP);
        Assert.Null(GameObject.Find("Meat(Clone)"));
    }

    [Fact]
    public void ExperienceRollsOverIntoALevelThatIsSaved()
    {
        Player player = Play.Level();
        Experience experience = player.GetComponent<Experience>();
        experience.currentExp = 40;

        Assert.Equal(1, experience.currentLvl);
        Assert.Equal(10, experience.currentExp);
        Assert.Equal("2", Play.Find<UnityEngine.UI.Text>("Level").text);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl_Wolf"));
        Assert.Equal(10, PlayerPrefs.GetInt("exp_Wolf"));

        // On the last listed level the experience rolls over and the level stays.
        experience.currentExp = 60;
        experience.currentExp = 100;
        experience.currentExp = 150;
        Assert.Equal(3, experience.currentLvl);
        Assert.Equal(3, PlayerPrefs.GetInt("lvl_Wolf"));
    }

    [Fact]
    public void UpgradeTakesGoldAndRaisesTheMax()
    {
        Player player = Play.Level();
        DmgTaker hp = player.GetComponent<DmgTaker>();
        Play.Click("Stats");
        Play.Click("UpgradeHP");
        Assert.Equal(100, hp.maxHP);
        Assert.Contains("Not enought money!", Engine.log);

        Play.Controller<GoldController>().gold = 15;
        Play.Click("UpgradeHP");
        Assert.Equal(120, hp.maxHP);
        Assert.Equal(5, Play.Controller<GoldController>().gold);
        Assert.Equal("20", Play.Find<UnityEngine.UI.Text>("HPCost").text);
        Play.Controller<GoldController>().gold = 100;
        Play.Click("UpgradeHP");
        Play.Click("UpgradeHP");
        Assert.Equal("maxed", Play.Find<UnityEngine.UI.Text>("HPCost").text);
        Assert.False(Play.Find<UnityEngine.UI.Button>("UpgradeHP").interactable);
        hp.UpgradeStat();
        Assert.Contains("Stat already maxed out!", Engine.log);
        Assert.Equal(160, hp.maxHP);

        hp.ClearStat();
        Assert.Equal(100, hp.maxHP);
        Assert.Equal(0, PlayerPrefs.GetInt("hp_Wolf"));

        // Hunger and thirst reach the top with no stats screen to show it.
        Play.Controller<GUIController>().FindScreen<ScreenStats>().transform.parent = null;
        Play.Controller<GoldController>().gold = 1000;
        foreach (Parameter stat in new Parameter[] { player.GetComponent<Hunger>(), player.GetComponent<Thirst>() })
        {
            for (int i = 0; i < 3; i++)
            {
                stat.UpgradeStat();
            }
            Assert.Equal(160, stat.maxValue);
        }
    }

    [Fact]
    public void RecruitingFollowsTheLevelLimitAndIsRestored()
    {
        Player player = Play.Level();
        NPC deer = Play.Find<NPC>("WildDeer");
        GameObject other = Object.Instantiate(deer.gameObject, new Vector3(50, 0.5f, 50), Quaternion.identity);
        player.transform.position = deer.transform.position + new Vector3(1, 0, 0);
        Engine.Run(0.2f);
        Play.Click("AddToHerd");
        Assert.Equal("Ash", deer.GetComponent<FamilyMember>().label);
        Play.Click("Stats");
        Assert.True(Play.Shown("Member0"));
        Play.Click("Back");

        other.transform.position = player.transform.position + new Vector3(0, 0, 1);
        Engine.Run(0.2f);
        Assert.False(Play.Shown("AddToHerd"));

        Engine.LoadScene("HILLS");
        Engine.Step(2);
        Assert.Equal(1, Play.Find<FamilyLeader>("Wolf").currentMembersCount);
        Assert.NotNull(GameObject.Find("Adult(Clone)"));
    }

    [Fact]
    public void BabyComesFromAFamilyMemberOnce()
    {
        Player player = Play.Level();
        player.GetComponent<Experience>().currentExp = 40;
        NPC deer = Play.Find<NPC>("WildDeer");
        player.transform.position = deer.transform.position + new Vector3(1, 0, 0);
        Engine.Run(0.2f);
        Play.Click("AddToHerd");
        Engine.Run(0.2f);
        Play.Click("MakeBaby");
        BabyLeader babies = player.GetComponent<BabyLeader>();
        Assert.Equal(new[] { "Ash" }, babies.parentNames);
        Assert.Equal("Dot", GameObject.Find("Baby(Clone)").GetComponent<BabyMember>().label);
        ScreenStats stats = (ScreenStats)Play.Controller<GUIController>().FindScreen<ScreenStats>();
        Assert.True(stats.familyChildes[0].container.gameObject.activeSelf);
        Assert.Equal("Ash", stats.familyMembers[0].familyName.text);
        Engine.Run(0.2f);
        Assert.False(Play.Shown("MakeBaby"));

        Engine.LoadScene("HILLS");
        Engine.Step(2);
        Assert.Equal(new[] { "Ash" }, Play.Find<BabyLeader>("Wolf").parentNames);
        Assert.NotNull(GameObject.Find("Baby(Clone)"));
    }

    [Fact]
    public void FarSquadMemberIsTeleportedNearThePlayer()
    {
        Player player = Play.Level();
        SquadLeader squad = player.GetComponent<SquadLeader>();
        SquadMember member = squad.squadMembers.First(m => m != null);
        member.transform.position = player.transform.position + new Vector3(0, 0, 150);
        Engine.Run(1.1f);

        Assert.True(Vector3.Distance(member.transform.position, player.transform.position) <= 21);

        // With no ground near the player the search gives up.
        PullController pull = Play.Controller<PullController>();
        LayerMask ground = pull.groundLayer;
        pull.groundLayer = 0;
        System.Threading.Tasks.Task<Vector3> search = System.Threading.Tasks.Task.Run(squad.findRandomPositionNearThePlayer);
        Assert.True(search.Wait(5000));
        Assert.Equal(Vector3.zero, search.Result);
        pull.groundLayer = ground;
        member.label = "Buddy";
        Assert.Equal("Buddy", member.textIndicator.text);
    }

    [Fact]
    public void PoolSpawnsOnGroundOutsideTheDeadZoneAndReplacesFarOnes()
    {
        Player player = Play.Level();
        PullController pull = Play.Controller<PullController>();
        Transform[] spawned = pull.CurrentNPCs.Where(t => t != null).ToArray();
        Bounds forest = Play.Find<Collider>("Forest").bounds;
        Bounds lake = Play.Find<Collider>("Lake").bounds;
        Assert.DoesNotContain(spawned, t => lake.Contains(new Vector3(t.position.x, lake.center.y, t.position.z)));
        Assert.Contains(spawned, t => t.name == "Stag(Clone)");
        // Those that joined the player's squad may since have been teleported near it.
        foreach (Transform npc in spawned.Where(t => t.GetComponent<SquadMember>() == null))
        {
            Assert.Equal(0, npc.position.y, 1);
            Assert.False(pull.deadZone.bounds.Contains(npc.position));
            Assert.Equal("Rabbit(Clone)", npc.name);
            Assert.True(forest.Contains(npc.position));
        }

        Engine.Run(3);
        spawned = pull.CurrentNPCs.Where(t => t != null).ToArray();

        spawned[0].position = player.transform.position + new Vector3(0, 0, 150);
        Engine.Run(2.1f);
        Assert.True(spawned[0] == null);
        Assert.Equal(spawned.Length, pull.CurrentNPCs.Count(t => t != null));

        // With no ground near the player the pool gives up and spawns nothing.
        int count = pull.CurrentNPCs.Count;
        pull.groundLayer = 0;
        Assert.True(System.Threading.Tasks.Task.Run(() => pull.Spawn(AnimalController.EntityTypes.Rabbit)).Wait(5000));
        Assert.Equal(count, pull.CurrentNPCs.Count);
    }

    [Fact]
    public void NpcWalksToItsWaypointAndTheKillZoneKills()
    {
        Play.Level();
        NPC deer = Play.Find<NPC>("WildDeer");
        Engine.Step();
        IdleBehaivor first = deer.currentBehaivor;
        for (int frame = 0; frame < 1000 && first != null; frame++)
        {
            Engine.Step();
        }
        Assert.True(first == null);
        Assert.NotNull(deer.currentBehaivor);

        deer.transform.position = Play.Find<Transform>("Pit").position;
        Engine.Step(2);
        Assert.Null(GameObject.Find("WildDeer"));
        Assert.Equal(0, GameManager.instance.taskController.counterOfDeadZombie);
    }

    [Fact]
    public void OneShotSoundsUseAFreeSourceAndLoopedOnesAreReused()
    {
        Play.Level();
        SoundController sound = Play.Controller<SoundController>();
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Boar, SoundController.npsSoundType.attacking, false);
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Boar, SoundController.npsSoundType.gotHit, false);
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Boar, SoundController.npsSoundType.dying, false);
        Assert.Equal("Boar die", sound.monoSource3.clip.name);
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Boar, SoundController.npsSoundType.eating, false);
        Assert.Equal("Boar attack", sound.monoSource1.clip.name);

        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Deer, SoundController.npsSoundType.walking, true);
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Deer, SoundController.npsSoundType.walking, true);
        Assert.Single(sound.loopedSourcesForActions);
        AudioSource steps = sound.loopedSourcesForActions[0].loopedAudioSource;
        sound.PauseAllSounds();
        Assert.False(steps.isPlaying);
        sound.ResumeAllSounds();
        Assert.True(steps.isPlaying);
        sound.StopLoopedSound(AnimalController.EntityTypes.Deer, SoundController.npsSoundType.walking);
        Assert.False(steps.isPlaying);
        sound.PlayMonoSoundForNPC(AnimalController.EntityTypes.Deer, SoundController.npsSoundType.walking, true);
        Assert.Single(sound.loopedSourcesForActions);
        Assert.True(steps.isPlaying);
    }
}
