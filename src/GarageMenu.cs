using UnityEngine;

/// <summary>
/// The garage: shows the car numberCar of its list and hides the others.
/// </summary>
public class GarageMenu : MonoBehaviour {

  public int numberCar;
  public GameObject[] cars;

  public void ShowSelectCar() {
    for ( int i = 0; i < cars.Length; i++ )
      cars[i].SetActive( i == numberCar );
  }
}
