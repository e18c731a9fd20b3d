/*
 * Fills this object's polygon collider with points, either given directly or copied from a prefab
 * loaded through Resources. The collider is added if it is absent.
 */
using UnityEngine;

namespace PaperToss.Objects
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(PolygonCollider2D))]
    public class PlaceholderCollision : MonoBehaviour
    {
        public void SetCollisions(Vector2[] collisionsPoints)
        {
            var collider = gameObject.GetComponent<PolygonCollider2D>();
            if (collider == null) collider = gameObject.AddComponent<PolygonCollider2D>();
            collider.points = collisionsPoints;
        }

        public void CopyCollisonsFromGameObject(string gameObjectPath)
        {
            var sceneCollider = gameObject.GetComponent<PolygonCollider2D>();
            if (sceneCollider == null) sceneCollider = gameObject.AddComponent<PolygonCollider2D>();
            var assetGO = Resources.Load<GameObject>(gameObjectPath);
            // When nothing loads at that path, the collider keeps its current points.
            if (assetGO != null) sceneCollider.points = assetGO.GetComponent<PolygonCollider2D>().points;
        }
    }
}
