/*
 * Authentication facade with plain and Facebook sign-in, sign-out, the current user id and
 * provider, and an OnAuthenticate signal.
 */
namespace CalsaLio.Auth
{
    public interface IAuthService
    {
        OnAuthenticateSignal OnAuthenticate { get; }

        string UserID { get; }
        bool IsAuthenticated { get; }
        string CurrentAuthProvider { get; }

        void Init();
        void SignIn();
        void SignInWithFacebook();
        void SignOut();
    }
}
