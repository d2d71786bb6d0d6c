using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// The scene's entry point: finds the scene's controllers when it wakes and inits each one
    /// once, the controllers named in its dependencies first.
    /// </summary>
    public class MainController : MonoBehaviour
    {
        public static MainController instance;

        List<Controller> controllers = new List<Controller>();
        List<Controller> initedControllers = new List<Controller>();

        void Awake()
        {
            instance = this;
            controllers.AddRange(FindObjectsOfType<Controller>());
            foreach (Controller controller in controllers)
            {
                InitController(controller);
            }
        }

        void InitController(Controller controller)
        {
            if (initedControllers.Contains(controller))
            {
                return;
            }
            initedControllers.Add(controller);
            if (controller.dependencies != null)
            {
                foreach (string dependency in controller.dependencies)
                {
                    Controller vDependency = controllers.Find(c => c.GetType().Name == dependency);
                    if (vDependency != null)
                    {
                        InitController(vDependency);
                    }
                }
            }
            controller.Init();
        }

        /// <summary>
        /// The scene's controller of type T, or null when the scene has none.
        /// </summary>
        public T GetController<T>() where T : Controller
        {
            foreach (Controller controller in controllers)
            {
                if (controller is T)
                {
                    return (T)controller;
                }
            }
            return null;
        }
    }
}
