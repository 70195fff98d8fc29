/*
 * Extends the stock user service with lookups that return the lighter IdentitySampleUserDto, reads
 * and writes of one named extra property, and narrow updates for name, phone number and
 * organization-unit membership. GetSimpleUserAsync is overloaded on Guid and string, so a call
 * with a string argument binds to the filter version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Identity;

public interface IIdentityUserAppService : Volo.Abp.Identity.IIdentityUserAppService
{
    Task<IdentitySampleUserDto> GetSimpleUserAsync(System.Guid id);

    Task<string> GetUserExtraPropertyAsync(System.Guid id, string prop);

    Task<IdentitySampleUserDto> GetSimpleUserByUserNameAsync(string userName);
    Task<IdentitySampleUserDto> GetSimpleUserByEmailAsync(string email);
    Task<IdentitySampleUserDto> GetSimpleUserByPhoneNumberAsync(string phoneNumber);

    Task<IdentitySampleUserDto> GetSimpleUserAsync(string filter);

    /// <summary>
    /// Returns a list, unlike the single-result lookups above.
    /// </summary>
    Task<List<IdentitySampleUserDto>> SearchSimpleUserAsync(string filter);


    Task SetOrganizationUnitsAsync(System.Guid id, IdentityUserOrganizationUnitUpdateDto input);

    Task<Volo.Abp.Identity.IdentityUserDto> UpdateNameAsync(System.Guid id, string name);

    Task<Volo.Abp.Identity.IdentityUserDto> UpdatePhoneNumberAsync(System.Guid id, string phoneNumber);

    Task<Volo.Abp.Identity.IdentityUserDto> UpdateUserExtraPropertyAsync(System.Guid id, UpdateUserExtraPropertyDto input);
}
