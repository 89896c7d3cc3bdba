// Stand-in for the UiEffect library's GradientColor (an asset-store library, not its code): a mesh
// effect that tints a graphic's vertices from top to bottom or from left to right.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UiEffect
{
    public class GradientColor : BaseMeshEffect
    {
        public enum DIRECTION { Vertical, Horizontal }

        public DIRECTION direction = DIRECTION.Vertical;
        public Color colorTop = Color.white;
        public Color colorBottom = Color.black;
        public Color colorLeft = Color.red;
        public Color colorRight = Color.blue;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
            {
                return;
            }
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            float min = float.MaxValue, max = float.MinValue;
            int axis = direction == DIRECTION.Vertical ? 1 : 0;
            foreach (UIVertex v in verts)
            {
                min = Mathf.Min(min, v.position[axis]);
                max = Mathf.Max(max, v.position[axis]);
            }
            for (int i = 0; i < verts.Count; i++)
            {
                UIVertex v = verts[i];
                float t = max > min ? (v.position[axis] - min) / (max - min) : 0f;
                v.color = direction == DIRECTION.Vertical ? Color.Lerp(colorBottom, colorTop, t) : Color.Lerp(colorLeft, colorRight, t);
                verts[i] = v;
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
