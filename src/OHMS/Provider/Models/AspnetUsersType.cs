/*
 * Entity Framework maps this entity to the AspnetUsersType table, keyed by user ID, with a numeric
 * user type, a creation date and two optional dates; ApplicationDbContext exposes it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace OHMS.Provider.Models
{
    [Table("AspnetUsersType")]
    public class AspnetUsersType {
        [Key]
        public string UserID { get; set; } = string.Empty;

        public short UserType { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? EmailActivationDate { get; set; }

        public DateTime? AccountDisabledDate { get; set; }
    }
}
