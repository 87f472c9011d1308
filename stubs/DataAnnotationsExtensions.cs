// Stand-in for DataAnnotationsExtensions (not served here): IntegerAttribute, valid when the value is an integer.
namespace DataAnnotationsExtensions
{
    using System.ComponentModel.DataAnnotations;

    public class IntegerAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            int integer;
            return value == null || int.TryParse(value.ToString(), out integer);
        }
    }
}
