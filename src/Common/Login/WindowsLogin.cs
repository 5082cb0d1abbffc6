using System;
using System.Security.Principal;
using System.Threading.Tasks;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Login
{
    /// <summary>
    /// Windows account helpers for the login.
    /// </summary>
    public class WindowsLogin
    {
        /// <summary>
        /// Saves the user's security keys through the login facade.
        /// </summary>
        public static Task UpdateUserSecurityKeys(ILoginFacade facade, User user)
        {
            return facade.UpdateUserSecurityKeys(user);
        }

        /// <summary>
        /// Returns the SID of a "DOMAIN\user" account, e.g. "S-1-5-21-...", or null when the
        /// account cannot be mapped.
        /// </summary>
        public string GetSid(string userDomainName)
        {
            try
            {
                return new NTAccount(userDomainName).Translate(typeof(SecurityIdentifier)).Value;
            }
            catch (SystemException)
            {
                // IdentityNotMappedException for an unknown account; other system errors when no
                // account service answers.
                return null;
            }
        }
    }
}
