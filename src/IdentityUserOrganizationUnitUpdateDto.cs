/*
 * Request body for SetOrganizationUnitsAsync, in which the id array must be present.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IxvoLio.Abp.Identity;

public class IdentityUserOrganizationUnitUpdateDto
{
    [Required]
    public Guid[] OrganizationUnitIds { get; set; }
}
