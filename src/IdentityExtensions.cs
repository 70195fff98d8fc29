/*
 * Extension methods that store leader, main organization unit and secretary ids in the
 * extra-property dictionary of user and organization-unit DTOs. Each setter writes the id when it
 * is given one and removes the key on null, so a cleared value leaves no entry behind. Each getter
 * reads the same key back as a nullable Guid.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity
{
    public static class IdentityExtensions
    {
        public static void SetLeader(this IdentityUserDto user, Guid? leader)
        {
            if (leader != null)
            {
                user.SetProperty(ObjectExtensionNameConsts.Leader, leader);
            }
            else
            {
                user.RemoveProperty(ObjectExtensionNameConsts.Leader);
            }
        }

        public static Guid? GetLeader(this IdentityUserDto user)
        {
            // Yields null when the key is absent, which is the state the setter leaves after
            // clearing.
            return user.GetProperty<Guid?>(ObjectExtensionNameConsts.Leader);
        }

        public static void SetMainOrganizationUnit(this IdentityUserDto user, Guid? mainOrganizationUnit)
        {
            if (mainOrganizationUnit != null)
            {
                user.SetProperty(ObjectExtensionNameConsts.MainOrganizationUnit, mainOrganizationUnit);
            }
            else
            {
                user.RemoveProperty(ObjectExtensionNameConsts.MainOrganizationUnit);
            }
        }

        public static Guid? GetMainOrganizationUnit(this IdentityUserDto user)
        {
            return user.GetProperty<Guid?>(ObjectExtensionNameConsts.MainOrganizationUnit);
        }

        /// <summary>
        /// Writes to the extra-property dictionary, not to the typed Leader property that
        /// OrganizationUnitDto also declares, so the two hold separate values.
        /// </summary>
        public static void SetLeader(this OrganizationUnitDto unit, Guid? leader)
        {
            if (leader != null)
            {
                unit.SetProperty(ObjectExtensionNameConsts.Leader, leader);
            }
            else
            {
                unit.RemoveProperty(ObjectExtensionNameConsts.Leader);
            }
        }

        public static Guid? GetLeader(this OrganizationUnitDto unit)
        {
            return unit.GetProperty<Guid?>(ObjectExtensionNameConsts.Leader);
        }

        /// <summary>
        /// Follows the same pattern as SetLeader: a null secretary removes the key instead of
        /// storing null.
        /// </summary>
        public static void SetSecretary(this OrganizationUnitDto unit, Guid? secretary)
        {
            if (secretary != null)
            {
                unit.SetProperty(ObjectExtensionNameConsts.Secretary, secretary);
            }
            else
            {
                unit.RemoveProperty(ObjectExtensionNameConsts.Secretary);
            }
        }

        public static Guid? GetSecretary(this OrganizationUnitDto unit)
        {
            return unit.GetProperty<Guid?>(ObjectExtensionNameConsts.Secretary);
        }
    }
}
