/*
 * Looks up, searches and edits identity users through one repository. The single-user lookups
 * share one predicate helper: it returns the first match or throws EntityNotFoundException without
 * an id. The search helper is static and internal so the role service can reuse it. Every update
 * fetches the user by id, applies a delegate to it in place, and maps the changed entity to
 * IdentityUserDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;

namespace IxvoLio.Abp.Identity;

public class IdentityUserAppService(IRepository<IdentityUser, Guid> userRepository) : ApplicationService, IIdentityUserAppService
{
    public async Task<IdentitySampleUserDto> GetSimpleUserAsync(Guid id) => Map<IdentitySampleUserDto>(await userRepository.GetAsync(id));

    /// <summary>
    /// Gives the default when the key is absent; the tests expect a stored Guid to come back as its
    /// string form.
    /// </summary>
    public async Task<string> GetUserExtraPropertyAsync(Guid id, string prop) =>
        (await userRepository.GetAsync(id)).GetProperty<string>(prop);

    public Task<IdentitySampleUserDto> GetSimpleUserByUserNameAsync(string userName) =>
        GetSimpleUserAsync(u => u.UserName == userName);

    public Task<IdentitySampleUserDto> GetSimpleUserByEmailAsync(string email) => GetSimpleUserAsync(u => u.Email == email);

    public Task<IdentitySampleUserDto> GetSimpleUserByPhoneNumberAsync(string phoneNumber) =>
        GetSimpleUserAsync(u => u.PhoneNumber == phoneNumber);

    /// <summary>
    /// Matches exactly on user name, email or phone number; if several users match, the first one
    /// the query yields wins.
    /// </summary>
    public Task<IdentitySampleUserDto> GetSimpleUserAsync(string filter) =>
        GetSimpleUserAsync(u => u.UserName == filter || u.Email == filter || u.PhoneNumber == filter);

    public async Task<List<IdentitySampleUserDto>> SearchSimpleUserAsync(string filter) =>
        Search(await userRepository.GetQueryableAsync(), filter).Select(Map<IdentitySampleUserDto>).ToList();

    public async Task SetOrganizationUnitsAsync(Guid id, IdentityUserOrganizationUnitUpdateDto input)
    {
        // Passing true checks every validation attribute, not only Required.
        Validator.ValidateObject(input, new ValidationContext(input), true);
        // Replaces the user's units with a copy of the input ids rather than merging them.
        await UpdateAsync(id, user => user.OrganizationUnitIds = input.OrganizationUnitIds.ToList());
    }

    public Task<IdentityUserDto> UpdateNameAsync(Guid id, string name) => UpdateAsync(id, user => user.Name = name);

    public Task<IdentityUserDto> UpdatePhoneNumberAsync(Guid id, string phoneNumber) =>
        UpdateAsync(id, user => user.PhoneNumber = phoneNumber);

    public Task<IdentityUserDto> UpdateUserExtraPropertyAsync(Guid id, UpdateUserExtraPropertyDto input) =>
        UpdateAsync(id, user => user.SetProperty(input.Prop, input.Data));

    /// <summary>
    /// A null or empty filter returns every user. Otherwise a user matches when the filter is a
    /// substring of any non-null field among name, user name, email and phone; "al" matches alice
    /// and albert but not carol.
    /// </summary>
    internal static IQueryable<IdentityUser> Search(IQueryable<IdentityUser> users, string filter) =>
        users.WhereIf(!string.IsNullOrEmpty(filter),
            u => new[] { u.UserName, u.Name, u.Email, u.PhoneNumber }.Any(value => value != null && value.Contains(filter)));

    private async Task<IdentitySampleUserDto> GetSimpleUserAsync(Expression<Func<IdentityUser, bool>> predicate) =>
        Map<IdentitySampleUserDto>((await userRepository.GetQueryableAsync()).FirstOrDefault(predicate)
                    ?? throw new EntityNotFoundException(typeof(IdentityUser)));

    private async Task<IdentityUserDto> UpdateAsync(Guid id, Action<IdentityUser> change)
    {
        var user = await userRepository.GetAsync(id);
        change(user);
        return Map<IdentityUserDto>(user);
    }
}
