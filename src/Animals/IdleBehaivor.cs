using UnityEngine;
/// <summary>
/// Класс позволяющий делать точки неподвижной атаки (например, капибара может нападать на эти точки)
/// </summary>
namespace Animals
{
    /// <summary>
    /// A fixed waypoint that NPCs head to. It is removed once the NPC that targets it arrives.
    /// </summary>
    [RequireComponent(typeof(SphereCollider))]
    public class IdleBehaivor : MonoBehaviour
    {

        SphereCollider col;
        // Use this for initialization
        void Start()
        {
            col = GetComponent<SphereCollider>();
        }

        void OnTriggerEnter(Collider other)
        {
            NPC npc = other.GetComponent<NPC>();
            // Only the NPC whose current behaviour is this point triggers it, using its solid
            // collider.
            if (other.CompareTag("NPC") && npc != null && npc.currentBehaivor == this && !other.isTrigger)
            {
                other.GetComponent<NPC>().FindNextPoint();
                Destroy(gameObject);
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = new Color(0, 0, 1, 0.1f);
            Gizmos.DrawSphere(transform.position, GetComponent<SphereCollider>().radius);
        }
    }
}
