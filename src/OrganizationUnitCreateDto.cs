/*
 * Input for creating an organization unit, with optional parent, leader and secretary ids and
 * extensible extra properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectExtending;
using Volo.Abp.Validation;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitCreateDto : ExtensibleObject
{
    [Required]
    [DynamicStringLength(typeof(OrganizationUnitConsts), nameof(OrganizationUnitConsts.MaxDisplayNameLength))]
    public string DisplayName { get; set; }

    public Guid? ParentId { get; set; }

    public virtual Guid? Leader { get; set; }

    public virtual Guid? Secretary { get; set; }
}
