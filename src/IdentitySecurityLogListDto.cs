/*
 * Security-log query filter with an optional user, identity, action and a StartOn to EndOn time
 * window, and with paging and sorting inherited.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Identity;

public class IdentitySecurityLogListDto : PagedAndSortedResultRequestDto
{
    public Guid? UserId { get; set; }

    public string Identity { get; set; }

    public string Action { get; set; }

    public DateTime? StartOn { get; set; } = null;

    public DateTime? EndOn { get; set; } = null;
}
