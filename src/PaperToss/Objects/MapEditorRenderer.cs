/*
 * Draws scene-view gizmos for a stage config, in edit mode as well as play mode: the basket
 * outline taken from its prefab's polygon collider, the floor line, placeholder collision
 * outlines, killer segments and the ball's upper height bound. Nothing is drawn until lvlCfg is
 * assigned from outside, since the field is hidden from the inspector.
 */
using System.Linq;
using PaperToss.Configs;
using PaperToss.Gameplay;
using PaperToss.Utils;
using UnityEngine;

namespace PaperToss.Objects
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(DestroyOnStart))]
    [RequireComponent(typeof(MapController))]
    [ExecuteInEditMode]
    public class MapEditorRenderer : MonoBehaviour
    {
        [HideInInspector] public StageConfig lvlCfg;

        private void OnDrawGizmos()
        {
            if (lvlCfg == null) return;
            DrawEditorBasket(lvlCfg.basketPrefabPath, lvlCfg.basketBasePos);

            // draw floor line
            Gizmos.color = Color.white;
            // The floor spans a fixed x range of -7.5 to 7.5 at the configured height.
            Gizmos.DrawLine(new Vector2(-7.5f, lvlCfg.floorY),
                            new Vector2(7.5f, lvlCfg.floorY));

            Gizmos.color = Color.yellow;

            // draw placeholders collisions
            foreach (var placeholderCollisions in lvlCfg.placeholderCollisions)
            {
                // The edge from the last point back to the first closes the outline; an empty
                // point array yields a zero-length line at the origin.
                Gizmos.DrawLine(
                    placeholderCollisions.points.FirstOrDefault(),
                    placeholderCollisions.points.LastOrDefault());
                for (var i = 0; i < placeholderCollisions.points.Length - 1; i++)
                    Gizmos.DrawLine(
                        placeholderCollisions.points[i],
                        placeholderCollisions.points[i + 1]
                    );
            }

            // draw killers
            Gizmos.color = Color.red;
            foreach (var killerCollisions in lvlCfg.killersCollisions)
                Gizmos.DrawLine(killerCollisions.startPos, killerCollisions.endPos);

            // draw ball max y bound line
            Gizmos.color = Color.yellow;
            // The height limit comes from the shared Math helper, so this line follows any change
            // made there.
            var ballMaxY = Math.CalculateMaxYBallPos(lvlCfg);
            Gizmos.DrawLine(new Vector3(-5f, ballMaxY), new Vector3(5f, ballMaxY));
        }

        /// <summary>
        /// Maps a collider point from prefab space to world space: parent (1,2), scale 0.5 and
        /// point (4,-2) give (3,1).
        /// </summary>
        private Vector2 CalcRelativePos(Vector2 parentPos, float scale, Vector2 pos)
        {
            return parentPos + pos * scale;
        }

        private void DrawEditorBasket(string pathToBasketAsset, Vector2 basePos)
        {
            var basketAsset = Resources.Load<GameObject>(pathToBasketAsset);
            var points = basketAsset.GetComponent<PolygonCollider2D>().points;
            // Only the x component of the prefab scale is used, so points scale uniformly.
            var scale = basketAsset.transform.localScale.x;

            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(CalcRelativePos(basePos, scale, points.FirstOrDefault()),
                            CalcRelativePos(basePos, scale, points.LastOrDefault()));
            for (var i = 0; i < points.Length - 1; i++)
                Gizmos.DrawLine(CalcRelativePos(basePos, scale, points[i]),
                                CalcRelativePos(basePos, scale, points[i + 1])
                );

            Gizmos.color = Color.green;

            // The closing edge is drawn a second time in green after the cyan outline, so it
            // stands out.
            Gizmos.DrawLine(CalcRelativePos(basePos, scale, points.FirstOrDefault()),
                            CalcRelativePos(basePos, scale, points.LastOrDefault()));
        }
    }
}
