using System.Collections.Generic;
using UnityEngine;

namespace calvolor.services
{
    /// <summary>
    /// Singleton that survives scene loads and drives every child Service each frame.
    /// </summary>
    public class ServiceManager : MonoBehaviour
    {
        private static ServiceManager _instance;


        /*
         * Awake launched multiple times if we will call SceneManager.LoadScene more than one time from different scenes 
         * (even if it is same scene).
         */
        private void Awake()
        {
            if (_instance)
            {
                // Destroys only this component, not its GameObject, so a duplicate's children stay
                // in the scene.
                DestroyImmediate(this); // destroy if already exists
                return;
            }
            _instance = this; // первый и единственный раз приравниваем _instance
            // Must follow the _instance check so only the first copy is kept across scene loads.
            DontDestroyOnLoad(gameObject);
            ActivateServices();
        }


        private void ActivateServices()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }


        private void Update()
        {
            // Re-fetched every frame so services added or removed at runtime are picked up;
            // inactive children are skipped.
            List<Service> services = new List<Service>(GetComponentsInChildren<Service>());
            foreach (Service service in services)
            {
                service.Execute(); // каждый сервис исполняем
            }
        }


        public T GetService<T>() where T : Service /* where устанавливает ограничение на тип */
        {
            // Returns the first active child of type T, or null if none.
            return GetComponentInChildren<T>();
        }


        /// <summary>
        /// Null until the first ServiceManager has run Awake.
        /// </summary>
        public static ServiceManager GetInstance()
        {
            return _instance;
        }
    }
}
