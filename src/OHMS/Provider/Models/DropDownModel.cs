/*
 * A text and value pair for a drop-down option, both empty by default.
 */
namespace OHMS.Provider.Models
{
    public class DropDownModel
    {
        public string Text { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
