using System;
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Identity;

public class IdentitySecurityLogListDto : PagedAndSortedResultRequestDto
{
    public Guid? UserId { get; set; }

    /// <summary>
    /// Protected setters keep Identity and Action from being set from outside the class.
    /// </summary>
    public string Identity { get; protected set; }

    public string Action { get; protected set; }

    /// <summary>
    /// Both bounds default to null, leaving that side of the range open.
    /// </summary>
    public DateTime? StartOn { get; set; } = null;

    public DateTime? EndOn { get; set; } = null;
}
