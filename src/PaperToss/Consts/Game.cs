/*
 * Gameplay constants: the level count, wind step, next-stage and next-shot delays, stored
 * laying-ball positions and a ball correction fraction.
 */
namespace PaperToss.Consts
{
    public static class Game
    {
        public const int LEVELS_AMOUNT = 10;
        public const float WIND_STEP_SIZE = 0.5f;
        public const float NEXT_STAGE_DELAY = 1.7f;
        public const float NEXT_SHOOT_DELAY = 0.2f;
        public const int STORED_LAYING_BALLS_POS = 5;
        
        public const float BALL_CORRECTION_PERCENTAGE = 0.75f;
    }
}
