/*
 * A component with no logic that holds a list of decoration kinds for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Класс управляющий декором
    /// </summary>
    public class Decoration : MonoBehaviour
    {
        /// <summary>
        /// Перечень декорации (касательно префаба)
        /// </summary>
        public enum TypeOfDecoration
        {
            Object = 0,
            Trafficlight = 1,
            Fence = 2,
            Graveyard = 3,
            Tree = 4,
            Bush = 5,
            Trash = 6,
            Hydrant = 7,
            Bench = 8,
            PoliceCar = 9,
            Bus = 10,
            Tank = 11,
            AmbulanceCar = 12,
            DestroyableTree = 13,
        }

        /// <summary>
        /// Unity stores enum fields by their numeric value, so the explicit numbers above must stay
        /// fixed or saved lists change meaning.
        /// </summary>
        public List<TypeOfDecoration> decorationsArray = new List<TypeOfDecoration>();

    }
}
