/*
 * Combines the meshes of the assigned MeshFilters, or of this object and its children when none
 * are assigned, into one mesh on this object. Start counts each distinct shared mesh once to size
 * the arrays. It then copies triangles, vertices, normals and UVs mesh by mesh and hides the
 * original renderers. Finally a MeshRenderer and a MeshFilter, this object's own or added ones,
 * hold the result with one material.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshMerger : MonoBehaviour {
	
	public MeshFilter[] meshFilters;
	public Material material;

    // Use this for initialization
    void Start()
    {
        //If we want to, get all the mesh filters of this gameObject and its children.
	    if (meshFilters.Length == 0)
        {
		    Component[] _meshFilters = GetComponentsInChildren(typeof(MeshFilter));
		    meshFilters = new MeshFilter[_meshFilters.Length];
		    int i = 0;
		    foreach(MeshFilter _meshFilter in _meshFilters){
			    meshFilters[i++] = _meshFilter;
		    }
	    }
	
	    //We need to calculate these things to allocate memory for each array directly, 
	    //instead of making new arrays every time more data is needed so it's faster.
	    int vertCount = 0;
	    int normCount = 0;
	    int triCount = 0;
	    int uvCount = 0;
	    List<Mesh> preventDuplicates = new List<Mesh>();
	    foreach(MeshFilter meshFilter in meshFilters){
		    // A mesh shared by several filters is counted and copied once, so its geometry appears
		    // only one time in the result.
		    if (!preventDuplicates.Contains(meshFilter.sharedMesh)){
			    preventDuplicates.Add(meshFilter.sharedMesh);
			    vertCount += meshFilter.mesh.vertices.Length;
			    normCount += meshFilter.mesh.normals.Length;
			    triCount += meshFilter.mesh.triangles.Length;
			    uvCount += meshFilter.mesh.uv.Length;
			    // The material comes from the first distinct mesh's renderer unless one was
			    // assigned.
			    if(material == null)
				    material = meshFilter.gameObject.renderer.material;
		    }
	    }
	
	    //Create these arrays to stored the data of the meshes from the children.
	    Vector3[] verts = new Vector3[vertCount];
	    Vector3[] norms = new Vector3[normCount];
	    Transform[] bones = new Transform[meshFilters.Length];
	    Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
	    BoneWeight[] boneWs = new BoneWeight[vertCount];
	    int[] tris = new int[triCount];
	    Vector2[] uvs = new Vector2[uvCount];
	    Vector2[] uvs2 = new Vector2[uvCount];
	
    	//Do the actual merging.
	    int nextFace = 0;
	    int nextUV = 0;
	    int nextNorm = 0;
	    int nextUV2 = 0;
	    int nextBone = 0;
	    foreach(Mesh sourceMesh in preventDuplicates)
		{
		    // Triangles are copied before the vertices, so nextUV still equals the vertex count of
		    // the earlier meshes. For example, if the first mesh has 4 vertices, the second mesh's
		    // index 0 becomes 4.
		    foreach(int originalTri in sourceMesh.triangles)
        	    tris[nextFace++] = originalTri + nextUV;
        	
    		// Vertices are copied in each source mesh's own local space; no transform is applied
    		// to them.
    		foreach(Vector3 originalVert in sourceMesh.vertices)
			    {
			        boneWs[nextUV].weight0 = 1.0f;
			        boneWs[nextUV].boneIndex0 = nextBone;
			        verts[nextUV++] = originalVert;
    			}
		
	        foreach(Vector3 originalNorm in sourceMesh.normals)
        	    norms[nextNorm++] = originalNorm;

    	    foreach(Vector2 originalUV in sourceMesh.uv)
        	    uvs[nextUV2++] = originalUV;

	        nextBone++;
    	}
	
	    //Disable the original meshes.
	    foreach(MeshFilter filter in meshFilters){
		    MeshRenderer _render = filter.gameObject.GetComponent<MeshRenderer>();
		    if (_render)
			    _render.enabled = false;
	    }

	    //Then generate the new mesh and apply it to this gameObject along with a single material.
	    var mesh = new Mesh();
	    mesh.name = gameObject.name;
	    mesh.vertices = verts;
	    mesh.normals = norms;
	    mesh.uv = uvs;
	    mesh.uv2 = uvs2;
	    mesh.triangles = tris;
	    mesh.bindposes = bindPoses;
	    MeshRenderer newRenderer = GetComponent<MeshRenderer>();
	    if (!newRenderer)
		    newRenderer = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
	    newRenderer.enabled = true;
	    MeshFilter newFilter = GetComponent<MeshFilter>();
	    if (!newFilter)
		    newFilter = gameObject.AddComponent<MeshFilter>();
	    newFilter.mesh = mesh;
	    renderer.material = material;
    }
}
