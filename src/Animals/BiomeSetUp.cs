using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// A biome zone: only these animal types spawn on it.
    /// </summary>
    public class BiomeSetUp : MonoBehaviour
    {
        public List<AnimalController.EntityTypes> allowedTypes = new List<AnimalController.EntityTypes>();
    }
}
