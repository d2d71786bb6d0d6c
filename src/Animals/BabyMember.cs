/*
 * Marker type that BabyLeader adds to each child it spawns.
 */
namespace Animals
{
    public class BabyMember : SquadMember
    {

    }
}
