/*
 * Update input for an organization unit; unlike the create input, DisplayName carries no Required
 * or length attribute.
 */
using System;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectExtending;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitUpdateDto : ExtensibleObject
{
    public string DisplayName { get; set; }

    public virtual Guid? Leader { get; set; }

    public virtual Guid? Secretary { get; set; }
}
