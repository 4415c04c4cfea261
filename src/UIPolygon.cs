/*
 * Acts as an invisible hit area: it draws no mesh, and a raycast counts as a hit only where the
 * PolygonCollider2D on the same object overlaps the point.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPolygon : Image
{
    private PolygonCollider2D _polygon;   
    private PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                _polygon = GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }
    protected UIPolygon()
    {
        useLegacyMeshGeneration = true;
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        return;
    }
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return polygon.OverlapPoint(screenPoint);
    }
}
