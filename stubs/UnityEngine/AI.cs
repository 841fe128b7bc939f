// Stand-in for UnityEngine.AI's NavMeshAgent: no navmesh, it walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3? destination;
        public float speed { get; set; } = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination.HasValue)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }
}
