/*
 * Sends the request to the Account controller's Login action before any action runs when it
 * carries no user claims.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Linq;

namespace CYRODOR.OHMS.Provider.Controllers
{
    public class BaseController : Controller
    {
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            if (context.HttpContext == null ||
                context.HttpContext.User == null ||
                context.HttpContext.User.Claims.Count() == 0)
            {
                // Setting Result stops the action from running; the base call below still runs
                // afterward.
                context.Result = RedirectToAction("Login", "Account");
            }
            base.OnActionExecuting(context);
        }
    }
}
