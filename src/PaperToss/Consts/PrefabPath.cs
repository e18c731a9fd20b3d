/*
 * Path constants for the ball, laying ball, score particle and rebound particle prefabs.
 */
namespace PaperToss.Consts
{
    public static class PrefabPath
    {
        public const string BALL = "Prefabs/ball";
        public const string LAYING_BALL = "Prefabs/layingBall";
        public const string SCORE_ONE_PARTICLE = "Prefabs/scoreOneParticle";
        public const string REBOUND_PARTICLE = "Prefabs/ParticleRebound";
    }
}
