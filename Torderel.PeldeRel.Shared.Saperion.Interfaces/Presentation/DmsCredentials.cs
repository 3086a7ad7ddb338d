/*
 * The credentials entered in the DMS login dialog: user name and password.
 */
using System.Security;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{
    public class DmsCredentials
    {
        public string UserName { get; set; }

        public SecureString Password { get; set; }
    }
}
