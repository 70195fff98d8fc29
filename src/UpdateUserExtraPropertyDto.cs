/*
 * Input of UpdateUserExtraPropertyAsync: a property name and a value of any type.
 */
namespace IxvoLio.Abp.Identity;

public class UpdateUserExtraPropertyDto
{
    public string Prop { get; set; }

    public object Data { get; set; }
}
