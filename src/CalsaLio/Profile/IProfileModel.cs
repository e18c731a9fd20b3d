/*
 * Player profile: a nickname and an avatar, each settable and paired with a change signal, plus
 * Init.
 */
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;

namespace CalsaLio.Profile
{
    public interface IProfileModel
    {
        NicknameChangedSignal OnNickname { get; }
         string Nickname { get; set; }
         
        AvatarChangedSignal OnAvatar { get; }
         int Avatar { get; set; }

         void Init();
    }
}
