using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;


namespace OHMS.Provider.Models
{
    public class OHMSShared
{
        /// <summary>
        /// Empty constructor; the class holds no state.
        /// </summary>
        public OHMSShared()
        {
        }
    }

    /// <summary>
    /// The Identity database: the sign-ins, each user's type row and the log of their sessions.
    /// </summary>
    public class ApplicationDbContext : IdentityDbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
        }

        public DbSet<AspnetUsersType> AspnetUsersType { get; set; }
        public DbSet<UserSession> UserSession { get; set; }
    }
}
