/*
 * Defines a Unity asset that holds an array of serializable entries, each carrying one sprite.
 */
using UnityEngine;

namespace Animals
{
    [CreateAssetMenu]
    public class CarsInfo : ScriptableObject
    {
        public CarInfo[] missionCar;
    }

    [System.Serializable]
    public class CarInfo
    {
        public Sprite carSprite;
    }

}
