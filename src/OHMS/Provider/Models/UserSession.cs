/*
 * Entity for the UserSession table with one row per sign-in: a database-generated key, the
 * required user ID, the sign-in time and the IP address.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace OHMS.Provider.Models
{
    [Table("UserSession")]
    public class UserSession {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int SessionId { get; set; }

        [Required]
        public string UserId { get; set; } = string.Empty;

        [Column]
        public DateTime SignInTime { get; set; }

        public string IPAddress { get; set; } = string.Empty;
    }
}
