/*
 * Sign-in, registration and recovery for provider accounts, backed by ASP.NET Core Identity for
 * credentials and by ApplicationDbContext for account type and session records. Registration needs
 * the back-end as well. ApiMethods checks the licence and then receives the provider record, and a
 * failure there removes the Identity user that was just created. Password reset e-mails a token
 * link that leads to ResetPassword. The user-name reminder uses the synchronous mail call and its
 * bool result. Each POST action returns its view on invalid input, so errors show next to the
 * fields.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using OHMS.Provider.Identity;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;

namespace CYRODOR.OHMS.Provider.Controllers
{
    /// <summary>
    /// Sign-in, sign-out, registration and the recovery of a forgotten password or user name.
    /// </summary>
    public class AccountController : Controller
    {
        /// <summary>
        /// Written to AspnetUsersType at registration to tag the account as a provider.
        /// </summary>
        private const short ProviderUserType = 2;
        private readonly UserManager<IdentityUser> _userManager;
        private readonly SignInManager<IdentityUser> _signInManager;
        private readonly ApplicationDbContext _db;
        private readonly ApiMethods _api;
        private readonly IMapper _mapper;
        private readonly IEmailService _email;

        public AccountController(UserManager<IdentityUser> userManager, SignInManager<IdentityUser> signInManager,
            ApplicationDbContext db, ApiMethods api, IMapper mapper, IEmailService email)
        {
            _userManager = userManager;
            _signInManager = signInManager;
            _db = db;
            _api = api;
            _mapper = mapper;
            _email = email;
        }

        public IActionResult Login(string returnUrl)
        {
            // Null becomes empty, so the view never needs a null check on the return address.
            return View(new LoginViewModel { ReturnUrl = returnUrl ?? string.Empty });
        }

        [HttpPost]
        public async Task<IActionResult> Login(LoginViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            // An unknown user and a wrong password produce the same message. The password is
            // checked with lockout off, so failures here never lock the account.
            var user = await _userManager.FindByNameAsync(model.UserName);
            if (user == null || !(await _signInManager.CheckPasswordSignInAsync(user, model.Password, false)).Succeeded)
            {
                ModelState.AddModelError(string.Empty, "Invalid user name or password.");
                return View(model);
            }
            // Runs after the password check but before SignInAsync, so a disabled account never
            // gets a cookie. An account with no AspnetUsersType row counts as enabled, because the
            // ?. yields null.
            if ((await _db.AspnetUsersType.FindAsync(user.Id))?.AccountDisabledDate != null)
            {
                ModelState.AddModelError(string.Empty, "This account has been disabled.");
                return View(model);
            }
            await _signInManager.SignInAsync(user, model.RememberMe);
            // Each sign-in logs a session row with the caller's IP, or an empty string when the
            // connection has none.
            _db.UserSession.Add(new UserSession
            {
                UserId = user.Id,
                SignInTime = DateTime.Now,
                IPAddress = HttpContext.Connection.RemoteIpAddress?.ToString() ?? string.Empty
            });
            await _db.SaveChangesAsync();
            // Only a local return URL is followed; anything else, including an empty one, goes to
            // Home.
            return Url.IsLocalUrl(model.ReturnUrl) ? Redirect(model.ReturnUrl) : RedirectToAction("Index", "Home");
        }

        public async Task<IActionResult> Logout()
        {
            await _signInManager.SignOutAsync();
            return RedirectToAction(nameof(Login));
        }

        public async Task<IActionResult> Register()
        {
            return await ShowRegister(new ProviderInformationViewModel());
        }

        /// <summary>
        /// Registers the provider with the back-end once its licence is known to be free, then
        /// keeps the sign-in; a sign-in that the back-end does not take is removed again.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Register(ProviderInformationViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return await ShowRegister(model);
            }
            var licenceExists = await _api.CheckLicenceExistsAsync(model.ProviderLicense, model.ProviderLicenseState);
            // The licence check answers with text. Empty means the check itself failed, which is
            // reported differently from a licence already taken.
            if (licenceExists == string.Empty)
            {
                ModelState.AddModelError(string.Empty, "The licence could not be checked, please try again later.");
                return await ShowRegister(model);
            }
            // Only a value that parses as true blocks registration, so any other text lets it
            // continue.
            if (bool.TryParse(licenceExists, out var exists) && exists)
            {
                ModelState.AddModelError(nameof(model.ProviderLicense), "This licence is already registered.");
                return await ShowRegister(model);
            }
            var user = new IdentityUser { UserName = model.HCPLoginName, Email = model.Email };
            var created = await _userManager.CreateAsync(user, model.Password);
            // Identity's errors, such as a duplicate user name or a weak password, are copied
            // before the success test so the form shows them.
            foreach (var error in created.Errors)
            {
                ModelState.AddModelError(string.Empty, error.Description);
            }
            if (!created.Succeeded)
            {
                return await ShowRegister(model);
            }
            using (var response = await _api.PostRegistrationAsync(_mapper.Map<Domain.Entities.Provider>(model)))
            {
                if (!response.IsSuccessStatusCode)
                {
                    // Deleting the new Identity user frees the user name for another try when the
                    // back-end refuses the provider record.
                    await _userManager.DeleteAsync(user);
                    ModelState.AddModelError(string.Empty, "The registration could not be saved, please try again later.");
                    return await ShowRegister(model);
                }
            }
            // The account-type row is written only after both the Identity user and the back-end
            // record exist.
            _db.AspnetUsersType.Add(new AspnetUsersType { UserID = user.Id, UserType = ProviderUserType, CreatedDate = DateTime.Now });
            await _db.SaveChangesAsync();
            TempData["Message"] = "Your registration is complete, please sign in.";
            return RedirectToAction(nameof(Login));
        }

        public IActionResult ForgotPassword()
        {
            return View(new ForgotPasswordViewModel());
        }

        [HttpPost]
        public async Task<IActionResult> ForgotPassword(ForgotPasswordViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            var user = await _userManager.FindByEmailAsync(model.Email);
            // An unknown address gets the same closing message as a known one, so the reply does
            // not reveal which addresses are registered.
            if (user != null)
            {
                var code = await _userManager.GeneratePasswordResetTokenAsync(user);
                // The reset token and user id travel as query values to the ResetPassword GET
                // action; Request.Scheme makes the link absolute.
                var link = Url.Action(nameof(ResetPassword), "Account", new { code, userId = user.Id }, Request.Scheme);
                try
                {
                    await _email.SendEmailAsync(model.Email, "Reset your password",
                        $"Please reset your password by <a href=\"{WebUtility.HtmlEncode(link)}\">clicking here</a>.");
                }
                catch (SmtpException)
                {
                    ModelState.AddModelError(string.Empty, "The e-mail could not be sent, please try again later.");
                    return View(model);
                }
            }
            ViewBag.Message = "If that e-mail address is registered, instructions to reset your password have been sent to it.";
            return View(model);
        }

        public IActionResult ResetPassword(string code, string userId)
        {
            // Null query values become empty strings, so a bare visit still renders the form, and
            // the POST then fails on validation or the token check.
            return View(new ResetPasswordViewModel { Code = code ?? string.Empty, UserId = userId ?? string.Empty });
        }

        [HttpPost]
        public async Task<IActionResult> ResetPassword(ResetPasswordViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            var user = await _userManager.FindByIdAsync(model.UserId);
            // An unknown user id gets the same "Invalid token." error as a bad token.
            var result = user == null ? IdentityResult.Failed(new IdentityError { Description = "Invalid token." })
                : await _userManager.ResetPasswordAsync(user, model.Code, model.Password);
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError(string.Empty, error.Description);
            }
            if (result.Succeeded)
            {
                ViewBag.Message = "Your password has been reset, please sign in.";
            }
            return View(model);
        }

        public IActionResult ForgotUsername()
        {
            return View(new ForgotUsernameViewModel());
        }

        [HttpPost]
        public async Task<IActionResult> ForgotUsername(ForgotUsernameViewModel model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            var user = await _userManager.FindByEmailAsync(model.Email);
            // The synchronous sender reports failure through its bool result rather than an
            // exception. An unknown address skips sending and falls through to the neutral
            // message.
            if (user != null && !_email.SendEmail(model.Email, "Your user name", $"Your user name is {WebUtility.HtmlEncode(user.UserName)}."))
            {
                ModelState.AddModelError(string.Empty, "The e-mail could not be sent, please try again later.");
                return View(model);
            }
            ViewBag.Message = "If that e-mail address is registered, your user name has been sent to it.";
            return View(model);
        }

        /// <summary>
        /// The states list is not posted back, so every re-render of the form has to reload it.
        /// </summary>
        private async Task<IActionResult> ShowRegister(ProviderInformationViewModel model)
        {
            model.States = await _api.GetStatesAsync();
            return View("Register", model);
        }
    }
}
