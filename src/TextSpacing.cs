/*
 * Widens the gaps between the characters of a UI text by moving each character's quad right in the
 * generated mesh; positions are edited in a six-vertex-per-quad stream, then written back to the
 * mesh's four vertices per quad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
            return;
        System.Collections.Generic.List<UIVertex> vertexs = new System.Collections.Generic.List<UIVertex>();
        vh.GetUIVertexStream(vertexs);
        UIVertex vertex;
        for (int i = 0, count = vh.currentIndexCount; i < count; ++i)
        {
            if (i < 6)//忽略第一个文字
            {
                continue;
            }
            vertex = vertexs[i];
            // Character k moves k * _textSpacing, so with spacing 2 the third character (k = 2)
            // moves 4 units.
            vertex.position += new Vector3(_textSpacing * (float)(i / 6), 0, 0);
            vertexs[i] = vertex;
            // Stream slots 0 to 2 are quad vertices 0 to 2 and slot 4 is vertex 3; slots 3 and 5
            // repeat vertices 2 and 0.
            if (i % 6 <= 2)
            {
                vh.SetUIVertex(vertex, i / 6 * 4 + i % 6);
            }
            if (i % 6 == 4)
            {
                vh.SetUIVertex(vertex, i / 6 * 4 + i % 6 - 1);
            }
        }
    }
}

public class TextSpacing1 : Text
{
    public override string text
    {
        get
        {
            return base.text;
        }

        set
        {
            Debug.LogError(value);
        }
    }
}
