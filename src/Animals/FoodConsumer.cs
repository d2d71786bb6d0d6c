/*
 * Lets the player's animal eat and drink nearby food. Update starts a scan every intervalTime
 * seconds. The scan picks the first suitable Food within foodEatRange and shows the eat or drink
 * button for it. OnClickEatFood then applies that food's amounts to the HP, hunger and thirst
 * components and, in mission mode, advances a matching TaskEat. currentFood is the state shared
 * between the scan and the click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{

    [RequireComponent(typeof(Player))]
    public class FoodConsumer : MonoBehaviour
    {

        public Thirst thirst;
        public Hunger hunger;
        public DmgTaker hp;
        public SphereCollider foodEatRange;

        public Button eatButton;
        public Button drinkButton;

        public Food currentFood;

        public bool inWaterZone;

        public float intervalTime;

        bool timeToCheck = true;

        public void Start()
        {
            // These lookups replace any values set in the inspector; a missing component leaves
            // null, and RestoreParameters then skips that stat.
            hp = GetComponent<DmgTaker>();
            hunger = GetComponent<Hunger>();
            thirst = GetComponent<Thirst>();
        }

        // Update is called once per frame
        void Update()
        {
            // timeToCheck goes false at the start of the coroutine and true only after its wait,
            // so at most one scan runs at a time.
            if (timeToCheck)
            {
                StartCoroutine(cr_CheckForFood());
            }
        }


        IEnumerator cr_CheckForFood()
        {
            Food tmpFood = currentFood;

            timeToCheck = false;
            // Uses the collider's radius as is, without the object's scale.
            Collider[] allColliders = Physics.OverlapSphere(foodEatRange.gameObject.transform.position, foodEatRange.radius);
            bool isFoodInZone = false;
            currentFood = null;
            foreach (Collider c in allColliders)
            {


                // Trigger colliders are ignored, and an empty foodFilter accepts every type. The
                // loop stops at the first match, so with several foods in range the pick follows
                // OverlapSphere's order.
                if (c.GetComponent<Food>() && !c.isTrigger && (foodFilter.Count == 0 ||
                    (foodFilter.Count != 0 && isHasFoodInFilter(c.GetComponent<Food>().currentFoodType))))
                {

                    currentFood = c.GetComponent<Food>();
                    isFoodInZone = true;
                    break;
                }
            }

            if (isFoodInZone)
            {
                // Hunger takes precedence: food that restores both shows only the eat button.
                // Buttons are only switched on here; they are hidden when nothing is in range.
                if (isRestoreFood(currentFood))
                {
                    if (eatButton)
                    {
                        eatButton.gameObject.SetActive(true);
                    }
                }
                else if (isRestoreWater(currentFood))
                {
                    if (drinkButton)
                    {
                        drinkButton.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (eatButton)
                {
                    eatButton.gameObject.SetActive(false);

                }
                if (drinkButton && !inWaterZone)
                {
                    drinkButton.gameObject.SetActive(false);
                }

            }

            // In a water zone with no food found, the previous food is kept so drinking can go on.
            if (inWaterZone && currentFood == null)
            {
                currentFood = tmpFood;
            }
            yield return new WaitForSeconds(intervalTime);
            timeToCheck = true;
        }

        #region Food filter
        public List<Food> foodFilter;

        /// <summary>
        /// Matches by the food type of the filter entries, not by the Food objects themselves.
        /// </summary>
        bool isHasFoodInFilter(Food.FoodType ft)
        {
            foreach(Food f in foodFilter)
            {
                if(f.currentFoodType == ft)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        public void OnClickEatFood()
        {
            // Does nothing if the last scan found nothing.
            if (currentFood) RestoreParameters(currentFood);
        }

        public bool isRestoreWater(Food food)
        {
            foreach (RestoreData rd in food.paramsToRestore)
            {
                if (rd.par == Food.Parameter.Thrust)
                {
                    return true;
                }
            }

            return false;
        }

        public bool isRestoreFood(Food food)
        {
            foreach (RestoreData rd in food.paramsToRestore)
            {
                if (rd.par == Food.Parameter.Hunger)
                {
                    return true;
                }
            }

            return false;
        }

        public void RestoreParameters(Food food)
        {
            List<RestoreData> datas = food.paramsToRestore;

            foreach (RestoreData rd in datas)
            {
                // Each entry is applied in list order, so two Hunger entries of 10 and 5 add 15.
                if (rd.par == Food.Parameter.HP && hp)
                {
                    hp.currentHP += rd.amount;
                }
                else if (rd.par == Food.Parameter.Hunger && hunger)
                {
                    hunger.currentValue += rd.amount;
                }
                else if (rd.par == Food.Parameter.Thrust && thirst)
                {
                    thirst.currentValue += rd.amount;
                }
            }
            // In mission mode, eating only counts when the current task is a TaskEat that lists
            // this food type.
            if (MainController.instance.GetController<DataController>().currentPlayMode == DataController.mode.MISSION)
            {
                Task t = MainController.instance
                    .GetController<MissionController>().currentMission.currentTask;
                if (t && (t as TaskEat) && (t as TaskEat).hasFoodType(food.currentFoodType))
                {
                    t.Progress();
                }
            }

            // Endless food stays in place and can be eaten again on the next click; other food is
            // destroyed.
            if (!food.foodEndless)
            {
                //destroy food
                Destroy(food.gameObject);
            }
        }
    }
}
