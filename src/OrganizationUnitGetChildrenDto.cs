/*
 * Input of FindChildrenAsync: a required unit id and a Recursive flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitGetChildrenDto : IEntityDto<Guid>
{
    [Required]
    public Guid Id { get; set; }

    public bool Recursive { get; set; }
}
