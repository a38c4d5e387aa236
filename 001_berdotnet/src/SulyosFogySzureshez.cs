/*
 * Holds an employee code with a nullable sfogy_tol–sfogy_ig period used for filtering.
 */
using System;

namespace berdotnet
{
    public class SulyosFogySzureshez
    {
        public int dolg_kod;
        public DateTime? sfogy_tol;
        public DateTime? sfogy_ig;
    }
}
