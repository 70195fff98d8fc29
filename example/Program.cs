/*
 * Starts the identity application module, then exercises it end to end: it defines and prints the
 * identity permissions, builds a three-level unit tree, assigns a user to a unit, looks the user
 * up by role, and lists one user's security logs. Every service comes from the application's
 * container through Get, and all of them share the repository that module registers, so the data
 * written in each step is visible to the later ones.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using IxvoLio.Abp.Identity;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;

using var application = await AbpApplicationFactory.CreateAsync<IxvoLioAbpIdentityApplicationModule>();
await application.InitializeAsync();
T Get<T>() => application.ServiceProvider.GetRequiredService<T>();

var permissions = new PermissionDefinitionContext();
// The group must exist before the second provider runs, because that provider looks the group up
// and throws when it is missing.
Get<IdentityPermissionDefinitionProvider>().Define(permissions);
Get<IxvoLioIdentityPermissionDefinitionProvider>().Define(permissions);
// Flattens two levels, each top permission followed by its own children; anything deeper is not
// printed.
foreach (var permission in permissions.GetGroup(IdentityPermissions.GroupName).Children.SelectMany(p => p.Children.Prepend(p)))
{
    // DisplayName.Name is the localization key, not translated text.
    Console.WriteLine($"{permission.Name} ({permission.DisplayName.Name})");
}

var units = Get<IOrganizationUnitAppService>();
var root = await units.CreateAsync(new() { DisplayName = "Head office", Leader = Guid.NewGuid() });
var sales = await units.CreateAsync(new() { DisplayName = "Sales", ParentId = root.Id });
await units.CreateAsync(new() { DisplayName = "Sales east", ParentId = sales.Id });
// The tree codes are 00001, 00001.00001 and 00001.00001.00001, so the loop prints one direct child
// and then two descendants.
foreach (var recursive in new[] { false, true })
{
    var children = await units.FindChildrenAsync(new() { Id = root.Id, Recursive = recursive });
    Console.WriteLine($"{root.Code}, recursive {recursive}: {string.Join(", ", children.Items.Select(u => u.Code))}");
}

var alice = new IdentityUser { Id = Guid.NewGuid(), UserName = "alice", RoleIds = [Guid.NewGuid()] };
// Inserted straight into the repository, since none of these services creates users.
await Get<IRepository<IdentityUser, Guid>>().InsertAsync(alice);
// Fully qualified because Volo.Abp.Identity declares interfaces of the same names.
var users = Get<IxvoLio.Abp.Identity.IIdentityUserAppService>();
await users.SetOrganizationUnitsAsync(alice.Id, new() { OrganizationUnitIds = [sales.Id] });
// Single fails unless exactly one user holds the role; here alice is the only user who does.
var members = await Get<IxvoLio.Abp.Identity.IIdentityRoleAppService>().GetSimpleUsersAsync(alice.RoleIds[0]);
Console.WriteLine($"{(await users.GetSimpleUserByUserNameAsync("alice")).Id} in {sales.Code}, role of {members.Single().UserName}");

foreach (var user in new[] { alice.Id, Guid.NewGuid(), alice.Id })
{
    // The middle entry belongs to another user, so alice ends up with two logs.
    await Get<IRepository<IdentitySecurityLog, Guid>>().InsertAsync(new() { Id = Guid.NewGuid(), UserId = user, CreationTime = DateTime.Now });
}
// The current-user service takes alice's id from this NameIdentifier claim.
Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, alice.Id.ToString())]));
var mine = await Get<IIdentitySecurityLogAppService>().MyListAsync(new());
Console.WriteLine($"alice's logs: {string.Join(", ", mine.Items.Select(l => l.CreationTime.TimeOfDay))}");
