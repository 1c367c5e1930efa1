/*
 * Form models for the sign-in and account-recovery pages, where DataAnnotations attributes drive
 * model validation and supply the label text each view shows. Only the login and reset models take
 * a password, and the two recovery models each take one validated email address.
 */
using System.ComponentModel.DataAnnotations;

namespace OHMS.Provider.Identity
{
    public class LoginViewModel
    {
        [Required]
        [Display(Name = "User Name")]
        public string UserName { get; set; } = string.Empty;

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; } = string.Empty;

        [Display(Name = "Remember me?")]
        public bool RememberMe { get; set; }

        /// <summary>
        /// Not validated and defaults to an empty string, so a form posted without it still binds.
        /// </summary>
        public string ReturnUrl { get; set; } = string.Empty;
    }

    public class ResetPasswordViewModel
    {
        /// <summary>
        /// Takes no input and has no validation, and its Display name is the password-rules text
        /// the form shows.
        /// </summary>
        [Display(Name = "Must be eight characters long with at least one lowercase, one uppercase letter, one number and a special character")]
        public string PasswordLabel { get; set; }
        
        [Required]
        [StringLength(100, ErrorMessage = "{0} must be at least {2} characters long.", MinimumLength = 8)]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; } = string.Empty;
        
        [DataType(DataType.Password)]
        [Display(Name = "Confirm Password")]
        [Compare("Password", ErrorMessage = "Password and confirm password do not match.")]
        public string ConfirmPassword { get; set; } = string.Empty;
        /// <summary>
        /// Code, UserId and IsEmployee pass through the reset form with no validation attributes,
        /// and IsEmployee stays null when no value is bound.
        /// </summary>
        public string Code { get; set; } = string.Empty;
        public string UserId { get; set; } = string.Empty;
        public bool? IsEmployee { get; set; }
    }

    public class ForgotPasswordViewModel
    {
        [Display(Name = "Please enter your email address below, and we will email instructions to reset your password")]
        public string EmailLabel { get; set; }

        [Required]
        [EmailAddress]
        [Display(Name = "Email")]
        public string Email { get; set; } = string.Empty;
    }

    public class ForgotUsernameViewModel
    {
        [Display(Name = "Please enter your email address below, and we will email your username")]
        public string EmailLabel { get; set; }

        [Required]
        [EmailAddress]
        [Display(Name = "Email")]
        public string Email { get; set; } = string.Empty;
    }
}
