/*
 * Holds a customer identifier and an account identifier as settable strings.
 */
namespace ContactTechnicalSupport.Model
{
    public class Account
    {
        public string CustomerId { get; set; }
        public string AccountID { get; set; }
    }
}
