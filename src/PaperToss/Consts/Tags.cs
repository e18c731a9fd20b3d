/*
 * Tag string constants for the floor, target, killer and placeholder; for scene objects such as
 * the basket, ball, game controller and gameplay canvas; and for editor and tutorial items. Each
 * must match, character for character, a tag defined in the Unity project.
 */
namespace PaperToss.Consts
{
    public static class Tags
    {
        
        public const string FLOOR = "Floor";
        public const string TARGET = "Target";
        public const string KILLER = "Killer";
        public const string PLACEHOLDER = "Placeholder";
        
        public const string BASKET = "Basket";
        public const string ARROW = "Arrow";
        public const string ENVIRO_MASK = "EnviroMask";
        public const string BACKGROUND = "Background";
        public const string BALL = "Ball";
        public const string GAME_CONTROLLER = "GameController";
        public const string GAMEPLAY_CANVAS = "GameplayCanvas";
        
        public const string BASKET_SHADOW = "BasketShadow";

        public const string EDITOR_OBJECT = "EditorObject";
        public const string TUTORIAL_ELEMENT = "TutorialUi";
    }
}
