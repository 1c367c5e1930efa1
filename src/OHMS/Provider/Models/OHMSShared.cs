using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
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

}
