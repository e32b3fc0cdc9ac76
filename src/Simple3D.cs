/*
 * Builds a one-triangle mesh in Awake and gives it to the MeshFilter on this object.
 * ExecuteInEditMode makes the triangle also appear in the editor without entering Play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Simple3D : MonoBehaviour
{
	MeshFilter pMeshFilter;
	Mesh pMesh;

    Vector3[] m_vVertices = new Vector3[3];
    Vector3[] m_vNormals;

	private void Awake()
	{
		pMeshFilter = GetComponent<MeshFilter>();
		pMesh = new Mesh();
		pMesh.Clear();

		// The triangle has a base 1 unit wide on y = 0 and its apex 0.5 up, all in the XY plane.
		m_vVertices[0] = new Vector3(-0.5f, 0, 0);
        m_vVertices[1] = new Vector3(0, 0.5f, 0);
        m_vVertices[2] = new Vector3(0.5f, 0, 0);

		m_vNormals = new Vector3[m_vVertices.Length];
		for (int i = 0; i < m_vVertices.Length; i++)
		{
			m_vNormals[i] = Vector3.up;
		}

		Vector2[] uv = new Vector2[]
		{
			new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1)
		};

		// The order left, top, right is clockwise when seen from -z, which Unity treats as the
		// front face.
		int[] triangles = new int[]
		{
            0, 1, 2,
        };

		pMesh.vertices = m_vVertices;
		pMesh.uv = uv;
		pMesh.normals = m_vNormals;

		pMesh.triangles = triangles;

		// Bounds are recomputed after the triangles are set, so culling uses the new extents.
		pMesh.RecalculateBounds();

		pMesh.name = "Triangle";
		pMeshFilter.mesh = pMesh;
	}

	// Update is called once per frame
	void Update()
	{		
	}
}
