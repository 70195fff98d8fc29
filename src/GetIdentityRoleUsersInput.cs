/*
 * Paging and sorting request for a role's users, adding a free-text filter.
 */
using Volo.Abp.Application.Dtos;

namespace IxvoLio.Abp.Identity;

public class GetIdentityRoleUsersInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}
