using UnityEngine;
using System.Collections;

public class TriangleExplosion : MonoBehaviour {

	public void Destroying()
	{
		StartCoroutine(SplitMesh(true));
	}

	// This function splits meshes into their composite triangles, and throws them around like crazy
	public IEnumerator SplitMesh(bool destroy)
	{

		// Get the mesh from a mesh filter or a skinned mesh renderer
		if (!GetComponent<MeshFilter>() || !GetComponent<SkinnedMeshRenderer>())
		{
			yield return null;
		}

		// Disable the mesh's collider as it's useless now
		if (GetComponent<Collider>()) GetComponent<Collider>().enabled = false;

		// Get references to the mesh, its transform and material

		Mesh M = new Mesh();
		if (GetComponent<MeshFilter>())
			M = GetComponent<MeshFilter>().mesh;
		else if (GetComponent<SkinnedMeshRenderer>())
			M = GetComponent<SkinnedMeshRenderer>().sharedMesh;

		Material[] materials = new Material[0];
		if (GetComponent<MeshRenderer>())
			materials = GetComponent<MeshRenderer>().materials;                           // We need to get multiple materials if the mesh has submeshes
		else if (GetComponent<SkinnedMeshRenderer>())
			materials = GetComponent<SkinnedMeshRenderer>().materials;
		// Each property returns a fresh array, so they are read once outside the loops.
		Vector3[] verts = M.vertices;	// And find the position of each mesh triangle
		Vector3[] normals = M.normals;	// We also need to get the normals
		Vector2[] uvs = M.uv;			// Not forgetting the UVs to texture our mesh

		// Now for each submesh, each triangle within, set up a new gameobject and
		// add it to the exploding dispersal mechanism
		for (int submesh = 0; submesh < M.subMeshCount; submesh++)
		{

			int[] indices = M.GetTriangles(submesh);

			// Only the first 150 indices are used, so at most 50 fragments per submesh.
			for (int i = 0; i < Mathf.Clamp(indices.Length, 3, 150); i += 3)
			{

				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (int n = 0; n < 3; n++)
				{
					int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];

				}

				// We create our new game objects	
				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;

				// Both windings are listed so a one-sided material still shows the fragment from
				// either side.
				mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

				GameObject GO = new GameObject("Triangle " + (i / 3));	// Create new gameobject
				GO.transform.position = transform.position;						// Position it at the mesh's position
				GO.transform.rotation = transform.rotation;

				// Expects one material per submesh.
				GO.AddComponent<MeshRenderer>().material = materials[submesh];	// Add the component and apply the material
				GO.AddComponent<MeshFilter>().mesh = mesh;                      // Give it the triangle as its mesh
				GO.AddComponent<BoxCollider>();									// And give it a collider
				// The origin jitters up to 0.5 sideways but only upward, so fragments scatter out
				// and lift.
				Vector3 explosionOrigin = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(0, 0.5f), transform.position.z + Random.Range(-0.5f, 0.5f));

				// Random force and a random lifetime of up to 5 s make fragments fly and vanish
				// unevenly.
				GO.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(300, 500), explosionOrigin, 5);
				//  Finally give it a rigidbody and explode it away from the origin, then set it to self-destruct
				Destroy(GO, Random.Range(0.0f, 5.0f));
			}
		}

		//  Disable the original mesh so it looks like it's being replaced by the triangles
		GetComponent<Renderer>().enabled = false;
		// destroy= true means destroying the entire object after spliting into triangles
		if (destroy)
		{
			// The fragments are separate root objects, so they outlive this one.
			Destroy(gameObject);
		}
	}

}
