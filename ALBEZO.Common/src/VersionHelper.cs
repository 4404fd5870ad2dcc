/*
 * Exposes two static strings, a short name and a longer descriptive title.
 */
namespace ALBEZO.Common
{
    public class VersionHelper
    {
        public static string ALBEZOSmall = "ALBEZO";
        public static string ALBEZO = "Easy Time Tracking";
    }
}
