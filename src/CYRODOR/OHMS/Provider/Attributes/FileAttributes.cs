using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Http;

namespace CYRODOR.OHMS.Provider.Attributes
{
    /// <summary>
    /// Passes a file whose name ends in one of Extensions; with EnableContentValidation a ".pdf"
    /// must also start like a PDF. No file passes: Required says whether one is needed.
    /// </summary>
    public class AllowedFileExtensionsAttribute : ValidationAttribute
    {
        public string[] Extensions { get; set; } = Array.Empty<string>();
        public bool EnableContentValidation { get; set; }

        public override bool IsValid(object value)
        {
            if (value is not IFormFile file)
            {
                return true;
            }
            var extension = Path.GetExtension(file.FileName);
            if (!Extensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!EnableContentValidation || !extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            var head = new byte[5];
            using (var stream = file.OpenReadStream())
            {
                return stream.ReadAtLeast(head, head.Length, false) == head.Length
                    && Encoding.ASCII.GetString(head) == "%PDF-";
            }
        }
    }

    /// <summary>
    /// Passes a file of at most MaxFileSize bytes, or no file.
    /// </summary>
    public class MaxFileSizeAttribute : ValidationAttribute
    {
        public int MaxFileSize { get; set; }

        public override bool IsValid(object value)
        {
            return value is not IFormFile file || file.Length <= MaxFileSize;
        }
    }
}
