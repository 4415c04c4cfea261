/*
 * Draws a full-screen overlay with a rectangular hole over the arrow's rect, for tutorial
 * highlighting. Each frame Update calls DoUpdate, which copies the arrow's anchored position and
 * size into center and size and marks the graphic dirty only when one of them changed, so the mesh
 * is rebuilt just then. OnFillVBO builds four quads around the hole: a left strip of full height,
 * a top strip and a bottom strip above and below the hole, and a right strip of full height. The
 * hole stays unpainted. IsRaycastLocationValid rejects points inside the arrow's rect, so clicks
 * there pass through to the target below while the rest of the overlay blocks input.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class GuideHighlightMask : MaskableGraphic, ICanvasRaycastFilter
    {
        /// <summary>
        /// Hole center and size in this graphic's local space; the arrow's anchoredPosition and
        /// sizeDelta are used here directly as local coordinates.
        /// </summary>
        public Vector2 center = Vector2.zero;
        public Vector2 size = new Vector2(100f, 100f);
        public RectTransform arrow;

        public void DoUpdate()
        {
            if (arrow && (center != arrow.anchoredPosition || size != arrow.sizeDelta))
            {
                center = arrow.anchoredPosition;
                size = arrow.sizeDelta;
                SetAllDirty();
            }
        }
        
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // Returning false inside the arrow lets Unity's raycaster ignore this graphic there;
            // with no arrow yet there is no hole, and the whole overlay blocks.
            return !arrow || !RectTransformUtility.RectangleContainsScreenPoint(arrow, sp, eventCamera);
        }

        protected override void OnFillVBO(List<UIVertex> vbo)
        {
            // Bounds are relative to the pivot: a 800x600 rect with pivot 0.5 gives (-400, -300,
            // 400, 300) as minX, minY, maxX, maxY.
            Vector4 largeRect = new Vector4(-rectTransform.pivot.x * rectTransform.rect.width, -rectTransform.pivot.y * rectTransform.rect.height, (1f - rectTransform.pivot.x) * rectTransform.rect.width, (1f - rectTransform.pivot.y) * rectTransform.rect.height);
            // Same order as largeRect; center (100, 50) with size (100, 100) gives (50, 0, 150,
            // 100).
            Vector4 smallRect = new Vector4(center.x - size.x / 2, center.y - size.y / 2, center.x + size.x * 0.5f, center.y + size.y * 0.5f);
            // Each group of four vertices below forms one quad, so the vertex order decides the
            // shapes.
            vbo.Clear();
            UIVertex vert = UIVertex.simpleVert;
            //-MinX,-MinY
            vert.position = new Vector2(largeRect.x, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);
            //-MinX,maxY
            vert.position = new Vector2(largeRect.x, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            vert.position = new Vector2(smallRect.x, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            vert.position = new Vector2(smallRect.x, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);

            //Cx-sizeX,Cy+sizeY
            vert.position = new Vector2(smallRect.x, smallRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            vert.position = new Vector2(smallRect.x, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            vert.position = new Vector2(smallRect.z, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            //Cx+sizeX,Cy+sizeY
            vert.position = new Vector2(smallRect.z, smallRect.w);
            vert.color = this.color;
            vbo.Add(vert);

            // Right strip: from the hole's right edge to the overlay's right edge, full height.
            vert.position = new Vector2(smallRect.z, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);
            vert.position = new Vector2(smallRect.z, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            //MaxX,maxY
            vert.position = new Vector2(largeRect.z, largeRect.w);
            vert.color = this.color;
            vbo.Add(vert);
            //MaxX,-MinY
            vert.position = new Vector2(largeRect.z, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);

            //Cx-sizeX,-MinY
            vert.position = new Vector2(smallRect.x, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);
            //Cx-sizeX,Cy-sizeY
            vert.position = new Vector2(smallRect.x, smallRect.y);
            vert.color = this.color;
            vbo.Add(vert);
            //Cx+sizeX,Cy-sizeY
            vert.position = new Vector2(smallRect.z, smallRect.y);
            vert.color = this.color;
            vbo.Add(vert);
            //Cx+sizeX,-MinY
            vert.position = new Vector2(smallRect.z, largeRect.y);
            vert.color = this.color;
            vbo.Add(vert);
        }

        // Update is called once per frame
        void Update()
        {
            this.DoUpdate();
        }
    }
}
