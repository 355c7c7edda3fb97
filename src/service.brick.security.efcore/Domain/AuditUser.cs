/*
 * Entity with one long property, which [Key] makes its primary key.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System.ComponentModel.DataAnnotations;

public class AuditUser : IDomainObject<AuditUser>
{
    [Key]
    public long Key { get; set; }
}
