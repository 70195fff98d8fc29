/*
 * Permission name constants in which each child name is Default plus a suffix; for example, Create
 * becomes the Identity group name followed by .OrganizationUnits.Create.
 */
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity;

public class IxvoLioIdentityPermissions
{
    public static class OrganizationUnits
    {
        public const string Default = IdentityPermissions.GroupName + ".OrganizationUnits";
        public const string Create = Default + ".Create";
        public const string Update = Default + ".Update";
        public const string Delete = Default + ".Delete";
        public const string ManageUsers = Default + ".ManageUsers";
        public const string ManageRoles = Default + ".ManageRoles";
    }
}
