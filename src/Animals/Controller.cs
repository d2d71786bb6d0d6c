/*
 * Base Unity component: Init stores the MainController singleton in a private field, and a public
 * list of dependency strings is kept beside it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public class Controller : MonoBehaviour
    {
        public virtual void Init()
        {
            master = MainController.instance;
        }

        public List<string> dependencies;
        private MainController master;
    }
}
