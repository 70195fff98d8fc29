/*
 * Audited organization-unit output with parent id, code, display name, and typed leader and
 * secretary ids beside its extra properties.
 */
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Auditing;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity;

public class OrganizationUnitDto : ExtensibleAuditedEntityDto<Guid>
{
    public Guid? ParentId { get; set; }

    public string Code { get; set; }

    public string DisplayName { get; set; }

    public virtual Guid? Leader { get; set; }

    public virtual Guid? Secretary { get; set; }
}
