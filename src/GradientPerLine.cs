/*
 * Recolours a UI graphic's mesh with a two-colour gradient along its vertical or horizontal
 * extent. ModifyMesh reads the triangle vertex stream, finds the minimum and maximum coordinate on
 * the chosen axis, and maps each vertex's position in that range to a colour. It then rebuilds the
 * mesh from the edited list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/GradientPerLine")]
public class GradientPerLine : BaseMeshEffect 
{
	public enum Type
	{
		Vertical,
		Horizontal,
	}

	[SerializeField]
	public Type GradientType;

	[SerializeField]
	[Range(-1.5f, 1.5f)]
	public	float Offset;

	[SerializeField]
	private Color32 StartColor = Color.white;

	[SerializeField]
	private Color32 EndColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		// Returning on an empty mesh keeps the vertices[0] reads below in range.
		if (!IsActive() || helper.currentVertCount == 0)
			return;

		List<UIVertex> vertices = new List<UIVertex>();
		helper.GetUIVertexStream(vertices);

		int count = vertices.Count;
		switch (GradientType)
		{
		case Type.Vertical:
			//sample the position to get max and Min values
			float min = vertices[0].position.y;
			float max = vertices[0].position.y;
			float y = 0.0f;

			// Vertex 0 seeds both bounds, so the scan starts at index 1.
			for (int i = count - 1; i >= 1; --i)
			{
				y = vertices[i].position.y;

				if (y > max)
				{
					max = y;
				}
				else if (y < min)
				{
					min = y;
				}
			}

			//get value to set
			float oneOverHeight = 1.0f / (max - min);
			for (int i = count - 1; i >= 0; --i)
			{
				UIVertex vertex = vertices[i];

				// Bottom vertices get EndColor and top vertices get StartColor. Color32.Lerp
				// clamps t to 0..1, so with Offset 0.5 the lower half is solid EndColor and the
				// top edge is only halfway to StartColor.
				vertex.color = Color32.Lerp(EndColor, StartColor, ((vertex.position.y - min) * oneOverHeight) - Offset);

				vertices [i] = vertex;
			}
			break;

		case Type.Horizontal:
			//sample the position to get max and Min values
			float minX = vertices[0].position.x;
			float maxX = vertices[0].position.x;
			float x = 0.0f;
			for (int i = count - 1; i >= 1; --i)
			{
				x = vertices[i].position.x;

				if (x > maxX)
				{
					maxX = x;
				}
				else if (x < minX)
				{
					minX = x;
				}
			}

			//get value to set
			float oneOverRange = 1.0f / (maxX - minX);
			for (int i = count - 1; i >= 0; --i)
			{
				UIVertex vertex = vertices[i];

				// This is the reverse of the vertical case: the left edge gets StartColor and the
				// right edge gets EndColor.
				vertex.color = Color32.Lerp(StartColor, EndColor, ((vertex.position.x - minX) * oneOverRange) - Offset);

				vertices [i] = vertex;
			}
			break;
		}

		// The list came from GetUIVertexStream as a triangle list, so it has to be re-added as
		// triangles after clearing.
		helper.Clear();
		helper.AddUIVertexTriangleStream(vertices);
	}
}
