/*
 * Renders a Bootstrap-styled form group for one model property: its label, its editor and its
 * validation message, wrapped in a div.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace OHMS.Provider.Helpers
{
    public static class FormFieldHelper
    {
        /// <summary>
        /// A labelled editor for one property of the view's model, with its validation message.
        /// </summary>
        public static IHtmlContent FormField(this IHtmlHelper html, string name)
        {
            // Bool properties get checkbox styling with a small left margin; every other type gets
            // form-control.
            var css = html.ViewData.ModelMetadata.Properties[name]?.ModelType == typeof(bool) ? "form-check-input ms-2" : "form-control";
            return new HtmlContentBuilder()
                .AppendHtml("<div class=\"mb-3\">")
                .AppendHtml(html.Label(name, null, new { @class = "form-label" }))
                .AppendHtml(html.Editor(name, new { htmlAttributes = new { @class = css } }))
                .AppendHtml(html.ValidationMessage(name, null, new { @class = "text-danger" }))
                .AppendHtml("</div>");
        }
    }
}
