/*
 * Holds the car game's menu choice and level progress in static fields. The single instance copies
 * them from and to PlayerPrefs through LoadData and SaveData, and nothing is stored until SaveData
 * runs.
 */
using UnityEngine;

/// <summary>
/// The car levels' progress and the last choice of the menu, kept in PlayerPrefs.
/// </summary>
public class PlayerData {

  public static readonly PlayerData instance = new PlayerData();

  public static GameRegime GameRegime;
  public static int missionLevel;
  public static int highestLevelCareer;
  public static int highestLevelStory;

  public void LoadData() {
    // The saved int is cast back to GameRegime, so a missing key gives the member whose value is
    // 0.
    GameRegime = (GameRegime) PlayerPrefs.GetInt( "GameRegime", 0 );
    missionLevel = PlayerPrefs.GetInt( "missionLevel", 0 );
    highestLevelCareer = PlayerPrefs.GetInt( "highestLevelCareer", 0 );
    highestLevelStory = PlayerPrefs.GetInt( "highestLevelStory", 0 );
  }

  public void SaveData() {
    PlayerPrefs.SetInt( "GameRegime", (int) GameRegime );
    PlayerPrefs.SetInt( "missionLevel", missionLevel );
    PlayerPrefs.SetInt( "highestLevelCareer", highestLevelCareer );
    PlayerPrefs.SetInt( "highestLevelStory", highestLevelStory );
  }
}
