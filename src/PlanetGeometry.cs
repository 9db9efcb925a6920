/*
 * Builds a UV sphere mesh once at Start and can split it into a grid of 2^splitting by
 * 2^(splitting-1) patches. Each patch has its own vertex grid, its own submesh and a material
 * textured from textures at the patch's index, so textures needs one entry per patch. Vertices are
 * generated patch by patch in row order, and the triangle pass rebuilds the same indices from that
 * layout.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class PlanetGeometry : MonoBehaviour
{
	public int subdivision = 20;
	public new float radius = 1f;
	public int splitting = 0;
	public Texture[] textures;
	public new bool transparent = false;
	public void Start()
	{
		MeshRenderer renderer = (MeshRenderer) GetComponent(typeof(MeshRenderer));
		Mesh mesh = (Mesh) RuntimeServices.Coerce(((MeshFilter) GetComponent(typeof(MeshFilter))).mesh, typeof(Mesh));
		mesh.Clear();
		int size_x = 1;
		int size_y = 1;
		if (splitting > 0)
		{
			// For example, splitting 2 gives 4 patches across in longitude and 2 down in latitude,
			// 8 submeshes in all.
			size_x = 1 << splitting;
			size_y = size_x / 2;
		}
		int submeshCount = checked(size_x * size_y);
		int trisSubdivision = this.subdivision;
		int latSubdivision = this.subdivision;
		if (splitting == 0)
		{
			// Unsplit, a single patch covers the whole sphere, so it gets twice as many columns as
			// rows: subdivision 20 gives 40 columns and 20 rows.
			latSubdivision = checked(latSubdivision * 2);
		}
		int vertsPerRow = checked(latSubdivision + 1);
		int rows = checked(trisSubdivision + 1);
		// rowsPerLayer and vertsPerLayer count steps across all patches, so each row step is
		// π/rowsPerLayer, and a patch's trisSubdivision steps span exactly π/size_y of latitude.
		int rowsPerLayer = checked(trisSubdivision * size_y);
		int vertsPerLayer = checked(latSubdivision * size_x);
		int count = checked(vertsPerRow * rows * submeshCount);
		Vector3[] vertices = new Vector3[count];
		Vector3[] normals = new Vector3[count];
		Vector2[] uv = new Vector2[count];
		int j = 0;
		float k = 0;
		float n;
		float p;
		float q;
		for (; k < size_y; k += 1)
		{
			// Each patch's latitude starts at -π/2 plus its share, so the size_y patches together
			// run from pole to pole.
			var lat0 = Mathf.PI * (k / size_y - 0.5f);
			n = 0;
			for (; n < size_x; n += 1)
			{
				var lon = Mathf.PI * 2 * (n / size_x);
				p = 0;
				for (; p <= trisSubdivision; p += 1)
				{
					float p_normalized = p / trisSubdivision;
					float t = Mathf.PI * (p / rowsPerLayer) + lat0;
					var sin = Mathf.Sin(t);
					var cos = Mathf.Cos(t);
					q = 0;
					for (; q <= latSubdivision; q += 1)
					{
						float q_normalized = q / latSubdivision;
						float latSubdivisionTheta = Mathf.PI * 2 * (q / vertsPerLayer) + lon;
						// The z axis is the pole axis, and the unit point doubles as the normal
						// before it is scaled by radius.
						Vector3 point = new Vector3(cos * Mathf.Cos(latSubdivisionTheta), cos * Mathf.Sin(latSubdivisionTheta), sin);
						vertices[RuntimeServices.NormalizeArrayIndex(vertices, j)] = point * radius;
						normals[RuntimeServices.NormalizeArrayIndex(normals, j)] = point;
						// UVs run from 0 to 1 within each patch, with v flipped so that row 0 maps
						// to the top of the texture.
						uv[RuntimeServices.NormalizeArrayIndex(uv, j)] = new Vector2(q_normalized, (1 - p_normalized));
						j = checked(j + 1);
					}
				}
			}
		}
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		// Two triangles per grid cell.
		int n_triangles = checked(latSubdivision * trisSubdivision * 2);
		int triangleCount = checked(n_triangles * submeshCount);
		mesh.subMeshCount = submeshCount;
		int triangleIndex = 0;
		k = 0;
		for (; k < size_y; k += 1)
		{
			n = 0;
			for (; n < size_x; n += 1)
			{
				float submesh = k * size_x + n;
				float layerOffset = submesh * checked(vertsPerRow * rows);
				// Each submesh gets a fresh triangle array, so the write position restarts at
				// zero.
				triangleIndex = 0;
				int[] triangles = new int[checked(n_triangles * 3)];
				p = 0;
				for (; p < trisSubdivision; p += 1)
				{
					q = 0;
					for (; q < latSubdivision; q += 1)
					{
						// Vertex index of the cell corner; with subdivision 20 unsplit,
						// vertsPerRow is 41, so cell (0,0) produces triangles 0,1,41 and 1,42,41.
						float ring = layerOffset + p * checked(latSubdivision + 1) + q;
						float next_ring = ring + 1;
						float nextRingLatSubdivision = ring + latSubdivision + 1;
						float next_ring_next_r0 = nextRingLatSubdivision + 1;
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3)] = (int) ring; }
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3 + 1)] = (int) next_ring; }
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3 + 2)] = (int) nextRingLatSubdivision; }
						triangleIndex = checked(triangleIndex + 1);
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3)] = (int) next_ring; }
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3 + 1)] = (int) next_ring_next_r0; }
						checked { triangles[RuntimeServices.NormalizeArrayIndex(triangles, triangleIndex * 3 + 2)] = (int) nextRingLatSubdivision; }
						triangleIndex = checked(triangleIndex + 1);
					}
				}
				// Indices stay global to the mesh through layerOffset, and only this patch's cells
				// go into its submesh.
				mesh.SetTriangles(triangles, checked((int) submesh));
			}
		}
		renderer.materials = new Material[submeshCount];
		k = 0;
		for (; k < size_y; k += 1)
		{
			n = 0;
			for (; n < size_x; n += 1)
			{
				float layer = k * size_x + n;
				var material = renderer.materials[RuntimeServices.NormalizeArrayIndex(renderer.materials, checked((int) layer))];
				if (transparent)
				{
					material.shader = Shader.Find("Particles/Alpha Blended");
				}
				else
				{
					material.shader = Shader.Find("Diffuse");
				}
				material.color = Color.white;
				// Texture and submesh share the same index k*size_x+n.
				material.mainTexture = textures[RuntimeServices.NormalizeArrayIndex(textures, checked((int) layer))];
			}
		}
	}
	public void Main()
	{
	}
}
