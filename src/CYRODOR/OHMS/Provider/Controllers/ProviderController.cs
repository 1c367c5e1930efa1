/*
 * Shows the signed-in provider's profile and handles the licence upload. Both actions find the
 * provider through the user name. An upload is read into memory and sent to the back-end as a
 * ProviderAttachment, and then the page redirects back to the licence page, which shows the stored
 * licence.
 */
using System.IO;
using System.Threading.Tasks;
using AutoMapper;
using CYRODOR.OHMS.Domain.Entities;
using CYRODOR.OHMS.Provider.Models;
using Microsoft.AspNetCore.Mvc;
using OHMS.Provider.Identity;
using OHMS.Provider.Interface;

namespace CYRODOR.OHMS.Provider.Controllers
{
    /// <summary>
    /// The signed-in provider's profile and licence.
    /// </summary>
    public class ProviderController : BaseController
    {
        private readonly ApiMethods _api;
        private readonly IMapper _mapper;

        public ProviderController(ApiMethods api, IMapper mapper)
        {
            _api = api;
            _mapper = mapper;
        }

        public async Task<IActionResult> Profile()
        {
            var provider = await _api.GetProviderDemographicsAsync(User.Identity.Name);
            // If the mapping yields null, an empty profile is shown instead of an error.
            return View(_mapper.Map<ProviderInformationViewModel>(provider) ?? new ProviderInformationViewModel());
        }

        public async Task<IActionResult> License()
        {
            return await ShowLicense(new LicenseFileModel(), await _api.ProviderDemographicsAsync(User.Identity.Name));
        }

        [HttpPost]
        public async Task<IActionResult> License(LicenseFileModel model)
        {
            var provider = await _api.ProviderDemographicsAsync(User.Identity.Name);
            // Without a provider record there is no id to attach the file to, so the form is shown
            // again.
            if (!ModelState.IsValid || provider == null)
            {
                return await ShowLicense(model, provider);
            }
            using (var content = new MemoryStream())
            {
                // The whole upload is buffered in memory, because the attachment carries its
                // content as a byte array.
                await model.LicenseFile.CopyToAsync(content);
                var saved = await _api.SaveProviderLicenseAsync(new ProviderAttachment
                {
                    ProviderId = provider.ProviderId,
                    FileName = Path.GetFileName(model.LicenseFile.FileName),
                    ContentType = model.LicenseFile.ContentType,
                    FileContent = content.ToArray()
                });
                TempData["Message"] = saved ? "Your licence has been uploaded." : "The licence could not be uploaded, please try again.";
            }
            return RedirectToAction(nameof(License));
        }

        private async Task<IActionResult> ShowLicense(LicenseFileModel model, Domain.Entities.Provider provider)
        {
            // A missing provider gives id 0 and no stored licence.
            model.ProviderId = provider?.ProviderId ?? 0;
            ViewBag.License = provider == null ? null : await _api.GetProviderLicenseAsync(provider.ProviderId);
            return View("License", model);
        }
    }
}
