/*
 * Contact option kinds are identified by numeric string codes held in read-only static fields, so
 * callers compare text values rather than enum members.
 */
namespace IXVEVO.SupportAssistant.Engine.Contact
{
    /// <summary>
    /// Contact option types
    /// </summary>
    public class ContactOptionType
    {
        public static readonly string OTHER = "0";
        public static readonly string PHONE = "1";
        public static readonly string CHAT = "2";
        public static readonly string CALL_WITH_DATA = "3";
        /// <summary>
        /// Codes jump here and again below, so they are not a contiguous range and cannot serve as
        /// array indexes.
        /// </summary>
        public static readonly string CALL_ME = "6";
        public static readonly string SERVICE_CENTER_LOCATOR = "26";
    }
}
