using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// The save: which locations the game offers, the animals of each and how many missions it
    /// has, set in the scene, plus the mission progress kept in PlayerPrefs. The choice made in the
    /// menu is static, so the level scene reads what the menu scene set.
    /// </summary>
    public class DataController : Controller
    {
        public enum mode
        {
            MISSION,
            SURVIVLE
        }

        public enum location
        {
            FANTAZY,
            HILLS,
            SAVANNA
        }

        public List<LocationData> locations = new List<LocationData>();

        static AnimalController.EntityTypes chosenAnimal;
        static location chosenLocation;
        static mode chosenPlayMode;
        static int chosenMission;

        public AnimalController.EntityTypes currentAnimal
        {
            get { return chosenAnimal; }
            set { chosenAnimal = value; }
        }

        public location currentLocation
        {
            get { return chosenLocation; }
            set { chosenLocation = value; }
        }

        public mode currentPlayMode
        {
            get { return chosenPlayMode; }
            set { chosenPlayMode = value; }
        }

        public int currentMission
        {
            get { return chosenMission; }
            set { chosenMission = value; }
        }

        int _levelUnloced;
        /// <summary>
        /// The highest mission unlocked for the current animal, location and mode; a set saves it.
        /// </summary>
        public int levelUnloced
        {
            get { return _levelUnloced; }
            set
            {
                _levelUnloced = value;
                PlayerPrefs.SetInt(ProgressKey(), value);
            }
        }

        public override void Init()
        {
            base.Init();
            Load(currentAnimal, currentLocation, currentPlayMode);
        }

        public void Load(AnimalController.EntityTypes animal, location location, mode mode)
        {
            currentAnimal = animal;
            currentLocation = location;
            currentPlayMode = mode;
            _levelUnloced = PlayerPrefs.GetInt(ProgressKey(), 0);
        }

        string ProgressKey()
        {
            return "mission_" + currentAnimal + "_" + currentLocation + "_" + currentPlayMode;
        }

        public bool dataContainsLocation(location location)
        {
            return locations.Exists(l => l.location == location);
        }

        public bool dataContainsLocation(location location, AnimalController.EntityTypes animal)
        {
            return locations.Exists(l => l.location == location && l.animals.Contains(animal));
        }

        /// <summary>
        /// Missions are numbered from 0 in the current location.
        /// </summary>
        public bool dataContainsMission(int mission)
        {
            return locations.Exists(l => l.location == currentLocation && mission < l.missions);
        }
    }

    [System.Serializable]
    public class LocationData
    {
        public DataController.location location;
        public List<AnimalController.EntityTypes> animals = new List<AnimalController.EntityTypes>();
        public int missions;
    }
}
