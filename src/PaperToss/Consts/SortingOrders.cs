/*
 * Read as sorting orders in one layer, the falling ball (0) sits between the basket back (-1) and
 * front (1), and the rising ball (3) sits above both.
 */
namespace PaperToss.Consts
{
    public static class SortingOrders
    {
        public const int BACKGROUND_MASK = 2;
        public const int BALL_FLYING_UP = 3;
        public const int BALL_FLYING_DOWN = 0;
        
        public const int BASKET_BACK = -1;
        public const int BASKET_FRONT = 1;

        public const int BASKET_SHADOW = 1;
    }
}
