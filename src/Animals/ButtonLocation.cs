using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// A location of the location screen: a click chooses it and leads on to the animals.
    /// </summary>
    public class ButtonLocation : MonoBehaviour
    {
        public DataController.location buttonLocation;
        public Button btn;
        public GameObject lockImg;

        void Awake()
        {
            btn.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            MainController.instance.GetController<DataController>().currentLocation = buttonLocation;
            MainController.instance.GetController<GUIController>().showScreen<ScreenSelectAnimal>();
        }
    }
}
