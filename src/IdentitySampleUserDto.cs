/*
 * A reduced user view: id, names, email and phone number.
 */
using System;

namespace IxvoLio.Abp.Identity;

public class IdentitySampleUserDto
{
    public Guid Id { get; set; }

    public string UserName { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }

    public string PhoneNumber { get; set; }
}
