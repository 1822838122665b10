/*
 * Product entity with a name, a description and a decimal unit price on top of the inherited Guid
 * identity. All three are plain settable fields with no validation, so any of them may be null or
 * zero.
 */
namespace QueryObject.Core
{
    public class Product : Entity
    {
        private string _name;
        private string _description;
        private decimal _unitPrice;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public decimal UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }
    }
}
