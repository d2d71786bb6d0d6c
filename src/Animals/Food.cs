/*
 * Marks an object as edible. It holds its food type and a list of parameter amounts that an eater
 * adds to its stats, with an option to keep the source after eating. Corpses with isDesapear set
 * remove themselves desapearTime seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{

    [RequireComponent(typeof(DmgTaker))]
    public class Food : MonoBehaviour
    {

        DmgTaker hp;
        public enum Parameter
        {
            HP = 0,
            Hunger = 1,
            Thrust = 2,
        }

        public enum FoodType
        {
            Meat = 0,
            Carrot = 1,
            Fish = 2,
            Water = 3,
            Plant = 4,
            Flower = 5,
            Mushroom = 6,
            Cabbage = 7,
            Flour_sack = 8,
            Barel_water = 9,
            Pie = 10
        }

        public FoodType currentFoodType;
        /// <summary>
        /// Each entry adds its amount to one stat when eaten; RestoreParameters applies every
        /// entry, so entries for the same stat stack.
        /// </summary>
        public List<RestoreData> paramsToRestore;

        public bool foodEndless;

        [Header("For corpses")]

        public bool isDesapear;

        public float desapearTime = 5;

        // Use this for initialization
        void Start()
        {
            if(isDesapear)
            {
                StartCoroutine(cr_Destroy());
            }
        }

        IEnumerator cr_Destroy()
        {
            yield return new WaitForSeconds(desapearTime);

            Destroy(gameObject);
        }
    }

    [System.Serializable]
    public class RestoreData
    {
        public Food.Parameter par;
        public int amount;
    }

}
