/*
 * Marker type for recruited adults; BabyLeader accepts NPCs carrying it as parents.
 */
namespace Animals
{
    public class FamilyMember : SquadMember
    {

    }
}
