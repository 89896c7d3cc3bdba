/*
 * Draws a text outline from four extra copies of the glyph mesh, offset left, right, down and up
 * by effectDistance, and rebuilds the mesh from the combined vertex list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[UnityEngine.AddComponentMenu("UI/ToJ Effects/Better Outline", 0)]
[UnityEngine.RequireComponent(typeof(Text))]
public class BetterOutline : Shadow
{
  protected BetterOutline()
  {}

  public override void ModifyMesh(VertexHelper vh)
  {
    if (!this.IsActive())
      return;

    List<UIVertex> verts = new List<UIVertex>();
    vh.GetUIVertexStream(verts);

    var originalCount = verts.Count;

    var start = 0;
    var end = verts.Count;
    // Each pass recolours and offsets the vertices in [start, end) and appends unmodified copies
    // of them. The original glyphs therefore end up last in the list and are drawn over the
    // outline.
    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0);

    start  = end;
    end  = verts.Count;
    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0);

    start  = end;
    end  = verts.Count;
    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y);

    start  = end;
    end  = verts.Count;
    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y);

    // With the Fancy Text shader, uv1 is cleared on the outline copies, which fill the first
    // verts.Count - originalCount entries.
    if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
    for(int i = 0; i < verts.Count - originalCount; i++)
    {
        UIVertex vt = verts[i];
        vt.uv1 = new UnityEngine.Vector2(0, 0);
        verts[i] = vt;
    }

    vh.Clear();
    vh.AddUIVertexTriangleStream(verts);
  }
}
