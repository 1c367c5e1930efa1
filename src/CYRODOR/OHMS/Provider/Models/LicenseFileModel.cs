/*
 * Carries an uploaded provider license file and the provider id it belongs to, validated by the
 * attributes during model binding.
 */
using Microsoft.AspNetCore.Http;
using CYRODOR.OHMS.Provider.Attributes;
using System.ComponentModel.DataAnnotations;

namespace CYRODOR.OHMS.Provider.Models
{
    public class LicenseFileModel
    {
        public int ProviderId { get; set; }

        /// <summary>
        /// The file is required, must have the .pdf extension with EnableContentValidation on, and
        /// may not exceed 1024 * 1024 * 2 = 2,097,152 bytes.
        /// </summary>
        [Required(ErrorMessage = "Please select the license file to upload.")]
        [DataType(DataType.Upload)]
        [AllowedFileExtensions(Extensions = new[] { ".pdf" },
                                    EnableContentValidation = true,
                                    ErrorMessage = "Please select a pdf file, only pdf files are allowed.")]
        [MaxFileSize(MaxFileSize = 1024 * 1024 * 2,
            ErrorMessage = "File Upload Error: 2mb file size limit exceeded.")]
        public IFormFile LicenseFile { get; set; }
    }
}
