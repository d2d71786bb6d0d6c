using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// An animal of the animal screen: a click chooses it and leads on to the modes.
    /// </summary>
    public class ButtonAnimal : MonoBehaviour
    {
        public AnimalController.EntityTypes buttonAnimal;
        public Button btn;
        public GameObject lockImg;
        public GameObject fullObject;

        void Awake()
        {
            btn.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            MainController.instance.GetController<DataController>().currentAnimal = buttonAnimal;
            MainController.instance.GetController<GUIController>().showScreen<ScreenSelectMode>();
        }
    }
}
