// Stand-in for Unity's navigation module (UnityEngine.AI): not the engine. There is no navigation
// mesh; an agent walks straight toward its destination at its speed, after the scripts' Update.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshAgent : Behaviour
    {
        private bool _hasPath, _stopped;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 destination { get; private set; }
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        /// <summary>A path is found at once here, so none is ever pending.</summary>
        public bool pathPending => false;

        /// <summary>The straight distance left to the destination; 0 before any destination.</summary>
        public float remainingDistance => _hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            _hasPath = true;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        public void Stop() => _stopped = true;
        public void Resume() => _stopped = false;

        /// <summary>Stops at the stopping distance, or exactly on the destination when that is 0.</summary>
        internal override void Tick(float deltaTime)
        {
            if (!enabled || _stopped || !_hasPath) return;
            float left = remainingDistance - stoppingDistance;
            if (left <= 0) return;
            Vector3 position = transform.position;
            transform.position = left <= speed * deltaTime && stoppingDistance == 0
                ? destination
                : position + (destination - position).normalized * Mathf.Min(speed * deltaTime, left);
        }
    }
}
