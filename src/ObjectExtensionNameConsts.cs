namespace IxvoLio.Abp.Identity;

/// <summary>
/// These are keys into ExtraProperties. Changing one leaves data stored under the old key unread.
/// </summary>
public static class ObjectExtensionNameConsts
{
    public const string Leader = "Leader";

    public const string MainOrganizationUnit = "MainOrganizationUnit";

    public const string Secretary = "Secretary";
}
