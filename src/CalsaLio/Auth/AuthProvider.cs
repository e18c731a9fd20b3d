/*
 * String constants naming the sign-in provider, plus KEY, a namespaced key string.
 */
namespace CalsaLio.Auth
{
    public static class AuthProvider
    {
        public const string KEY = "CalsaLio.Auth.authProvider";

        public const string OFFLINE = "offline";
        public const string ANONYMOUS = "anonymous";
        public const string FACEBOOK = "facebook";
    }
}
