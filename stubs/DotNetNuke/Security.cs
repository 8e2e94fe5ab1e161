// Stand-in for DotNetNuke (DNN): the portal's roles and the current user's membership, from the stand-in host's tables.
using System.Collections;
using System.Data;
using DotNetNuke.Data;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security.Roles
{
    public class RoleInfo
    {
        public int RoleID { get; set; }
        public int PortalID { get; set; }
        public string RoleName { get; set; }

        internal static RoleInfo FromRow(DataRow row)
        {
            return new RoleInfo { RoleID = (int)row["RoleID"], PortalID = (int)row["PortalID"], RoleName = (string)row["RoleName"] };
        }
    }

    public class RoleController
    {
        public ArrayList GetPortalRoles(int portalId)
        {
            ArrayList roles = new ArrayList();
            foreach (DataRow row in HostData.Execute("GetPortalRoles", portalId).Rows)
            {
                roles.Add(RoleInfo.FromRow(row));
            }
            return roles;
        }

        public RoleInfo GetRole(int roleId, int portalId)
        {
            DataTable roles = HostData.Execute("GetRole", roleId, portalId);
            return roles.Rows.Count == 0 ? null : RoleInfo.FromRow(roles.Rows[0]);
        }
    }
}

namespace DotNetNuke.Security
{
    public class PortalSecurity
    {
        /// <summary>Whether the current user is in the role; a superuser is in every role</summary>
        public static bool IsInRole(string role)
        {
            UserInfo user = UserController.GetCurrentUserInfo();
            if (user.IsSuperUser)
            {
                return true;
            }
            // An anonymous user (UserID below 0) gets false here for every role, unlike DNN, where
            // the Unauthenticated Users and All Users roles include anonymous visitors.
            return user.UserID >= 0 && HostData.Execute("GetUserRole", user.UserID, role).Rows.Count > 0;
        }
    }
}
