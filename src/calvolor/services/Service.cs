using UnityEngine;

namespace calvolor.services
{
    /// <summary>
    /// Base of the services that ServiceManager keeps as its children and drives each frame.
    /// </summary>
    public class Service : MonoBehaviour
    {
        /// <summary>
        /// The service's work for the frame; called by ServiceManager.Update.
        /// </summary>
        public virtual void Execute()
        {
        }
    }
}
