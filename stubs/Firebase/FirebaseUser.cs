// Stand-in for Firebase Auth (Firebase.Auth), a sign-in service: the signed-in user, declared for the interfaces that name it.
namespace Firebase.Auth
{
    public class FirebaseUser
    {
    }
}
