using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the zombies killed; once zombieToKill are dead the level is passed and saved, so the
/// menu opens the next one.
/// </summary>
public class TaskController : MonoBehaviour {

  public int counterOfDeadZombie;
  public int zombieToKill;
  public Text counterText;
  public GameObject levelComplete;

  public void UpdateCounterOfZombie() {
    counterText.text = counterOfDeadZombie + "/" + zombieToKill;
  }

  public void KilledEnoughZombie() {
    if ( counterOfDeadZombie < zombieToKill || levelComplete.activeSelf )
      return;

    if ( PlayerData.GameRegime == GameRegime.Story )
      PlayerData.highestLevelStory = Mathf.Max( PlayerData.highestLevelStory, PlayerData.missionLevel + 1 );
    else
      PlayerData.highestLevelCareer = Mathf.Max( PlayerData.highestLevelCareer, PlayerData.missionLevel + 1 );
    PlayerData.instance.SaveData();
    levelComplete.SetActive( true );
  }
}
