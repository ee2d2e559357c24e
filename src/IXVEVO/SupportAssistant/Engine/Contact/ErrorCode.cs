namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// Error and status codes used by the contact features.
    /// </summary>
    public class ErrorCode
	{
        /// <summary>
        /// Each field is static readonly, not const, so assemblies that reference it read the value
        /// when they run rather than copying it in at build time.
        /// </summary>
        public static readonly string NotDefined = "-1";
        public static readonly string WebServiceTimeout = "110";
        //No data received.
        public static readonly string DeserializationFailed = "100";
        public static readonly string NoServicesInCacheFile = "200";
        public static readonly string NoContactOptionsInCacheFile = "205";
        public static readonly string NoLocalizationInCacheFile = "210";
        // Localization already installed today.
        public static readonly string ResourcesAlreadyInstalledToday = "230";
        /// <summary>
        /// The six-digit codes form a separate scheme from the short codes above. "000000" is not
        /// equal to "0" as a string.
        /// </summary>
        public static readonly string SUCCEED = "000000";

        // *** Timeout errors ***
        // CCLS timeout error
        public static readonly string TIMEOUT_CCLS = "100001";

        // SFDC timeout error
        public static readonly string TIMEOUT_SFDC = "200001";

        // *** Invalid queue error ***
        public static readonly string INVALID_QUEUE = "100002";

        // ** Invalid SFcase error ***
        public static readonly string INVALID_SFCASE = "200002";

        // *** Outside working hours error ***
        public static readonly string OUTSIDE_WORKING_HOURS = "100003";

        // * Unknown status *
        public static readonly string UNKNOWN = "999999";

        /// <summary>
        /// The first digit appears to group codes by source, with the last digits giving the kind.
        /// For example, 100001 and 200001 are both timeouts.
        /// </summary>
        public static readonly string TIMEOUT_AUTHENTICATE = "300001";
    }
}
