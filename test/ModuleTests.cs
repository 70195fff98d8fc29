/*
 * xUnit builds a new instance for each test, so each test gets its own freshly initialized
 * application. The constructor seeds three users, carol, alice and albert, all holding the role
 * with the empty Guid. The tests cover permission ordering, the leader and secretary helpers, unit
 * codes, child lookup and cascading delete, user extra properties, role-user search with paging,
 * and security-log filtering for all users and for the current user.
 */
using System;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using Xunit;

namespace IxvoLio.Abp.Identity.Tests;

public class ModuleTests
{
    private readonly IAbpApplicationWithInternalServiceProvider _application =
        AbpApplicationFactory.Create<IxvoLioAbpIdentityApplicationModule>();

    public ModuleTests()
    {
        _application.Initialize();
        foreach (var name in new[] { "carol", "alice", "albert" })
        {
            // A constructor cannot await, so it blocks on each insert.
            Get<IRepository<IdentityUser, Guid>>().InsertAsync(new() { Id = Guid.NewGuid(), UserName = name, RoleIds = [Guid.Empty] }).Wait();
        }
    }

    private T Get<T>() => _application.ServiceProvider.GetRequiredService<T>();

    [Fact]
    public void Permissions()
    {
        var context = new PermissionDefinitionContext();
        // Fails while the identity group does not exist yet.
        Assert.Throws<AbpException>(() => Get<IxvoLioIdentityPermissionDefinitionProvider>().Define(context));
        Get<IdentityPermissionDefinitionProvider>().Define(context);
        Get<IxvoLioIdentityPermissionDefinitionProvider>().Define(context);
        // All added permissions sit under one top permission, and each child points back to it as
        // Parent.
        var parent = Assert.Single(context.GetGroup(IdentityPermissions.GroupName).Children);
        Assert.All(parent.Children, c => Assert.Same(parent, c.Parent));
        Assert.Equal("AbpIdentity.OrganizationUnits.ManageUsers", parent.Children[4].Name);
    }

    [Fact]
    public void ExtraPropertyHelpers()
    {
        var unit = new OrganizationUnitDto();
        unit.SetSecretary(Guid.Empty);
        unit.SetLeader(Guid.Empty);
        // Setting null removes the leader key rather than storing null, which leaves only the
        // secretary key.
        unit.SetLeader(null);
        Assert.Equal((null, Guid.Empty), (unit.GetLeader(), unit.GetSecretary()));
        Assert.Equal([ObjectExtensionNameConsts.Secretary], unit.ExtraProperties.Keys);
    }

    [Fact]
    public async Task OrganizationUnits()
    {
        var units = Get<IOrganizationUnitAppService>();
        var root = await units.CreateAsync(new() { DisplayName = "Root", Leader = Guid.Empty });
        var child = await units.CreateAsync(new() { DisplayName = "Child", ParentId = root.Id });
        var grandchild = await units.CreateAsync(new() { DisplayName = "Grandchild", ParentId = child.Id });
        // Updating with empty input clears the stored leader, because the typed null Leader
        // overrides it.
        Assert.Equal((Guid.Empty, null), (root.GetLeader(), (await units.UpdateAsync(root.Id, new())).Leader));
        // Each level is the first child under its parent, so every segment of the code is 00001.
        Assert.Equal("00001.00001.00001", (await units.FindSimpleAsync(grandchild.Id)).Code);
        Assert.Single((await units.FindChildrenAsync(new() { Id = root.Id })).Items);
        // Recursive lookup also finds the grandchild by its code prefix.
        Assert.Equal(2, (await units.FindChildrenAsync(new() { Id = root.Id, Recursive = true })).Items.Count);
        await units.DeleteAsync(root.Id);
        // Deleting the root also removes its descendants.
        Assert.Null(await units.FindAsync(grandchild.Id));
    }

    [Fact]
    public async Task Users()
    {
        var users = Get<IIdentityUserAppService>();
        var alice = await users.GetSimpleUserByUserNameAsync("alice");
        var main = new UpdateUserExtraPropertyDto { Prop = ObjectExtensionNameConsts.MainOrganizationUnit, Data = Guid.Empty };
        // The Guid is stored as an object; read through the string lookup, it comes back converted
        // to text.
        Assert.Equal(Guid.Empty, (await users.UpdateUserExtraPropertyAsync(alice.Id, main)).GetMainOrganizationUnit());
        Assert.Equal(Guid.Empty.ToString(), await users.GetUserExtraPropertyAsync(alice.Id, main.Prop));
    }

    [Fact]
    public async Task RoleUsers()
    {
        // "al" matches albert and alice, and skipping the first by name leaves alice.
        var page = await Get<IIdentityRoleAppService>().GetUsersAsync(Guid.Empty, new() { Filter = "al", SkipCount = 1 });
        Assert.Equal("alice", Assert.Single(page.Items).UserName);
    }

    [Fact]
    public async Task SecurityLogs()
    {
        var logs = Get<IIdentitySecurityLogAppService>();
        for (var day = 1; day < 4; day++)
        {
            // Days 1 and 2 belong to the empty-Guid user; day 3 has no user.
            await Get<IRepository<IdentitySecurityLog, Guid>>().InsertAsync(
                new() { Id = Guid.NewGuid(), Action = $"{day}",
                    UserId = day < 3 ? Guid.Empty : null, CreationTime = new DateTime(2026, 1, day) });
        }
        var page = await logs.GetListAsync(new() { StartOn = new DateTime(2026, 1, 2), MaxResultCount = 1 });
        // StartOn is inclusive, so days 2 and 3 match. The first item on the page of one is day 3,
        // because the default order is newest first.
        Assert.Equal((2, 3), (page.TotalCount, (await logs.GetAsync(page.Items[0].Id)).CreationTime.Day));
        Assert.Single((await logs.GetListAsync(new() { Action = "1" })).Items);
        // Without a NameIdentifier claim there is no current user id, so the list is empty.
        Assert.Empty((await logs.MyListAsync(new())).Items);
        Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, Guid.Empty.ToString())]));
        // Only the two logs of the signed-in user are counted.
        Assert.Equal(2, (await logs.MyListAsync(new())).TotalCount);
    }
}
