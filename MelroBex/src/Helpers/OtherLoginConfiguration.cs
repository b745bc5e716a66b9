/*
 * Reads the login client settings from appSettings once, when the class is first used, and exposes
 * them as read-only strings along with a fixed permission scope list.
 */
using System.Configuration;

namespace MelroBex.Helpers
{
    public static class OtherLoginConfiguration
    {
        /// <summary>
        /// A missing key makes ToString throw during type initialization, so the first access to
        /// any member fails with a TypeInitializationException.
        /// </summary>
        public static readonly string Client_Id = ConfigurationManager.AppSettings["Client_Id"].ToString();
        public static readonly string Client_Secret = ConfigurationManager.AppSettings["Client_Secret"].ToString();
        public static readonly string Auth_Uri = ConfigurationManager.AppSettings["Auth_Uri"].ToString();
        public static readonly string Token = ConfigurationManager.AppSettings["Token"].ToString();
        public static readonly string UserProfileUrl = ConfigurationManager.AppSettings["UserProfileUrl"].ToString();
        public static readonly string FBApplicationId = ConfigurationManager.AppSettings["ApplicationId"].ToString();
        public static readonly string AplicationScope = "email,public_profile,pages_show_list";
    }
}
