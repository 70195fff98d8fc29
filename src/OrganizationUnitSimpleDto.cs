/*
 * Lightweight organization-unit view without audit fields, leader, secretary or extra properties.
 */
using System;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitSimpleDto
{
    public Guid? ParentId { get; set; }

    public Guid Id { get; set; }

    public string Code { get; set; }

    public string DisplayName { get; set; }
}
