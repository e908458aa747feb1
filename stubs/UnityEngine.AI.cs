// Stand-in for Unity's UnityEngine.AI, so that the game's scripts run without Unity: an agent walks
// straight to its destination on the floor, with no navigation mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Step()
        {
            if (destination == null) return;
            Vector3 next = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
            velocity = (next - transform.position) / Time.deltaTime;
            transform.position = next;
        }
    }
}
