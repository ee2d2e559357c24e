// Stand-in for the profile service's answer, as the stored profile file holds it.
namespace HP.ProfileService.Models
{
    public class GetProfileResponse
    {
        public CustomerProfile CustomerProfileObject { get; set; }
    }

    public class CustomerProfile
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
    }
}
