/*
 * Signs in through Firebase Auth, passing the FirebaseUser to onSuccess or calling onError.
 */
using Firebase.Auth;
using UnityEngine.Events;

namespace CalsaLio.Auth
{
    public interface IAuthProviderService 
    {
        void SignIn(UnityAction<FirebaseUser> onSuccess, UnityAction onError);
    }
}
