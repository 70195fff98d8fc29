/*
 * Registers organization-unit permissions inside the existing Identity permission group. It adds a
 * parent permission with Create, Update, Delete, ManageRoles and ManageUsers children, each
 * labelled through an IdentityResource localization key.
 */
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Identity;
using Volo.Abp.Identity.Localization;
using Volo.Abp.Localization;

namespace IxvoLio.Abp.Identity;

public class IxvoLioIdentityPermissionDefinitionProvider : PermissionDefinitionProvider
{
    public override void Define(IPermissionDefinitionContext context)
    {
        // Reuses the group defined by the ABP Identity module instead of creating one, so that
        // group must already be registered when this runs.
        var identityGroup = context.GetGroup(IdentityPermissions.GroupName);

        var organizationUnits = identityGroup.AddPermission(IxvoLioIdentityPermissions.OrganizationUnits.Default,
            L("Permission:OrganizationUnitManagement"));
        organizationUnits.AddChild(IxvoLioIdentityPermissions.OrganizationUnits.Create, L("Permission:Create"));
        // The Update permission is shown with the Edit label.
        organizationUnits.AddChild(IxvoLioIdentityPermissions.OrganizationUnits.Update, L("Permission:Edit"));
        organizationUnits.AddChild(IxvoLioIdentityPermissions.OrganizationUnits.Delete, L("Permission:Delete"));
        organizationUnits.AddChild(IxvoLioIdentityPermissions.OrganizationUnits.ManageRoles, L("Permission:ManageRoles"));
        organizationUnits.AddChild(IxvoLioIdentityPermissions.OrganizationUnits.ManageUsers, L("Permission:ManageUsers"));
    }

    private static LocalizableString L(string name)
    {
        return LocalizableString.Create<IdentityResource>(name);
    }
}
