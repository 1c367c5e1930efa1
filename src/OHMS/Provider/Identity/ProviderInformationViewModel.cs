/*
 * Form model for provider registration and the profile page. Its data annotations drive
 * server-side validation through ModelState in AccountController.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace OHMS.Provider.Identity
{
    /// <summary>
    /// A provider's registration form and profile; the password fields serve registration only.
    /// </summary>
    public class ProviderInformationViewModel
    {
        public int ProviderId { get; set; }

        /// <summary>
        /// Becomes the Identity user name at registration.
        /// </summary>
        [Required]
        [Display(Name = "User Name")]
        public string HCPLoginName { get; set; }

        [Required]
        [Display(Name = "First Name")]
        public string FirstName { get; set; }

        [Required]
        [Display(Name = "Last Name")]
        public string LastName { get; set; }

        [Display(Name = "Practice Name")]
        public string PracticeName { get; set; }

        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        [Phone]
        public string Phone { get; set; }

        [Required]
        [EmailAddress]
        public string Email { get; set; }

        [Required]
        [Display(Name = "Licence Number")]
        public string ProviderLicense { get; set; }

        [Required]
        [Display(Name = "Licence State")]
        public string ProviderLicenseState { get; set; }

        /// <summary>
        /// Allows 8 to 100 characters. In the message, {0} is the field name and {2} the minimum,
        /// which gives "Password must be at least 8 characters long."
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessage = "{0} must be at least {2} characters long.", MinimumLength = 8)]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Not marked Required, but Compare fails whenever it differs from Password.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "Confirm Password")]
        [Compare("Password", ErrorMessage = "Password and confirm password do not match.")]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Filled by the server before each render and never bound from the post.
        /// </summary>
        public IEnumerable<SelectListItem> States { get; set; }
    }
}
