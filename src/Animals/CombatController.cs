/*
 * Shared registry: each DmgDealer adds itself on Start and reads dmgTakers.
 */
using System.Collections.Generic;

namespace Animals
{
    public class CombatController : Controller 
    {
        public List<DmgDealer> dmgDealers = new List<DmgDealer>();
        public List<DmgTaker> dmgTakers = new List<DmgTaker>();
    }
}
