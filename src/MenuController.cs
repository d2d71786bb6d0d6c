/*
 * Level-select menu. LoadLevel(int) stores the chosen level and OnSceneChonsen stores the scene
 * name, then unlocks level buttons from PlayerData progress for the current regime.
 * OnLevelButtonClick opens the garage; in Story mode it also fixes the car for the level.
 * StartGame writes the regime and level to PlayerData, saves, and loads the stored scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Ordinals matter here because they are cast to int for thisIsCar and the garage's numberCar, so
/// reordering members changes which car is picked.
/// </summary>
public enum CarType {
  Offroad1,
  PickUp1,
  Car1,
  Offroad2,
  PickUp2,
  Car2,
  Ambulance,
  Tracktor,
  Offroad3,
  PickUp3,
  Car3,
  Bulldozer,
  Hummer,
  Truck,
  MonsterTruck,
  Tank
}
public enum GameRegime {
  Story,
  Career
}
public class MenuController : MonoBehaviour {

  public static MenuController instance;

  public Sprite lvl_opened;
  public Sprite lvl_completed;
  public Sprite lvl_blocked;

  public Button[] lvl_buttons;
  public GameObject levelsContainer;
  public GameObject garage;

  public GameObject[] garageUI;

  public GarageMenu gm;

  public GameObject loadScreen;

  private int thisIsCar;
  private int currentLevel;
  public CarType carType;
  public GameRegime gameRegime;
  public string levelName = string.Empty;

  private void Awake() {
    instance = this;
  }

  /// <summary>
  /// Copies the current car's ordinal to the garage menu before asking it to show that car.
  /// </summary>
  private void ForGarage() {
    gm.numberCar = (int) carType;
    gm.ShowSelectCar();
  }

  public int getThisCar() {
    return thisIsCar;
  }

  public void OnLevelButtonClick() {
    if ( gameRegime == GameRegime.Story ) {
      // Levels outside 1 to 27 fall to the default case and keep the previously set car.
      switch ( currentLevel ) {
        case 1: SetCarType( CarType.PickUp1 ); break;
        case 2: SetCarType( CarType.PickUp1 ); break;
        case 3: SetCarType( CarType.PickUp1 ); break;
        case 4: SetCarType( CarType.Hummer ); break;
        case 5: SetCarType( CarType.Hummer ); break;
        case 6: SetCarType( CarType.Hummer ); break;
        case 7: SetCarType( CarType.Offroad1 ); break;
        case 8: SetCarType( CarType.Car1 ); break;
        case 9: SetCarType( CarType.Car1 ); break;
        case 10: SetCarType( CarType.Car2 ); break;
        case 11: SetCarType( CarType.Car2 ); break;
        case 12: SetCarType( CarType.Car2 ); break;
        case 13: SetCarType( CarType.Truck ); break;
        case 14: SetCarType( CarType.Offroad1 ); break;
        case 15: SetCarType( CarType.Offroad1 ); break;
        case 16: SetCarType( CarType.PickUp2 ); break;
        case 17: SetCarType( CarType.PickUp2 ); break;
        case 18: SetCarType( CarType.PickUp2 ); break;
        case 19: SetCarType( CarType.Hummer ); break;
        case 20: SetCarType( CarType.Car3 ); break;
        case 21: SetCarType( CarType.Car3 ); break;
        case 22: SetCarType( CarType.Hummer ); break;
        case 23: SetCarType( CarType.Hummer ); break;
        case 24: SetCarType( CarType.Hummer ); break;
        case 25: SetCarType( CarType.Offroad1 ); break;
        case 26: SetCarType( CarType.Truck ); break;
        case 27: SetCarType( CarType.Tank ); break;
        default: break;
      }
      // In Story mode the garage opens with its UI hidden, showing only the fixed car; Career mode
      // below shows the full garage UI for a free choice.
      garage.SetActive( true );

      foreach(var t in garageUI)
        t.SetActive( false );

      ForGarage();
    }
    else {
      garage.SetActive( true );

      foreach(var g in garageUI)
        g.SetActive( true );
    }

  }

  public void SetGameRegimeCareer()
  {
    gameRegime = GameRegime.Career;
    PlayerData.GameRegime = gameRegime;
  }
  public void SetGameRegimeStory()
  {
    gameRegime = GameRegime.Story;
    PlayerData.GameRegime = gameRegime;
  }

  private void Start() {
    PlayerData.instance.LoadData();
  }

  public void OnSceneChonsen(string sceneName)
  {
    levelName = sceneName;

    if (gameRegime == GameRegime.Story)
    {
      OpenLevelsStory();
    }
    else if (gameRegime == GameRegime.Career)
    {
      OpenLevelsCareer();
    }
  }

  public void OpenLevelsCareer() {
    int posLvl;

    // Debug builds unlock 27 buttons regardless of progress, so lvl_buttons needs at least 27
    // entries there.
    if(Debug.isDebugBuild) {
      posLvl = 27;
    }
    else {
      posLvl = PlayerData.highestLevelCareer;
    }

    // Unlocking a button enables it, hides its second child's image and shows its label.
    for (int i = 0; i < posLvl; i++) {
      lvl_buttons[i].interactable = true;
      lvl_buttons[i].gameObject.transform.GetChild( 1 ).GetComponent<Image>().enabled = false;
      lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
    }

    // A stored progress of 0 is raised to 1 so the index below is 0 rather than -1.
    if(PlayerData.highestLevelCareer - 1 < 0) {
      PlayerData.highestLevelCareer++;
    }

    // Marks the newest reachable level; with highestLevelCareer 3, buttons 0 to 2 are unlocked and
    // button 2 gets the opened sprite.
    lvl_buttons[PlayerData.highestLevelCareer - 1].interactable = true;
    lvl_buttons[PlayerData.highestLevelCareer - 1].GetComponent<Image>().sprite = lvl_opened;


    // The first button's label is always shown and its second child's image hidden, whatever the
    // progress.
    lvl_buttons[0].gameObject.transform.GetChild( 1 ).GetComponent<Image>().enabled = false;
    lvl_buttons[0].GetComponentInChildren<Text>().enabled = true;
  }

  public void OpenLevelsStory() {
    int posLvl;

    if (Debug.isDebugBuild)
    {
      posLvl = 27;
    }
    else
    {
      posLvl = PlayerData.highestLevelStory;
    }

    for (int i = 0; i < posLvl; i++)
    {
      lvl_buttons[i].interactable = true;
      lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
      lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
    }

    if (PlayerData.highestLevelStory - 1 < 0)
    {
      PlayerData.highestLevelStory++;
    }

    lvl_buttons[PlayerData.highestLevelStory - 1].interactable = true;
    lvl_buttons[PlayerData.highestLevelStory - 1].GetComponent<Image>().sprite = lvl_opened;


    lvl_buttons[0].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
    lvl_buttons[0].GetComponentInChildren<Text>().enabled = true;
  }

  public void SetCarType(CarType type) {
    carType = type;
    thisIsCar = (int) type;
  }

  /// <summary>
  /// Uses the level from LoadLevel(int) and the scene from OnSceneChonsen, so both must be set
  /// before this call.
  /// </summary>
  public void StartGame() {
    LoadLevel( currentLevel, levelName );
  }

  public void LoadLevel(int lvl) {
    currentLevel = lvl;
  }

  private void LoadLevel(int lvl, string scene) {
    loadScreen.SetActive(true);

    // Progress is saved before the scene loads, so the new scene can read the regime and mission
    // level.
    PlayerData.GameRegime = gameRegime;
    PlayerData.missionLevel = lvl;
    PlayerData.instance.SaveData();
    SceneManager.LoadScene( scene );
  }

  /// <summary>
  /// Available from the inspector context menu; wipes every PlayerPrefs key, not just this menu's.
  /// </summary>
  [ContextMenu("Clear")]
  public void ClearData() {
    PlayerPrefs.DeleteAll();
  }
}
