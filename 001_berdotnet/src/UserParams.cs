/*
 * Groups a kruser_ber record with a userjogok list, which starts null, and an altparam string;
 * AdminAuth holds a usernev and password pair, both starting empty.
 */
using System.Collections.Generic;

namespace berdotnet
{
    public class UserParams
    {
        public kruser_ber User = new kruser_ber();
        public List<UserJog> userjogok = null;
        public string altparam = string.Empty;
    }

    public class AdminAuth
    {
        public string usernev = string.Empty;
        public string password = string.Empty;
    }
}
