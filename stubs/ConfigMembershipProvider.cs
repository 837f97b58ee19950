// Stand-in sign-in service: the users are web.config's <credentials>, each keyed by a Guid made from the name.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

public class ConfigMembershipProvider : SqlMembershipProvider
{
    public override bool ValidateUser(string username, string password)
    {
        return FormsAuthentication.Authenticate(username, password);
    }

    /// <summary>
    /// Unknown names still get a user here; SqlMembershipProvider gives null.
    /// </summary>
    public override MembershipUser GetUser(string username, bool userIsOnline)
    {
        Guid key = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(username)));
        return new MembershipUser(Name, username, key, null, null, null, true, false, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now);
    }
}
