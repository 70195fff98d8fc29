/*
 * A security log entry as returned to callers: user, identity, action and creation time.
 */
using System;

namespace IxvoLio.Abp.Identity;

public class IdentitySecurityLogDto
{
    public Guid Id { get; set; }

    public Guid? UserId { get; set; }

    public string UserName { get; set; }

    public string Identity { get; set; }

    public string Action { get; set; }

    public DateTime CreationTime { get; set; }
}
